/*
 * Converts payment provider types to and from text. Parse maps the service's names to enum values
 * without regard to case, and GetText gives a display name.
 */
using System;

namespace com.renranex.MoneyMessage.OutlookAddin.WebServiceApi
{
    internal static class PaymentProviderTypeHelper
    {
        /// <summary>
        /// Reads the type name the service sends, ignoring case.
        /// </summary>
        public static PaymentProviderType Parse(string text)
        {
            // Enum.Parse throws for an unknown name and also accepts numeric text such as "0".
            return (PaymentProviderType)Enum.Parse(typeof(PaymentProviderType), text, true);
        }

        public static string GetText(PaymentProviderType type)
        {
            switch (type)
            {
                case PaymentProviderType.XrpTipBot:
                    return "XRP Tip Bot";
                default:
                    // Types without their own case show their enum name.
                    return type.ToString();
            }
        }
    }
}
