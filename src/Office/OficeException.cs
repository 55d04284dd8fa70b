using System;

namespace com.renranex.MoneyMessage.OutlookAddin.Office
{
    public class OficeException : Exception
    {
        public OficeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
