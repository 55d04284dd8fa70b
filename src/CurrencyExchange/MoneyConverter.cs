/*
 * Keeps a list of exchange rates and converts money between currencies with them, under one lock
 * shared by every public member. Add replaces any stored rate for the same pair. Convert tries a
 * direct rate first, then the inverse of a rate stored the other way round, and throws
 * ExchangeException if neither exists.
 */
using com.renranex.MoneyMessage.Common;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange
{
    internal class MoneyConverter
    {
        private readonly List<ExchangeRate> _rates = new List<ExchangeRate>();
        private readonly object _refreshLock = new object();
        public Money Convert(Money amount, Currency target)
        {
            lock (_refreshLock)
            {
                if (amount.Currency == target.Iso) return amount;

                // A direct rate has the source currency as its base, so the amount is multiplied;
                // with XRP/USD at 0.5, 10 XRP becomes 5 USD. SingleOrDefault throws if two rates
                // match.
                var rate = _rates.SingleOrDefault(o => o.Pair.BaseCurrency.Iso == amount.Currency && o.Pair.Other == target);
                if (rate != null)
                {
                    return new Money(amount.Amount * rate.Rate, target.Iso);
                }

                // An inverse rate is divided instead, so 5 USD with the same XRP/USD rate of 0.5
                // becomes 10 XRP.
                rate = _rates.SingleOrDefault(o => o.Pair.BaseCurrency == target && o.Pair.Other.Iso == amount.Currency);
                if (rate != null)
                {
                    return new Money(amount.Amount / rate.Rate, target.Iso);
                }
                throw new ExchangeException($"No exchange rate to for {amount.Currency} -> {target} found.");
            }
        }

        public void Add(IEnumerable<ExchangeRate> rates)
        {
            lock (_refreshLock)
            {
                foreach (var rate in rates)
                {
                    Add(rate);
                }
            }
        }

        /// <summary>
        /// Takes no lock itself; it relies on the public Add already holding _refreshLock.
        /// </summary>
        private void Add(ExchangeRate rate)
        {
            var old = _rates.SingleOrDefault(o => o.Pair == rate.Pair);
            if (old != null)
            {
                _rates.Remove(old);
            }
            _rates.Add(rate);
        }

        public bool Contains(CurrencyPair pair)
        {
            lock (_refreshLock)
            {
                return _rates.Any(o => o.Pair == pair);
            }
        }
    }
}
