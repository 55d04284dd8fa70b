/*
 * Exception that carries a Guid Code next to a fixed, generic message text.
 */
using System;

namespace com.renranex.MoneyMessage.OutlookAddin.Messaging
{
    internal class MailException : Exception
    {
        public MailException(Guid code) : base("Technical error, see inner exception for details.")
        {
            Code = code;
        }

        public Guid Code { get; }
    }
}
