/*
 * Covers the rules behind the add-in: currency conversion with direct and inverse rates, the
 * ticker going down, the API key kept encrypted in config.json, each branch of the service's error
 * checks, and how the updater is started. Some tests change shared state: the service,
 * config.json, or the current directory. Each puts it back in a finally block or deletes
 * config.json first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using com.renranex.MoneyMessage.Common;
using com.renranex.MoneyMessage.OutlookAddin;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace MoneyMessage.Tests
{
    [Collection("Outlook")]
    public class RulesTests
    {
        private readonly StandIns _standIns;

        public RulesTests(StandIns standIns)
        {
            _standIns = standIns;
        }

        [Fact]
        public void MoneyConverter_DirectAndInverseRate_NoRateThrows()
        {
            var converter = new MoneyConverter();
            // Rates come from the ticker URL on the local service; 10 XRP converting to 5 USD
            // means an XRP to USD rate of 0.5.
            converter.Add(new BitstampExchange().GetRates(new[] { CurrencyPair.XrpUsd }));
            converter.Add(new[] { new ExchangeRate(new CurrencyPair(Currency.From("XRP"), Currency.From("EUR")), 0.25m) });

            Assert.Equal(5m, converter.Convert(new Money(10m, "XRP"), Currency.Usd).Amount);
            // Only XRP to EUR is known, so the rate is inverted: 2 EUR / 0.25 = 8 XRP.
            Assert.Equal(8m, converter.Convert(new Money(2m, "EUR"), Currency.Xrp).Amount);
            // There is no pair between USD and EUR in either direction, so Convert throws.
            Assert.Throws<ExchangeException>(() => converter.Convert(new Money(1m, "USD"), Currency.Eur));
        }

        [Fact]
        public async Task Exchange_TickerDown_ReturnsNoRatesAtOnce()
        {
            // Stops the shared service so the ticker cannot be reached; the finally block restarts
            // it, with no accounts, for later tests.
            _standIns.Dispose();
            var watch = Stopwatch.StartNew();
            try
            {
                Assert.Empty(await Task.Run(() => new BitstampExchange().GetRates(new[] { CurrencyPair.XrpUsd, CurrencyPair.XrpEur })));
                // An unreachable ticker must give an empty result in well under 10 seconds, not
                // hang.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10));
            }
            finally
            {
                _standIns.Start();
            }
        }

        [Fact]
        public void Config_KeySavedEncrypted_ReadableOnlyWithSameEntryId()
        {
            File.Delete(Outlook.ConfigFile);
            new Config(new Recipient("Ann", Outlook.User, "ENTRY-1")) { ApiKey = "key-123" }.Save();
            var same = new Config(new Recipient("Ann", Outlook.User, "ENTRY-1"));
            var other = new Config(new Recipient("Bob", "bob@example.com", "ENTRY-2"));

            same.Load();
            string readByOther;
            // A different entry id may throw while decrypting or may decrypt to another value; the
            // test accepts either, as long as the key is not revealed.
            try
            {
                other.Load();
                readByOther = other.ApiKey;
            }
            catch (CryptographicException)
            {
                readByOther = null;
            }

            Assert.DoesNotContain("key-123", File.ReadAllText(Outlook.ConfigFile));
            Assert.Equal("key-123", same.ApiKey);
            Assert.NotEqual("key-123", readByOther);
        }

        [Fact]
        public void ServiceApi_IsErrorAndToError_OnEachBranch()
        {
            // Even an empty reply counts as an error, and ToError gives a message starting with
            // "Unknown error".
            Assert.True(ServiceApi.IsError("", out var json));
            Assert.StartsWith("Unknown error", ServiceApi.ToError(json).Message);
            Assert.True(ServiceApi.IsError("no json", out json));
            Assert.Null(json);
            // Valid JSON without a success flag is still an error; the message is the raw JSON
            // text.
            Assert.True(ServiceApi.IsError("{\"data\":1}", out json));
            Assert.Equal(json.ToString(), ServiceApi.ToError(json).Message);
            // The error message is taken from error.message.
            Assert.True(ServiceApi.IsError("{\"Success\":\"false\",\"error\":{\"message\":\"nope\"}}", out json));
            Assert.Equal("nope", ServiceApi.ToError(json).Message);
            // Only a reply with success true passes.
            Assert.False(ServiceApi.IsError("{\"success\":true}", out json));
        }

        [Fact]
        public void Updater_RunsUpdaterBesideTheAddIn_Silently_AndLogsNonZeroExit()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var updater = Path.Combine(folder, "updater.exe");
            File.Delete(Path.Combine(folder, "args.txt"));
            // A shell script posing as updater.exe writes its first argument to args.txt next to
            // itself and exits with 3. This needs a Unix shell.
            File.WriteAllText(updater, "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/args.txt\"\nexit 3\n");
            Process.Start("chmod", "+x " + updater).WaitForExit();
            var before = Environment.CurrentDirectory;
            // Moving the current directory shows that the updater is found beside the add-in's
            // base directory, not in the working directory.
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
                new Updater().CheckAndInstall();
            }
            finally
            {
                Environment.CurrentDirectory = before;
                File.Delete(updater);
            }

            // Flushes NLog so the exit-code line is in MoneyMessage.log before it is read.
            NLog.LogManager.Flush();
            Assert.Equal("/silentall", File.ReadAllText(Path.Combine(folder, "args.txt")).Trim());
            Assert.Contains("updater returned with exitCode 3", File.ReadAllText(Path.Combine(Outlook.ConfigFolder, "MoneyMessage.log")));
        }
    }
}
