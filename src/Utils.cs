/*
 * Small helpers: a temp folder path, the SMTP address of an Outlook entry or recipient, and a
 * comma list of amounts.
 */
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    public static class Utils
    {
        public static string GetTempPath()
        {
            // Only builds the path; nothing here creates the folder.
            return Path.Combine(Path.GetTempPath(), "MoneyMailer");
        }

        public static string GetSmtpAddress(AddressEntry entry)
        {
            return GetSmtpAddress(entry.PropertyAccessor);
        }

        public static string GetSmtpAddress(Recipient recipient)
        {
            return GetSmtpAddress(recipient.PropertyAccessor);
        }

        private static string GetSmtpAddress(PropertyAccessor pa)
        {
            const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
            // Both public overloads end here, reading the SMTP address property by its MAPI tag.
            return pa.GetProperty(PR_SMTP_ADDRESS).ToString();
        }

        internal static string ToString(Money[] balance)
        {
            var sb = new StringBuilder();
            foreach (var b in balance)
            {
                // A separator goes before every entry but the first, and an empty array gives an
                // empty string.
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(b.DisplayText);
            }

            return sb.ToString();
        }
    }
}
