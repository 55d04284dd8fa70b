using System.Collections.Generic;
using System.Globalization;

namespace com.renranex.MoneyMessage.OutlookAddin.WebServiceApi
{
    internal class AccountSetting
    {
        /// <summary>
        /// Keys must match the ServiceApi parameter names the service expects. DefaultAmount must
        /// be set, or building the dictionary throws. The amount is written with the invariant
        /// culture, so the decimal separator is always a dot.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { ServiceApi.ParamDisplayText, DisplayText },
                { ServiceApi.ParamSenderMail, SenderMail },
                { ServiceApi.ParamXrpTipBotApi, XrpTipBotToken },
                { ServiceApi.ParamDefaultAmount, DefaultAmount.Amount.ToString(CultureInfo.InvariantCulture) },
                { ServiceApi.ParamDefaultCurrency, DefaultAmount.Currency },
            };
        }
        public string DisplayText { get; set; }
        public string SenderMail { get; set; }
        public string XrpTipBotToken { get; set; }
        public Money DefaultAmount { get; set; }
    }
}
