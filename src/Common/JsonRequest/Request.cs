/*
 * Sends a request to a URL with WebClient and returns the response text as UTF-8. A WebException
 * is logged and becomes empty text, so callers must treat an empty result as a failed request.
 */
using System;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using NLog;

namespace com.renranex.MoneyMessage.Common.JsonRequest
{
    public class Request
    {
        public string Execute(string url)
        {
            return Execute(url, null, "GET");
        }

        /// <summary>
        /// Returns the response text, or empty text when no answer could be had.
        /// </summary>
        public string Execute(string url, JObject data, string method)
        {
            try
            {
                using (var wc = new WebClient { Encoding = Encoding.UTF8 })
                {
                    // With no data a GET is made whatever method says; the method text only
                    // appears in the log line.
                    if (data == null) return wc.DownloadString(url);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return wc.UploadString(url, method, data.ToString());
                }
            }
            catch (WebException ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, $"{method} {url} failed.");
                return string.Empty;
            }
        }
    }
}
