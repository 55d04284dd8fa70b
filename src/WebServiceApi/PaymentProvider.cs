/*
 * Describes one payment provider of an account: its type, external token, a default amount and a
 * growing list of reported balances.
 */
using System;
using System.Collections.Generic;

namespace com.renranex.MoneyMessage.OutlookAddin.WebServiceApi
{
    internal class PaymentProvider
    {
        private readonly List<Money> _balance = new List<Money>();
        public PaymentProvider(PaymentProviderType type, string externalToken, Money defaultMoney)
        {
            Type = type;
            ExternalToken = externalToken;
            DefaultMoney = defaultMoney;
        }

        public PaymentProviderType Type { get; }
        public string ExternalToken { get; }
        public Money DefaultMoney { get; }
        /// <summary>
        /// Returns a fresh array copy, so callers cannot change the stored list; MaxSendAmount
        /// below simply returns DefaultMoney.
        /// </summary>
        public Money[] Balance => _balance.ToArray();
        public Money MaxSendAmount => DefaultMoney;

        /// <summary>
        /// Appends rather than replaces: each call adds one balance entry.
        /// </summary>
        public void SetBalance(decimal amount, string currency)
        {
            _balance.Add(new Money(amount, currency));
        }

        public override string ToString()
        {
            // With no balance reported, shows the default money; else every balance entry.
            var balance = _balance.Count == 0 ? DefaultMoney.ToString() : Utils.ToString(Balance);
            // For example, token abc with no balances prints abc followed by DefaultMoney's text.
            return $"{ExternalToken} {balance}";
        }
    }
    internal enum PaymentProviderType
    {
        XrpTipBot
    }
}
