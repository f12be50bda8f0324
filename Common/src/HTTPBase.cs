/*
 * Sends HTTP GET and form POST requests through WebRequest and returns the response body as a
 * string. Get appends the parameters to the URL. The first Post builds a form body from a
 * dictionary, and the second sends a string the caller has already formatted. An HTTP error
 * response is handled like a success and its body is returned, and the exception is rethrown only
 * when no response exists. Keys and values are joined as given, without URL encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;

namespace Common
{
    public class HTTPBase
    {
        public string Get(string url, Dictionary<string, string> queryParams)
        {
            string s = url;
            // Example: url "u" with {a:1, b:2} becomes "u?a=1&b=2" once TrimEnd drops the last
            // '&'; an empty dictionary leaves url unchanged.
            if(queryParams.Count > 0)
            {
                s = url + "?";
                foreach(var p in queryParams)
                {
                    s = s + p.Key + "=" + p.Value;
                    s += "&";
                }
                s = s.TrimEnd('&');
            }
            WebRequest request = WebRequest.Create(s);
            request.Method = "GET";
            try
            {
                WebResponse response = request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                return reader.ReadToEnd();
            }
            catch(WebException ex)
            {
                // ex.Response is null when no response arrived (e.g. timeout, DNS failure), and
                // the original exception is then rethrown.
                WebResponse errorResponse = ex.Response;
                if (errorResponse == null) throw;
                Stream dataStream = errorResponse.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string err = reader.ReadToEnd();
                return err;
            }
        }

        public string Post(string url, Dictionary<string, string> queryParams)
        {
            WebRequest request = WebRequest.Create(url);
            string s = "";
            if (queryParams.Count > 0)
            {
                foreach (var p in queryParams)
                {
                    s = s + p.Key + "=" + p.Value;
                    s += "&";
                }
                s = s.TrimEnd('&');
            }
            request.Method = "POST";
            // The declared length and the written bytes both come from Encoding.Default, so they
            // agree.
            request.ContentLength = Encoding.Default.GetByteCount(s);
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                Stream myRequestStream = request.GetRequestStream();
                myRequestStream.Write(Encoding.Default.GetBytes(s), 0, Encoding.Default.GetByteCount(s));
                // Closing the request stream ends the body before GetResponse sends the request
                // and waits for the reply.
                myRequestStream.Close();
                WebResponse response = request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                // As in Get, a status-code error still returns the server's body, so a caller
                // cannot tell it apart from a normal reply by the return value alone.
                WebResponse errorResponse = ex.Response;
                if (errorResponse == null) throw;
                Stream dataStream = errorResponse.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string err = reader.ReadToEnd();
                return err;
            }
        }

        /// <summary>
        /// Sends data unchanged as the form body, so the caller must already have formatted it as
        /// key=value pairs joined by '&amp;'.
        /// </summary>
        public string Post(string url, string data)
        {
            WebRequest request = WebRequest.Create(url);
            string s = data;
            request.Method = "POST";
            request.ContentLength = Encoding.Default.GetByteCount(s);
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                Stream myRequestStream = request.GetRequestStream();
                myRequestStream.Write(Encoding.Default.GetBytes(s), 0, Encoding.Default.GetByteCount(s));
                myRequestStream.Close();
                WebResponse response = request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                WebResponse errorResponse = ex.Response;
                if (errorResponse == null) throw;
                Stream dataStream = errorResponse.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string err = reader.ReadToEnd();
                return err;
            }
        }
    }
}
