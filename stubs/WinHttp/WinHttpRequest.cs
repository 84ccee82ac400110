// Stand-in for the WinHTTP COM class (WinHttp.WinHttpRequest), which Mono can't create. It does
// the called members of IWinHttpRequest over System.Net. With the environment variable
// WINHTTP_REDIRECT set (e.g. http://127.0.0.1:8800), every request goes to that address with its
// path and query kept and the original host in the Host header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace WinHttp
{
    public class WinHttpRequest : IWinHttpRequest
    {
        private string _method = "GET";
        private string _url = "";
        private int _timeout = 30000;
        private int _status;
        private string _responseText = "";
        private readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();

        public void Open(string Method, string Url, object Async)
        {
            _method = Method;
            _url = Url;
            _headers.Clear();
        }

        public void SetRequestHeader(string Header, string Value)
        {
            _headers.Add(new KeyValuePair<string, string>(Header, Value));
        }

        public void Send(object Body)
        {
            Uri uri = new Uri(_url);
            string redirect = Environment.GetEnvironmentVariable("WINHTTP_REDIRECT");
            Uri target = string.IsNullOrEmpty(redirect) ? uri : new Uri(new Uri(redirect), uri.PathAndQuery);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(target);
            req.Method = _method;
            req.Timeout = _timeout;
            req.Proxy = null;
            if (target != uri)
            {
                req.Host = uri.Host;
            }
            foreach (KeyValuePair<string, string> header in _headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    req.ContentType = header.Value;
                }
                else
                {
                    req.Headers[header.Key] = header.Value;
                }
            }
            string body = Body as string;
            if (!string.IsNullOrEmpty(body))
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                req.ContentLength = data.Length;
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                resp = (HttpWebResponse)ex.Response;
            }
            using (resp)
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                _status = (int)resp.StatusCode;
                _responseText = reader.ReadToEnd();
            }
        }

        public int Status
        {
            get { return _status; }
        }

        public string ResponseText
        {
            get { return _responseText; }
        }

        /// <summary>
        /// Gives the UTF-8 bytes of the decoded text, not the raw bytes WinHTTP returns, so a body
        /// that is not UTF-8 text comes back changed.
        /// </summary>
        public object ResponseBody
        {
            get { return Encoding.UTF8.GetBytes(_responseText); }
        }

        /// <summary>
        /// Returns true without waiting or reading the timeout, because Send here always blocks
        /// until the reply is read; the Async flag given to Open is ignored.
        /// </summary>
        public bool WaitForResponse(object Timeout)
        {
            return true;
        }

        public void SetTimeouts(int ResolveTimeout, int ConnectTimeout, int SendTimeout, int ReceiveTimeout)
        {
            _timeout = ConnectTimeout + ReceiveTimeout;
        }
    }
}
