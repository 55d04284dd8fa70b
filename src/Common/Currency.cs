/*
 * Currencies compare by their ISO code text, so From("XRP") equals Currency.Xrp even though it is
 * a new instance.
 */
namespace com.renranex.MoneyMessage.Common
{
    /// <summary>
    /// A currency by its ISO code; two instances with the same code are equal.
    /// </summary>
    public sealed class Currency
    {
        public static readonly Currency Xrp = new Currency("XRP");
        public static readonly Currency Usd = new Currency("USD");
        public static readonly Currency Eur = new Currency("EUR");

        private Currency(string iso)
        {
            Iso = iso;
        }

        public string Iso { get; }

        public static Currency From(string iso)
        {
            return new Currency(iso);
        }

        public override bool Equals(object obj)
        {
            // The string comparison is ordinal and case-sensitive, so From("xrp") is not equal to
            // Xrp.
            return obj is Currency other && other.Iso == Iso;
        }

        public override int GetHashCode()
        {
            return Iso.GetHashCode();
        }

        public static bool operator ==(Currency a, Currency b)
        {
            // The static object.Equals is true for two nulls and false when only one side is null,
            // so a == null works without calling back into this operator.
            return Equals(a, b);
        }

        public static bool operator !=(Currency a, Currency b)
        {
            return !Equals(a, b);
        }

        public override string ToString()
        {
            return Iso;
        }
    }
}
