/*
 * Sends form POSTs and query-string GETs with the same four fixed headers and returns the reply
 * body as text. POST encodes its body as GB2312, reads the reply as UTF-8 and keeps cookies in one
 * container per instance, so later POSTs from the same object send them back; GET uses no cookies.
 * Failures are caught and printed rather than thrown.
 */
using System;
using System.Net;
using System.Text;

namespace ObvaTo.Core.Communication
{
    internal class HttpClient
    {
        /// <summary>
        /// Shared by every DoPost call on this instance; DoGet does not attach it.
        /// </summary>
        private readonly CookieContainer _cookie = new CookieContainer();

        public bool DoPost(string url,
            string postDataStr,
            out string recvDataStr)
        {
            recvDataStr = string.Empty;
            var isOk = true;
            try
            {
                var httpWebRequest = (HttpWebRequest) WebRequest.Create(url );
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // Length is counted in GB2312 bytes, the same encoding the writer below uses, so
                // header and body agree.
                httpWebRequest.ContentLength = Encoding.GetEncoding("gb2312").GetByteCount(postDataStr);
                httpWebRequest.CookieContainer = _cookie;
                httpWebRequest.Headers.Add("Platform", "pc");
                httpWebRequest.Headers.Add("APP-Version", "0.9.0");
                httpWebRequest.Headers.Add("SystemVersion", "" + 23);
                httpWebRequest.Headers.Add("Model", "Dell");
                var requestStream = httpWebRequest.GetRequestStream();
                var streamWriter= new System.IO.StreamWriter(requestStream, Encoding.GetEncoding("gb2312"));
                streamWriter.Write(postDataStr);
                // Closing the writer flushes the body and ends the request stream before
                // GetResponse is called.
                streamWriter.Close();
                var httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
                httpWebResponse.Cookies = _cookie.GetCookies(httpWebResponse.ResponseUri);
                var responseStream = httpWebResponse.GetResponseStream();
                
                // A null stream leaves recvDataStr empty but still returns true.
                if (responseStream != null)
                {
                    var streamReader= new System.IO.StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
                    recvDataStr = streamReader.ReadToEnd();
                    streamReader.Close();
                    responseStream.Close();
                    isOk = true;
                }
            }
            catch (Exception ex)
            {
                // Errors, including non-success HTTP statuses that GetResponse throws as
                // WebException, return false with the exception message in recvDataStr, so callers
                // must test the result before parsing.
                Console.WriteLine(ex.Message);
                recvDataStr = ex.Message;
                isOk = false;
            }


            return isOk;
        }

        public string DoGet(string url, string postDataStr)
        {
            var webresult = string.Empty;
            try
            {
                // The "?" is added only when postDataStr is non-empty.
                var httpWebRequest = (HttpWebRequest) WebRequest
                    .Create(url + (postDataStr == "" ? "" : "?") + postDataStr);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "text/html;charset=UTF-8";
                httpWebRequest.Headers.Add("Platform", "pc");
                httpWebRequest.Headers.Add("APP-Version", "0.9.0");
                httpWebRequest.Headers.Add("SystemVersion", "" + 23);
                httpWebRequest.Headers.Add("Model", "Dell");
                var httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
                var responseStream = httpWebResponse.GetResponseStream();
                if (responseStream != null)
                {
                    var streamReader= new System.IO.StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
                    webresult = streamReader.ReadToEnd();
                    streamReader.Close();
                    responseStream.Close();
                }
            }
            catch (Exception ex)
            {
                // On error the empty string is returned, which looks the same as an empty reply
                // body.
                Console.WriteLine(ex.Message);
            }

            return webresult;
        }
    }
}
