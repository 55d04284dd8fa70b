/*
 * Turns an Outlook mail item into the add-in's Mail model and creates inspectors for mail items.
 * GetMail looks for a money attachment first, picking it with the two-pass search in
 * GetMoneyAttachment. Otherwise it tries to read the money message embedded in the HTML body, and
 * that message then replaces the mail body. Attachment processing errors surface as
 * OfficeException, and the Config is used for inspectors and for the client name in that error
 * text.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System;
using com.renranex.MoneyMessage.OutlookAddin.Messaging;
using MailMessage = System.Net.Mail.MailMessage;
using OfficeException = com.renranex.MoneyMessage.OutlookAddin.Office.OfficeException;

namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    public partial class OutlookContext
    {
        private const string PrSmtpAddress = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        private readonly Config _config;

        public OutlookContext(Config config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public Mail GetMail(MailItem mailItem)
        {
            if (mailItem == null) throw new ArgumentNullException(nameof(mailItem));

            // Count is checked here and again in GetMoneyAttachment; with no attachments, the
            // HTML-body fallback below is tried.
            var attachment = mailItem.Attachments.Count == 0 ? null : GetMoneyAttachment(mailItem.Attachments);
            var body = mailItem.Body;
            var hasMoneyMessage = attachment != null;
            if (!hasMoneyMessage)
            {
                hasMoneyMessage = TryGetMoneyMessageFromHtmlBody(mailItem.HTMLBody, out MoneyFile obj);
                if (hasMoneyMessage)
                {
                    attachment = CreateAttachment(obj);
                    body = obj.Message;
                }
            }
            // The sender address is read through the sender's PropertyAccessor using the
            // PrSmtpAddress property tag.
            return new Mail(hasMoneyMessage)
            {
                MoneyAttachment = attachment,
                Subject = mailItem.Subject,
                Message = body,
                SenderMail = mailItem.Sender.PropertyAccessor.GetProperty(PrSmtpAddress),
            };
        }

        private MoneyAttachment GetMoneyAttachment(Microsoft.Office.Interop.Outlook.Attachments attachments)
        {
            if (attachments == null || attachments.Count == 0) return null;

            // The first pass prefers Format1 names: if a valid non-Format1 file is listed before a
            // Format1 file, the Format1 file still wins.
            foreach (Microsoft.Office.Interop.Outlook.Attachment atm in attachments)
            {
                if (MoneyMessage.IsFileNameValid(atm.FileName, MoneyMessage.Format1))
                    return GetMoneyAttachment(atm);
            }

            // The second pass accepts any valid money-message file name and uses the first match
            // in collection order.
            foreach (Microsoft.Office.Interop.Outlook.Attachment atm in attachments)
            {
                if (MoneyMessage.IsFileNameValid(atm.FileName))
                    return GetMoneyAttachment(atm);
            }
            return null;
        }

        /// <summary>
        /// Any failure while saving or parsing is rethrown as OfficeException with the client
        /// display name, so callers see one exception type.
        /// </summary>
        private MoneyAttachment GetMoneyAttachment(Microsoft.Office.Interop.Outlook.Attachment attachment)
        {
            var att = new MoneyAttachment(attachment.FileName);
            try
            {
                var file = attachment.SaveAsTempFile();
                att.SetObj(MoneyMessage.GetInput(file));
            }
            catch (System.Exception ex)
            {
                throw new OfficeException($"{_config.DisplayText.Client}-attachment cannot be processed.", ex);
            }

            return att;
        }

        public ContextInspector CreateInspector(object item)
        {
            // The cast throws InvalidCastException for any item that is not a MailItem.
            return new OutlookInspector((MailItem)item, _config);
        }
    }
}
