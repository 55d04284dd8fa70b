/*
 * An exception that carries only a message, with no inner exception.
 */
using System;

namespace com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange
{
    public class ExchangeException : Exception
    {
        public ExchangeException(string message) : base(message)
        {
        }
    }
}
