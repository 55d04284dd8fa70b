/*
 * Holds one payment record, an amount for a receiver's mail address with an id and a UTC creation
 * time, and converts it to indented JSON and back. Parse goes through the constructor and then
 * overwrites the new id and time with the stored ones.
 */
using System;
using Newtonsoft.Json.Linq;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    public class MoneyFile
    {
        /// <summary>
        /// The Z is a literal, which fits because CreatedUtc is set from UTC.
        /// </summary>
        private const string DatetimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        public Guid Uuid { get; private set; }
        public DateTime CreatedUtc { get; private set; }
        public Money Amount { get; private set; }
        public string Receiver { get; private set; }
        public string Message { get; private set; }

        public MoneyFile(Money amount, string receiverMail)
        {
            Uuid = Guid.NewGuid();
            CreatedUtc = DateTime.UtcNow;
            Amount = amount ?? throw new ArgumentNullException(nameof(amount));
            Receiver = receiverMail ?? throw new ArgumentNullException(nameof(receiverMail));
        }

        public string ToJson()
        {
            // The uuid uses the N format, 32 hex digits with no hyphens, which Guid.Parse in Parse
            // reads back.
            return new JObject
            {
                {"formatversion", 1},
                {"uuid", Uuid.ToString("N")},
                {"createdutc", CreatedUtc.ToString(DatetimeFormat)},
                {"amount", Amount.Amount},
                {"currency", Amount.Currency},
                {"receiver", Receiver}
            }.ToString(Newtonsoft.Json.Formatting.Indented);
        }

        public static MoneyFile Parse(string json)
        {
            var root = JObject.Parse(json);
            return new MoneyFile(new Money(Convert.ToDecimal(root["amount"]), root["currency"].ToString()), root["receiver"].ToString())
            {
                // The cast needs createdutc to have been parsed as a DateTime, not a string. A
                // missing currency, receiver or uuid throws, while an absent message leaves
                // Message null.
                Uuid = Guid.Parse(root["uuid"].ToString()),
                CreatedUtc = (DateTime)((JValue)root["createdutc"]).Value,
                Message = root["message"]?.ToString()
            };
        }

        public override string ToString()
        {
            return Amount.DisplayText + " -> " + Receiver;
        }
    }
}
