/*
 * Client for the money-message web service: it reads the account, saves account settings and sends
 * money. Each call builds a URL from BaseUri and the configured API key and runs a Request. Every
 * response goes through IsError, which decides failure from the JSON success flag. ToError turns a
 * failure into an ErrorResponse that is returned through the out parameter rather than thrown.
 * Before sending, the amount is passed through MoneyHelper.ToXrp with the shared MoneyConverter.
 */
using com.renranex.MoneyMessage.Common;
using com.renranex.MoneyMessage.Common.JsonRequest;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.renranex.MoneyMessage.OutlookAddin.WebServiceApi
{
    internal class ServiceApi
    {
        private readonly Config _config;
        private readonly MoneyConverter _moneyConverter;
        /// <summary>
        /// The base URL can be overridden by an environment variable; the Param constants below are
        /// the JSON keys the service expects, and AccountSetting reuses them.
        /// </summary>
        public static readonly string BaseUri = Environment.GetEnvironmentVariable("MONEYMESSAGE_SERVICE_URL") ?? "https://api.payservice.example/moneymessage/api/v1/";
        public const string ParamDisplayText = "displayText";
        public const string ParamSenderMail = "senderMail";
        public const string ParamXrpTipBotApi = "xrpTipBotToken";
        public const string ParamDefaultAmount = "defaultAmount";
        public const string ParamDefaultCurrency = "defaultCurrency";

        public ServiceApi(Config config, MoneyConverter moneyConverter)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _moneyConverter = moneyConverter ?? throw new ArgumentNullException(nameof(moneyConverter));
        }

        public Account GetAccount(out ErrorResponse error)
        {
            var r = new Request();
            var response = r.Execute($"{BaseUri}/account/get/{_config.ApiKey}/");
            if (IsError(response, out JObject json))
            {
                error = ToError(json);
                return null;
            }

            var data = json["data"];
            var providers = new List<PaymentProvider>();

            foreach (var provider in data["paymentprovider"])
            {
                // Every provider gets a fixed default of 20 XRP here, which also becomes its
                // MaxSendAmount, whatever the service sends.
                var pp = new PaymentProvider(PaymentProviderTypeHelper.Parse(provider["type"].ToString()), provider["externaltoken"].ToString(), 
                    new Money(20, Currency.Xrp.Iso));

                // Each balance entry is appended, so a provider reporting USD and XRP balances
                // ends up with two entries.
                foreach (var balance in provider["balance"])
                {
                    pp.SetBalance(Convert.ToDecimal(balance["amount"]), balance["currency"].ToString());
                }
                providers.Add(pp);
            }

            var acc = new Account(_config.ApiKey, providers.ToArray());
            // These keys must be present; a missing one makes the indexer return null, and
            // ToString then throws.
            acc.DisplayName = data["displayname"].ToString();
            acc.MailAddress = data["mailaddress"].ToString();
            acc.DefaultAmount = new Money(Convert.ToDecimal(data["defaultamount"]), data["defaultcurrency"].ToString());

            error = null;
            return acc;
        }

        public bool SetAccountSetting(Dictionary<string, string> data, out ErrorResponse error)
        {
            var o = new JObject();
            // Copies each setting into a JSON object, so the service receives the dictionary keys
            // as property names.
            foreach (var el in data)
            {
                o.Add(el.Key, el.Value);
            }

            var r = new Request();
            if (IsError(r.Execute($"{BaseUri}/account/changesettings/{_config.ApiKey}/", o, "POST"), out var json))
            {
                error = ToError(json);
                return false;
            }

            error = null;
            return true;
        }

        public void SendMoney(MoneyFile obj, out ErrorResponse error)
        {
            // Whatever MoneyHelper.ToXrp returns for the message amount supplies the Amount and
            // Currency sent in the request.
            var xrpAmount = MoneyHelper.ToXrp(_moneyConverter, obj.Amount);
            // The receiver is identified as an e-mail address by sending that enum value as a
            // byte.
            var data = new JObject
            {
                { "amount", xrpAmount.Amount },
                { "currency", xrpAmount.Currency },
                { "receivertype", (byte)ProviderAccountType.EmailAddress },
                { "receiver", obj.Receiver }
            };

            var r = new Request();
            if (IsError(r.Execute($"{BaseUri}/account/sendmoney/{_config.ApiKey}/", data, "POST"), out var json))
            {
                error = ToError(json);
                return;
            }

            error = null;
        }

        internal static bool IsError(string responseText, out JObject json)
        {
            if (string.IsNullOrEmpty(responseText))
            {
                LogManager.GetCurrentClassLogger().Error("Service call failed, response was empty.");
                json = null;
                return true;
            }
            try
            {
                json = JObject.Parse(responseText);
            }
            catch (JsonReaderException ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, "Parsing response failed: " + ex.Message);
                LogManager.GetCurrentClassLogger().Debug(responseText);
                json = null;
                return true;
            }
            // The success key is matched ignoring case; when it is missing, json stays set, so
            // callers can still build an error from it.
            if (json == null || !json.TryGetValue("success", StringComparison.OrdinalIgnoreCase, out var success))
            {
                LogManager.GetCurrentClassLogger().Error("Service call failed, could not find success state.");
                return true;
            }

            // Convert.ToBoolean makes JSON true mean no error; false, the string "false" or a JSON
            // null all count as failure.
            var result = !Convert.ToBoolean(((JValue)success).Value);
            if (result)
            {
                LogManager.GetCurrentClassLogger().Warn($"Service call failed, response was {json}");
            }

            return result;
        }

        internal static ErrorResponse ToError(JObject json)
        {
            // There are three cases: no JSON gives a generic text, JSON without an error key gives
            // the whole JSON text, and otherwise error.message is used.
            if (json == null) { return new ErrorResponse("Unknown error, no json data availabe."); }

            if (!json.ContainsKey("error")) { return new ErrorResponse(json.ToString()); }

            return new ErrorResponse(json["error"]["message"].ToString());
        }
    }
}
