using System;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    public partial class OutlookContext
    {
        /// <summary>
        /// Reads the first flat JSON object with a "formatversion" in the body's text as a money
        /// file, as MoneyFile.ToJson writes it; its optional "message" is the mail's text.
        /// </summary>
        private static bool TryGetMoneyMessageFromHtmlBody(string htmlBody, out MoneyFile obj)
        {
            obj = null;
            if (string.IsNullOrEmpty(htmlBody)) return false;

            var doc = new HtmlDocument();
            doc.LoadHtml(htmlBody);
            var match = Regex.Match(HtmlEntity.DeEntitize(doc.DocumentNode.InnerText), "\\{[^{}]*\"formatversion\"[^{}]*\\}");
            if (!match.Success) return false;

            try
            {
                obj = MoneyFile.Parse(match.Value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static MoneyAttachment CreateAttachment(MoneyFile obj)
        {
            var att = new MoneyAttachment($"{obj.Amount.Amount} {obj.Amount.Currency} {obj.Receiver} {obj.Uuid:N}.mmi");
            att.SetObj(obj);
            return att;
        }
    }
}
