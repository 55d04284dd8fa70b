// Stand-in for the payment service and the exchange's ticker, which can't be reached from here: a small
// HTTP server on 127.0.0.1 that keeps accounts in memory while it runs and answers the calls the add-in
// makes (account/create, get, changesettings, sendmoney) and the ticker's xrpusd and xrpeur.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace PayService
{
    public class PayService
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, JObject> _accounts = new Dictionary<string, JObject>();
        private readonly decimal _balance;
        private readonly Dictionary<string, decimal> _rates;
        private readonly TextWriter _log;

        public PayService(int port, decimal balance, decimal xrpUsd, decimal xrpEur, TextWriter log)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _balance = balance;
            _rates = new Dictionary<string, decimal> { { "xrpusd", xrpUsd }, { "xrpeur", xrpEur } };
            _log = log;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject answer;
                lock (_accounts)
                {
                    answer = Answer(context.Request.Url.AbsolutePath, body);
                }

                var bytes = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(string path, string body)
        {
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Contains("ticker") && _rates.TryGetValue(parts.Last(), out var rate))
            {
                // The rates stay at the values given at start, and the timestamp is always the
                // current time. A live exchange ticker's last price moves.
                return new JObject { { "last", rate.ToString(CultureInfo.InvariantCulture) }, { "timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() } };
            }

            var i = Array.IndexOf(parts, "account");
            var action = i >= 0 && i + 1 < parts.Length ? parts[i + 1] : null;
            var key = i >= 0 && i + 2 < parts.Length ? parts[i + 2] : null;
            var data = body.Length == 0 ? new JObject() : JObject.Parse(body);
            if (action == "create")
            {
                if (string.IsNullOrEmpty((string)data["senderMail"])) return Error("A sender mail address is needed.");
                key = Guid.NewGuid().ToString("N");
                // Every new account starts with the one balance given at start, whatever the
                // sender.
                _accounts[key] = new JObject { { "balance", _balance } };
                ChangeSettings(_accounts[key], data);
                _log.WriteLine($"account {key} created for {data["senderMail"]} with {_balance} XRP");
                return Success(new JObject { { "apikey", key } });
            }

            if (key == null || !_accounts.TryGetValue(key, out var account)) return Error("Unknown API key.");
            switch (action)
            {
                case "get":
                    return Success(new JObject
                    {
                        { "displayname", account["displayname"] },
                        { "mailaddress", account["mailaddress"] },
                        { "defaultamount", account["defaultamount"] },
                        { "defaultcurrency", account["defaultcurrency"] },
                        { "paymentprovider", new JArray(new JObject
                        {
                            { "type", "XrpTipBot" },
                            { "externaltoken", account["token"] },
                            { "balance", new JArray(new JObject { { "amount", account["balance"] }, { "currency", "XRP" } }) }
                        }) }
                    });
                case "changesettings":
                    ChangeSettings(account, data);
                    _log.WriteLine($"account {key} settings: {account.ToString(Newtonsoft.Json.Formatting.None)}");
                    return Success(null);
                case "sendmoney":
                    var amount = (decimal)data["amount"];
                    var balance = (decimal)account["balance"];
                    if ((string)data["currency"] != "XRP") return Error("Only XRP can be sent.");
                    if (amount <= 0 || amount > balance) return Error($"Your balance of {balance} XRP is too small to send {amount} XRP.");
                    // Only the sender's balance drops. No balance is kept or raised for the
                    // receiver, so unlike a real payment the amount reaches no one.
                    account["balance"] = balance - amount;
                    _log.WriteLine($"paid {amount} XRP to {data["receiver"]}; balance now {account["balance"]} XRP");
                    return Success(null);
                default:
                    return Error("Unknown call " + path);
            }
        }

        private static void ChangeSettings(JObject account, JObject settings)
        {
            account["displayname"] = settings["displayText"];
            account["mailaddress"] = settings["senderMail"];
            account["token"] = settings["xrpTipBotToken"];
            account["defaultamount"] = decimal.Parse((string)settings["defaultAmount"], CultureInfo.InvariantCulture);
            account["defaultcurrency"] = settings["defaultCurrency"];
        }

        private static JObject Success(JObject data)
        {
            return new JObject { { "success", true }, { "data", data } };
        }

        private static JObject Error(string message)
        {
            return new JObject { { "success", false }, { "error", new JObject { { "message", message } } } };
        }
    }
}
