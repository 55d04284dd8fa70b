/*
 * Holds an Outlook mail item together with its config as a ContextInspector; a null for either
 * throws ArgumentNullException at construction.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    public class ComInspector : ContextInspector
    {
        public ComInspector(MailItem item, Config config)
        {
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public MailItem Item { get; }
        public Config Config { get; }
    }
}
