/*
 * An exception built from its own message and the exception it wraps.
 */
using System;

namespace com.renranex.MoneyMessage.OutlookAddin.Office
{
    public class OfficeException : Exception
    {
        public OfficeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
