/*
 * These tests drive the add-in end to end through the Outlook host and the payment service. Each
 * one starts Outlook with or without a saved account, opens an HTML compose window to one
 * recipient, and types ribbon clicks and dialog commands. It then checks what the dialogs showed,
 * what the service logged, the config file on disk, and the ribbon's tips.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using com.renranex.MoneyMessage.OutlookAddin;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using OutlookHost;
using Xunit;

namespace MoneyMessage.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another. They must, because they share the
    /// static config file and service log, and one of them changes the process-wide default
    /// culture.
    /// </summary>
    [Collection("Outlook")]
    public class AccountTests
    {
        [Fact]
        public void Tip_WithoutConfig_CreatesAccount_SavesKeyEncrypted_OpensSettings()
        {
            var outlook = Outlook.Start(withAccount: false);
            outlook.Run("compose html bob@example.com");

            outlook.Run("click cmdAppendTip", "dialog", "set txtDisplayName Ann", "set txtToken @ann", "press OK", "dialog", "press Cancel");

            Assert.Contains("txtMail: ann@example.com", outlook.Dialogs[0]);
            Assert.StartsWith("MoneyMessage settings", outlook.Dialogs[4]);
            Assert.Contains("lblBalanceValue: 100 XRP", outlook.Dialogs[4]);
            // This takes only the first property of the saved JSON and requires it to be named
            // ApiKey.
            Assert.Equal(new[] { "ApiKey" }, new[] { ((JProperty)JObject.Parse(File.ReadAllText(Outlook.ConfigFile)).First).Name });
            // The Recipient gets the same EntryID that the host derived from the address. Because
            // EntryIdOf is deterministic, this Config can decrypt the key that the add-in saved.
            var config = new Config(new Recipient("Ann", Outlook.User, Host.EntryIdOf(Outlook.User)));
            config.Load();
            Assert.Contains($"account {config.ApiKey} created for ann@example.com", StandIns.ServiceLog);
            // The key is in the service log but not as plain text in the file, so it was stored
            // encrypted.
            Assert.DoesNotContain(config.ApiKey, File.ReadAllText(Outlook.ConfigFile));
            Assert.Contains("supertip: Your balance: 100 XRP", outlook.Ribbon());
        }

        [Fact]
        public void CreateAccount_ServiceError_ShowsIt_AndFormStaysOpen()
        {
            var outlook = Outlook.Start(withAccount: false);
            outlook.Run("compose html bob@example.com");

            outlook.Run("click cmdSettings", "set txtMail", "press OK", "dialog", "press OK", "dialog", "press Cancel");

            Assert.Contains("A sender mail address is needed.", outlook.Dialogs[1]);
            Assert.StartsWith("Create your MoneyMessage account", outlook.Dialogs[4]);
            // A failed create must leave no config behind, so the next click asks again.
            Assert.False(File.Exists(Outlook.ConfigFile));
        }

        [Fact]
        public void Settings_ChangedDefaultAmount_ReachesServiceAndRibbon()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.Run("compose html bob@example.com");

            outlook.Run("click cmdSettings", "dialog", "set txtAmount 2", "press OK");

            Assert.Contains("txtToken: @ann", outlook.Dialogs[0]);
            Assert.Contains($"account {outlook.ApiKey} settings: ", StandIns.ServiceLog);
            // The new default amount of 2 must come back from the service and show in the ribbon's
            // screentip.
            Assert.Contains("screentip: Attach a tip of 2 XRP", outlook.Ribbon());
        }

        [Fact]
        public void Settings_CommaDecimalCulture_AmountAndRatesReadRight()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Both are set because DefaultThreadCurrentCulture only covers threads created later,
            // and the current thread's culture covers this one. In de-DE "." groups digits, so the
            // ticker's invariant "0.5" would read as 5 if parsed with this culture.
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var outlook = Outlook.Start(withAccount: true);
                outlook.WaitForRates();
                outlook.Run("compose html bob@example.com");

                outlook.Run("click cmdSettings", "set txtAmount 1,5", "press OK");

                // The expected value traces as 1,5 XRP times the ticker's 0.5 USD per XRP, which
                // gives 0,75 USD. Both amounts are written with de-DE's comma.
                Assert.Contains("screentip: Attach a tip of 1,5 XRP (~0,75 USD)", outlook.Ribbon());
            }
            finally
            {
                // Restores both settings, so later tests in the collection run in the original
                // culture.
                CultureInfo.DefaultThreadCurrentCulture = null;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Settings_InvalidMail_ShowsMessage_AndSendsNothing()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.Run("compose html bob@example.com");

            outlook.Run("click cmdSettings", "set txtMail ann at example", "press OK", "dialog", "press OK", "press Cancel");

            Assert.Contains(Res.Settings_MailInvalid, outlook.Dialogs[1]);
            // No settings line for this key means the invalid address never reached the service.
            Assert.DoesNotContain($"account {outlook.ApiKey} settings: ", StandIns.ServiceLog);
        }
    }
}
