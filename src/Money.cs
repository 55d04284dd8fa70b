/*
 * Pairs a decimal amount with a currency code and formats it for display, showing XRP with more
 * precision than other currencies.
 */
using System;
using com.renranex.MoneyMessage.Common;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    public class Money
    {
        public static readonly Money Empty = new Money(0m, string.Empty);

        public decimal Amount { get; set; }
        public string Currency { get; }
        public string DisplayText { get { return GetFormatted(); } }

        public Money(decimal amount, string currency)
        {
            Amount = amount;
            Currency = currency;
        }

        private string GetFormatted()
        {
            if (Currency == Common.Currency.Xrp.Iso)
            {
                // G6 keeps six significant digits, so 1234.5678 shows as 1234.57 XRP.
                return $"{Amount:G6} {Currency}";
            }
            else
            {
                // Math.Round rounds halves to even, so 2.345 shows as 2.34.
                var rounded = Math.Round(Amount, 2);
                return $"{rounded} {Currency}";
            }
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
