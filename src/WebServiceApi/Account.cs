/*
 * Account data as loaded from the web service: an id, display details, a default amount and the
 * account's payment providers.
 */
using System.Linq;
using com.renranex.MoneyMessage.Common;

namespace com.renranex.MoneyMessage.OutlookAddin.WebServiceApi
{
    internal class Account
    {
        /// <summary>
        /// The tip offered before an account is loaded.
        /// </summary>
        public static readonly Money DefaultMoney = new Money(1m, Currency.Xrp.Iso);

        public Account(string id, PaymentProvider[] paymentProvider)
        {
            Id = id;
            PaymentProvider = paymentProvider;
        }

        public string Id { get; }
        public string DisplayName { get; set; }
        public string MailAddress { get; set; }
        public PaymentProvider[] PaymentProvider { get; }
        public Money DefaultAmount { get; set; }
        /// <summary>
        /// Null when no provider has type XrpTipBot; SingleOrDefault throws if more than one does.
        /// </summary>
        public PaymentProvider XrpTipBot => PaymentProvider.SingleOrDefault(p => p.Type == PaymentProviderType.XrpTipBot);
    }
}
