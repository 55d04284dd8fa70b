/*
 * Checks what the add-in shows when Outlook starts: the balance and rates loaded from the service,
 * the fallback text with no account, and that the tip button is only offered when composing. It
 * also checks that quitting deletes the add-in's temp folder.
 */
using System.IO;
using com.renranex.MoneyMessage.OutlookAddin;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using Xunit;

namespace MoneyMessage.Tests
{
    [Collection("Outlook")]
    public class StartTests
    {
        [Fact]
        public void Start_LoadsAccountAndRates_QuitDeletesTempFolder()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.WaitForRates();

            var ribbon = outlook.Ribbon();
            // The default 1 XRP at a rate of 0.5 gives "~0.5 USD".
            Assert.Contains("screentip: Attach a tip of 1 XRP (~0.5 USD)", ribbon);
            Assert.Contains("supertip: Your balance: 100 XRP", ribbon);

            // The folder is made here, so its removal after "quit" can be seen.
            Directory.CreateDirectory(Utils.GetTempPath());
            outlook.Run("quit");
            Assert.False(Directory.Exists(Utils.GetTempPath()));
        }

        [Fact]
        public void Ribbon_WithoutAccount_ShowsFallback_AndOnlyInCompose()
        {
            var outlook = Outlook.Start(withAccount: false);

            Assert.Contains("supertip: Your balance: unknown", outlook.Ribbon());
            Assert.Contains("label: MoneyMessage", outlook.Ribbon());
            // A read-mail ribbon gets no custom UI at all.
            Assert.Equal("", new AppendRibbonButton(new MoneyConverter()).GetCustomUI("Microsoft.Outlook.Mail.Read"));
        }
    }
}
