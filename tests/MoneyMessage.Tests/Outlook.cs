/*
 * Runs a local PayService on one fixed port for the test collection, and drives an Outlook host
 * with the add-in loaded. StandIns sets environment variables that point the add-in's service and
 * ticker URLs at that port, and moves its config folder under the temp directory. Outlook.Start
 * deletes config.json and can create an account over HTTP. It then pays the account down to the
 * wanted balance and saves the API key, and only after that builds the Host, so the add-in reads
 * that config when it loads. Run queues the answers for the dialogs before it executes a command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.renranex.MoneyMessage.Common.JsonRequest;
using com.renranex.MoneyMessage.OutlookAddin;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using OutlookHost;
using Xunit;

namespace MoneyMessage.Tests
{
    /// <summary>
    /// All classes marked [Collection("Outlook")] share one StandIns instance, so the service and
    /// its accounts carry over from test to test. xUnit does not run these classes in parallel with
    /// each other.
    /// </summary>
    [CollectionDefinition("Outlook")]
    public class OutlookCollection : ICollectionFixture<StandIns>
    {
    }

    /// <summary>The payment service and ticker stand-in, and the settings that point the add-in at it.</summary>
    public sealed class StandIns : IDisposable
    {
        private const int Port = 5091;
        private PayService.PayService _service;
        /// <summary>
        /// Static, so ServiceLog keeps the text across restarts; each PayService built by Start
        /// writes to it through a synchronized wrapper.
        /// </summary>
        private static readonly StringWriter Log = new StringWriter();

        public StandIns()
        {
            // Set before Start and before any add-in code runs; the ticker URL uses the same port,
            // so one service answers both.
            Environment.SetEnvironmentVariable("MONEYMESSAGE_SERVICE_URL", $"http://127.0.0.1:{Port}/moneymessage/api/v1/");
            Environment.SetEnvironmentVariable("MONEYMESSAGE_TICKER_URL", $"http://127.0.0.1:{Port}/api/v2/ticker/");
            // On Unix, .NET takes ApplicationData from XDG_CONFIG_HOME, so ConfigFolder and
            // config.json land under the temp directory.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "MoneyMessageTests"));
            Start();
        }

        public static string ServiceLog => Log.ToString();

        /// <summary>Starts the stand-in anew, with no accounts.</summary>
        public void Start()
        {
            // A new service each call, so accounts made before a restart are gone. The balances
            // and rates the tests expect depend on these three numbers.
            _service = new PayService.PayService(Port, 100m, 0.5m, 0.4m, TextWriter.Synchronized(Log));
            _service.Start();
        }

        /// <summary>
        /// Only stops the service; RulesTests calls Start afterwards to bring it back.
        /// </summary>
        public void Dispose()
        {
            _service.Stop();
        }
    }

    /// <summary>The stand-in Outlook program with the add-in loaded, as a user drives it.</summary>
    public sealed class Outlook
    {
        public const string User = "ann@example.com";
        public readonly List<string> Dialogs = new List<string>();
        public Host Host { get; private set; }
        public string ApiKey { get; private set; }

        public static string ConfigFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MoneyMessage");
        public static string ConfigFile => Path.Combine(ConfigFolder, "config.json");

        /// <summary>With an account, its key is saved in config.json first, as after "create account".</summary>
        public static Outlook Start(bool withAccount, decimal balance = 100m)
        {
            // Removes any key saved by an earlier test, so a start without an account really has
            // none.
            File.Delete(ConfigFile);
            var outlook = new Outlook();
            if (withAccount)
            {
                var setting = new AccountSetting { DisplayText = "Ann", SenderMail = User, XrpTipBotToken = "@ann", DefaultAmount = new Money(1m, "XRP") };
                var answer = JObject.Parse(new Request().Execute(ServiceApi.BaseUri + "/account/create/", JObject.FromObject(setting.ToDictionary()), "POST"));
                outlook.ApiKey = answer["data"]["apikey"].ToString();
                // A new account holds 100, so this pays off the difference: a balance of 5 pays
                // 95, and the default of 100 pays 0, which Pay skips.
                outlook.Pay(100m - balance);
                // The key is saved for this recipient's entry id; Config_KeySavedEncrypted shows
                // that only a Config with the same entry id reads it back.
                new Config(new Recipient("Ann", User, Host.EntryIdOf(User))) { ApiKey = outlook.ApiKey }.Save();
            }

            // Created last, so the add-in finds the config that was just saved when it starts.
            outlook.Host = new Host(typeof(ThisAddIn).Assembly.Location, "Ann", User);
            return outlook;
        }

        /// <summary>Pays from the account at the service, past the add-in.</summary>
        public void Pay(decimal xrp)
        {
            if (xrp <= 0) return;
            new Request().Execute($"{ServiceApi.BaseUri}/account/sendmoney/{ApiKey}/", new JObject { { "amount", xrp }, { "currency", "XRP" }, { "receiver", "x@example.com" } }, "POST");
        }

        /// <summary>Runs a command; the dialog commands answer the dialogs it opens, in order.</summary>
        public string Run(string command, params string[] dialogCommands)
        {
            // Every answer is queued before Execute, because the command blocks while its dialogs
            // are open. Each answer's output is appended to Dialogs in the order given.
            foreach (var dialogCommand in dialogCommands) Host.Post(dialogCommand, Dialogs.Add);
            var result = Host.Execute(command);
            // Processes pending Windows Forms messages, so work the command queued runs before the
            // caller checks the result.
            System.Windows.Forms.Application.DoEvents();
            return result;
        }

        public string AllDialogs => string.Join("\n", Dialogs);
        /// <summary>
        /// Valid only after a compose command has opened an inspector.
        /// </summary>
        public MailItem Mail => (MailItem)Host.Application.ActiveInspector().CurrentItem;

        /// <summary>The balance the service holds now.</summary>
        public decimal Balance()
        {
            // The entry id is left empty because the key is set directly here and no config is
            // loaded.
            var config = new Config(new Recipient("Ann", User, "")) { ApiKey = ApiKey };
            return new ServiceApi(config, new com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange.MoneyConverter()).GetAccount(out _).XrpTipBot.Balance[0].Amount;
        }

        public string Ribbon()
        {
            return Host.Execute("ribbon");
        }

        public void WaitForRates()
        {
            // Polls up to 100 times at 100 ms, about 10 seconds, until the ribbon shows a USD
            // estimate such as "(~0.5 USD)". On timeout it just returns.
            for (var i = 0; i < 100 && !Ribbon().Contains("USD)"); i++) Thread.Sleep(100);
        }
    }
}
