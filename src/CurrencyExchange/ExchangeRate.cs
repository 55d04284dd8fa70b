/*
 * Pairs a currency pair with a decimal rate; the pair is required and fixed, while the rate can be
 * updated in place.
 */
using System;

namespace com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange
{
    internal class ExchangeRate
    {
        public ExchangeRate(CurrencyPair pair, decimal rate)
        {
            Pair = pair ?? throw new ArgumentNullException(nameof(pair));
            Rate = rate;
        }

        public CurrencyPair Pair { get; }
        public decimal Rate { get; set; }

        public override string ToString()
        {
            return $"{Pair}: {Rate}";
        }
    }
}
