/*
 * Adds a footer with two info lines and a link to an Outlook mail: as an HTML paragraph when the
 * mail is in HTML format, and as plain text otherwise. The mail is held from construction on.
 * ExistsInfo looks in the plain Body for the first info line, which both footer forms contain.
 */
using System;
using System.Text;
using HtmlAgilityPack;
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    public class MailTextAppender
    {
        private readonly MailItem _mail;

        public MailTextAppender(MailItem mail)
        {
            _mail = mail ?? throw new ArgumentNullException(nameof(mail));
        }

        public bool ExistsInfo()
        {
            // A null Body counts as having no footer.
            return _mail.Body?.Contains(Res.MailTextAppender_InfoTextLine1) ?? false;
        }

        public void AppendInfo()
        {
            if (_mail.BodyFormat == OlBodyFormat.olFormatHTML)
            {
                // The return keeps the plain-text append from also running on an HTML mail.
                InjectHtml();
                return;
            }

            _mail.Body += GetInfoTextPlain();
        }

        private void InjectHtml()
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(_mail.HTMLBody);

            // The paragraph becomes the last child of the document root, so it follows all
            // existing markup, and the whole document is then written back.
            doc.DocumentNode.AppendChild(CreateInfoTextHtmlNode(doc));
            _mail.HTMLBody = doc.DocumentNode.OuterHtml;
        }

        private static string GetInfoTextPlain()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("=======");
            sb.AppendLine(Res.MailTextAppender_InfoTextLine1);
            sb.AppendLine(Res.MailTextAppender_InfoTextLine2 + " " + Res.MailTextAppender_InfoTextUrl);
            sb.AppendLine("=======");
            return sb.ToString();
        }

        private HtmlNode CreateInfoTextHtmlNode(HtmlDocument doc)
        {
            var p = doc.CreateElement("p");
            p.Attributes.Add(doc.CreateAttribute("style", "font-size: 8.0pt; color: #808080;"));

            var sb = new StringBuilder();
            // Breaks are written as br tags because HTML rendering folds the newlines that
            // AppendLine adds into spaces.
            sb.AppendLine("=======<br />");
            sb.AppendLine(Res.MailTextAppender_InfoTextLine1 + "<br />");
            sb.AppendLine(Res.MailTextAppender_InfoTextLine2 + " ");

            p.AppendChild(doc.CreateTextNode(sb.ToString()));

            var link = doc.CreateElement("a");
            link.Attributes.Add(doc.CreateAttribute("href", Res.MailTextAppender_InfoTextUrl));
            link.InnerHtml = Res.MailTextAppender_InfoTextUrl + "<br />";
            p.AppendChild(link);

            var sb2 = new StringBuilder();
            sb2.AppendLine("=======<br />");
            p.AppendChild(doc.CreateTextNode(sb2.ToString()));
            return p;
        }
    }
}
