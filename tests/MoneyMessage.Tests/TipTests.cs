/*
 * Checks attaching tips to a mail in compose. Each tip becomes a .mmi file named after its amount,
 * currency, receiver and uuid, and the info note is added to the body only once. The tests also
 * cover the dialogs that refuse a tip: with no recipients, over the maximum, for a non-number
 * amount, and the choice of recipient when there are several.
 */
using System.IO;
using System.Text.RegularExpressions;
using com.renranex.MoneyMessage.OutlookAddin;
using Xunit;

namespace MoneyMessage.Tests
{
    [Collection("Outlook")]
    public class TipTests
    {
        [Theory]
        [InlineData("html")]
        [InlineData("plain")]
        public void Tip_AttachesDefaultAmount_AndTheNoteOnce(string bodyFormat)
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.Run($"compose {bodyFormat} bob@example.com");

            outlook.Run("click cmdAppendTip");
            outlook.Run("click cmdAppendTip");

            Assert.Equal(2, outlook.Mail.Attachments.Count);
            // Attachments are indexed from 1, as in Office interop.
            var name = outlook.Mail.Attachments[1].FileName;
            Assert.Matches("^1 XRP bob@example.com [0-9a-f]{32}\\.mmi$", name);
            var file = MoneyFile.Parse(File.ReadAllText(Path.Combine(Utils.GetTempPath(), name)));
            Assert.Equal("1 XRP -> bob@example.com", file.ToString());
            // Swaps the hour in the JSON for "03", for example "T18:" becomes "T03:", and checks
            // that an early-morning time survives another parse and write.
            var early = MoneyFile.Parse(file.ToJson().Replace(file.CreatedUtc.ToString("'T'HH:"), "T03:"));
            Assert.Equal(early.CreatedUtc, MoneyFile.Parse(early.ToJson()).CreatedUtc);
            // After two clicks, the info line still appears exactly once in the body.
            Assert.Single(Regex.Matches(outlook.Mail.Body, Regex.Escape(Res.MailTextAppender_InfoTextLine1)));
        }

        [Fact]
        public void Tip_NoRecipients_OrOverMaxInOtherCurrency_AttachesNothing()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.WaitForRates();
            outlook.Run("compose html");

            // With no recipient, the tip is refused by a dialog that OK closes.
            outlook.Run("click cmdAppendTip", "dialog", "press OK");
            outlook.Run("to bob@example.com");
            // 11 USD is refused by a dialog naming the limit of 10, so no tip is attached.
            outlook.Run("click cmdTipSpecificAmount", "set txtAmount 11", "set cboCurrency USD", "press OK", "dialog", "press OK");

            Assert.Contains(Res.AddIn_NoRecipients, outlook.Dialogs[0]);
            Assert.Contains("XRP Tip Bot sends at most 10", outlook.AllDialogs);
            Assert.Equal(0, outlook.Mail.Attachments.Count);
        }

        [Fact]
        public void TipSpecificAmount_RefusesNonNumber_ThenAttachesForChosenRecipient()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.WaitForRates();
            outlook.Run("compose html bob@example.com carol@example.com");

            // "ten" is refused by a dialog; then 2.5 EUR is entered, and carol is chosen from the
            // recipient list.
            outlook.Run("click cmdTipSpecificAmount", "set txtAmount ten", "press OK", "dialog", "set txtAmount 2.5",
                "set cboCurrency EUR", "press OK", "set cboRecipient carol@example.com <carol@example.com>", "press OK");
            // Cancel closes the prompt that cmdAppendTip opens, and no second tip is added.
            outlook.Run("click cmdAppendTip", "press Cancel");

            Assert.StartsWith("Tip a specific amount", outlook.Dialogs[2]);
            Assert.Equal(1, outlook.Mail.Attachments.Count);
            Assert.StartsWith("2.5 EUR carol@example.com ", outlook.Mail.Attachments[1].FileName);
        }
    }
}
