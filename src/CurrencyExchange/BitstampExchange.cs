/*
 * Fetches the latest trade price for each requested currency pair from a ticker web endpoint and
 * returns the prices as ExchangeRate objects. GetRates starts one asynchronous download per pair
 * through GetRateAsync. When a download completes, its callback parses the JSON into a
 * BitstampTickerResponse and hands it back. GetRates collects the results in a shared list and
 * blocks until every callback has run or 30 seconds have passed. GetPairKey turns a pair into the
 * path segment of the request URL.
 */
using com.renranex.MoneyMessage.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Remoting;
using System.Threading;

namespace com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange
{
    internal class BitstampExchange
    {
        /// <summary>
        /// The base URL can be overridden by an environment variable; each request appends the pair
        /// key and a trailing slash.
        /// </summary>
        private static readonly string TickerUri = Environment.GetEnvironmentVariable("MONEYMESSAGE_TICKER_URL") ?? "https://www.bitstamp.net/api/v2/ticker/";

        public ExchangeRate[] GetRates(CurrencyPair[] currencyPairs)
        {
            var rates = new List<ExchangeRate>();
            var waiter = new AutoResetEvent(false);
            var counter = 0;

            foreach (var pair in currencyPairs)
            {
                GetRateAsync(pair, delegate (BitstampTickerResponse response)
                {
                    // Callbacks run on other threads, so the list and counter are updated under a
                    // lock; a failed request (null response) counts without adding a rate.
                    lock (rates)
                    {
                        if (response != null) rates.Add(new ExchangeRate(pair, Convert.ToDecimal(response.last, CultureInfo.InvariantCulture)));
                        if (++counter == currencyPairs.Length)
                        {
                            waiter.Set();
                        }
                    }
                });
            }

            // Returns after 30 seconds even if some callbacks have not run, so the result can hold
            // fewer rates than pairs requested; failed requests are simply absent.
            waiter.WaitOne(new TimeSpan(0, 0, 30));
            lock (rates)
            {
                return rates.ToArray();
            }
        }

        private void GetRateAsync(CurrencyPair pair, Action<BitstampTickerResponse> callback)
        {
            using (var wc = new WebClient())
            {
                // ServicePointManager settings are process-wide, so forcing TLS 1.2 here affects
                // every other connection made from this process.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                wc.OpenReadCompleted += delegate (object o, OpenReadCompletedEventArgs a)
                {
                    if (a.Error != null || a.Cancelled)
                    {
                        callback(null);
                        return;
                    }

                    using (var reader = new StreamReader(a.Result))
                    using (var jsonReader = new JsonTextReader(reader))
                    {
                        var s = new JsonSerializer();
                        callback(s.Deserialize<BitstampTickerResponse>(jsonReader));
                    }
                };

                // GetPairKey throws synchronously for an unsupported pair, and the exception
                // propagates out of the loop in GetRates before any waiting.
                wc.OpenReadAsync(new Uri(TickerUri + GetPairKey(pair) + "/"));
            }
        }

        private static string GetPairKey(CurrencyPair pair)
        {
            if (pair.BaseCurrency == Currency.Xrp && pair.Other == Currency.Usd)
            {
                return "xrpusd";
            }

            if (pair.BaseCurrency == Currency.Xrp && pair.Other == Currency.Eur)
            {
                return "xrpeur";
            }

            throw new ExchangeException($"Pair {pair} is not supported by this exchange.");
        }
    }
}
