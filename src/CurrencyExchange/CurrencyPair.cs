/*
 * Pairs two currencies in order, so XRP/USD and USD/XRP are different pairs. Equality goes through
 * Currency's comparison by code.
 */
using com.renranex.MoneyMessage.Common;

namespace com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange
{
    /// <summary>
    /// Two pairs of the same currencies are equal, so a pair built anew finds a stored rate.
    /// </summary>
    internal sealed class CurrencyPair
    {
        public static readonly CurrencyPair XrpUsd = new CurrencyPair(Currency.Xrp, Currency.Usd);
        public static readonly CurrencyPair XrpEur = new CurrencyPair(Currency.Xrp, Currency.Eur);

        public CurrencyPair(Currency baseCurrency, Currency other)
        {
            BaseCurrency = baseCurrency;
            Other = other;
        }

        public Currency BaseCurrency { get; }
        public Currency Other { get; }

        public override bool Equals(object obj)
        {
            return obj is CurrencyPair pair && pair.BaseCurrency == BaseCurrency && pair.Other == Other;
        }

        public override int GetHashCode()
        {
            // XOR ignores order, so a pair and its reverse get the same hash and Equals must tell
            // them apart. A pair of one currency with itself always hashes to 0.
            return BaseCurrency.GetHashCode() ^ Other.GetHashCode();
        }

        public static bool operator ==(CurrencyPair a, CurrencyPair b)
        {
            return Equals(a, b);
        }

        public static bool operator !=(CurrencyPair a, CurrencyPair b)
        {
            return !Equals(a, b);
        }

        public override string ToString()
        {
            // XrpUsd prints as "XRP/USD".
            return $"{BaseCurrency}/{Other}";
        }
    }
}
