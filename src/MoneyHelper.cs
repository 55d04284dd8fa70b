/*
 * Converts amounts to XRP through a given converter and sums them in XRP.
 */
using System.Linq;
using com.renranex.MoneyMessage.Common;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    internal static class MoneyHelper
    {
        public static Money ToXrp(MoneyConverter converter, Money obj)
        {
            if (obj.Currency != Currency.Xrp.Iso)
            {
                return converter.Convert(obj, Currency.Xrp);
            }

            // Amounts already in XRP come back as the same instance, with no conversion.
            return obj;
        }

        public static Money GetSumXrp(MoneyConverter converter, MoneyFile[] files)
        {
            // Each item is converted on its own before adding, and an empty array gives 0 XRP.
            return new Money(files.Sum(m => ToXrp(converter, m.Amount).Amount), Currency.Xrp.Iso);
        }

        public static Money GetSumXrp(MoneyConverter converter, Money[] amounts)
        {
            return new Money(amounts.Sum(m => ToXrp(converter, m).Amount), Currency.Xrp.Iso);
        }
    }
}
