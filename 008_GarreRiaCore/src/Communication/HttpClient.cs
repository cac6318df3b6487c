/*
 * Sends form posts and query-string GETs with a fixed set of client headers and returns the
 * response body as text. All posts share one cookie container for the lifetime of the instance, so
 * cookies from one response go out with later posts. GETs do not use the container.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace GarreRia.Core.Communication
{
    class HttpClient
    {

        private readonly CookieContainer _cookie = new CookieContainer();


        /// <summary>
        /// Returns false and puts the exception message in recvDataStr when any step throws.
        /// Otherwise it returns true, with recvDataStr left empty if the response had no stream.
        /// </summary>
        public bool DoPost(string url, string postDataStr, out string recvDataStr)
        {
            recvDataStr = string.Empty;
            bool isSuccess = true;

            try
            {
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);

                myRequest.Method = @"POST";
                myRequest.ContentType = @"application/x-www-form-urlencoded";

                myRequest.ContentLength = Encoding.UTF8.GetByteCount(postDataStr);

                myRequest.CookieContainer = _cookie;
                myRequest.Headers.Add("Platform", "pc");
                myRequest.Headers.Add("APP-Version", "0.9.0");
                myRequest.Headers.Add("SystemVersion", "" + 0x17 + "");
                myRequest.Headers.Add("Model", "" + "Dell");

                Stream newStream = myRequest.GetRequestStream();
                // Send the data.
                var sw = new StreamWriter(newStream, Encoding.GetEncoding("gb2312"));
                sw.Write(postDataStr);
                sw.Close();
                

                HttpWebResponse response = (HttpWebResponse)myRequest.GetResponse();
                // Replaces the response's cookie collection with what the container holds for the
                // response URI.
                response.Cookies = _cookie.GetCookies(response.ResponseUri);

                Stream recvStream = response.GetResponseStream();

                if (recvStream != null)
                {
                    var sr = new StreamReader(recvStream, Encoding.GetEncoding("utf-8"));
                    recvDataStr = sr.ReadToEnd();
                    sr.Close();
                    recvStream.Close();
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                recvDataStr = ex.Message;
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Never throws. Any failure is written to the console and yields an empty string, so an
        /// empty result can mean either an error or an empty body.
        /// </summary>
        public string DoGet(string url, string postDataStr)
        {
            string recvDataStr = String.Empty;
            try
            {
                // Adds "?" only for a non-empty query. For example, "api/list" with "page=2"
                // becomes "api/list?page=2", and "" leaves the URL unchanged.
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url + (postDataStr == "" ? "" : "?") + postDataStr);
                myRequest.Method = "GET";
                myRequest.ContentType = "text/html;charset=UTF-8";

                myRequest.Headers.Add("Platform", "pc");
                myRequest.Headers.Add("APP-Version", "0.9.0");
                myRequest.Headers.Add("SystemVersion", "" + 0x17 + "");
                myRequest.Headers.Add("Model", "" + "Dell");

                HttpWebResponse response = (HttpWebResponse)myRequest.GetResponse();

                Stream recvStream = response.GetResponseStream();
                if (recvStream != null)
                {
                    var sr = new StreamReader(recvStream, Encoding.GetEncoding("utf-8"));
                    recvDataStr = sr.ReadToEnd();
                    sr.Close();
                    recvStream.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return recvDataStr;
        }
    }
}
