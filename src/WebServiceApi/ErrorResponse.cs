/*
 * Holds the error message text taken from a failed service response.
 */
namespace com.renranex.MoneyMessage.OutlookAddin.WebServiceApi
{
    internal class ErrorResponse
    {
        public ErrorResponse(string msg)
        {
            Message = msg;
        }

        public string Message { get; }
    }
}
