using System;

namespace CytaLor.marketApi
{
    /// <summary>
    /// BitMEX REST client for XBTUSD. Requests are signed with HMAC-SHA256 of verb + path +
    /// expires + body (api-expires, api-key, api-signature headers). Keys and the network are
    /// shared by every instance, like bybitApi.
    /// </summary>
    class bitMexApi
    {
        private static string _apiKey = "";
        private static string _apiSecret = "";
        private static int _expiresMs = 5000;
        public static int _IsTestNet = 0;

        // isTestNet 1 : 테스트넷. expiresMs : 서명 유효 시간.
        public void setApiKey(int isTestNet, string apiKey, string apiSecret, int expiresMs)
        {
            _apiKey = apiKey;
            _apiSecret = apiSecret;
            _expiresMs = expiresMs;
            _IsTestNet = isTestNet;
        }

        /// <summary>
        /// Signed request to /api/v1 + function. param is the query string for GET and DELETE
        /// (already URL-encoded) and the JSON body for POST. Returns the reply text.
        /// </summary>
        public string Query(string method, string function, string param)
        {
            string host = _IsTestNet == 1 ? "https://testnet.bitmex.com" : "https://www.bitmex.com";
            bool isBody = method == "POST" || method == "PUT";
            string path = "/api/v1" + function + (!isBody && param != "" ? "?" + param : "");
            string body = isBody ? param : "";
            long expires = CommonFunc.MilliSecTime(DateTime.UtcNow.AddMilliseconds(Math.Max(1000, _expiresMs)), "") / 1000;
            string signature = bybitApi.CreateSignature(_apiSecret, method + path + expires + body);

            WinHttp winHttp = new WinHttp();
            return winHttp.WinHttp_Request(method, host + path, body, "Content-Type: application/json",
                                           "api-expires: " + expires, "api-key: " + _apiKey, "api-signature: " + signature);
        }
    }
}
