/*
 * Inspector for Outlook mail items that only passes the item and config to ComInspector.
 */
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    public class OutlookInspector : ComInspector
    {
        public OutlookInspector(MailItem item, Config config) : base(item, config)
        {
        }
    }
}
