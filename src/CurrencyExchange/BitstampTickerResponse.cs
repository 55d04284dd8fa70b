/*
 * Holds the ticker JSON as deserialized; property names match its fields and every value stays a
 * string, so callers parse them, as GetRates does with last.
 */
namespace com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange
{
    public class BitstampTickerResponse
    {
        public string high { get; set; }
        public string last { get; set; }
        public string timestamp { get; set; }
        public string bid { get; set; }
        public string vwap { get; set; }
        public string volume { get; set; }
        public string low { get; set; }
        public string ask { get; set; }
        public string open { get; set; }
    }
}
