using System;
using System.Text;

namespace CytaLor
{
    /// <summary>
    /// HTTP requests of the program through the WinHTTP request object, and the candle and price
    /// sources of the three exchanges. Every call returns "" (or 0) when the request fails.
    /// </summary>
    class WinHttp
    {
        // 요청 하나. headers 는 "이름: 값" 형식.
        public string WinHttp_Request(string method, string url, string body, params string[] headers)
        {
            try
            {
                global::WinHttp.IWinHttpRequest req = new global::WinHttp.WinHttpRequest();
                req.SetTimeouts(10000, 10000, 10000, 30000);
                req.Open(method, url, false);
                foreach (string header in headers)
                {
                    int index = header.IndexOf(':');
                    req.SetRequestHeader(header.Substring(0, index), header.Substring(index + 1).Trim());
                }
                req.Send(body);
                req.WaitForResponse(30);
                return req.ResponseText;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string WinHttp_getGET(string url)
        {
            return WinHttp_Request("GET", url, "");
        }

        public string WinHttp_getPostJSON(string url, string jsonData)
        {
            return WinHttp_Request("POST", url, jsonData, "Content-Type: application/json");
        }

        // 캔들 조회 결과를 GlobalConst.g_responseData 에 넣는다.
        public void GetMarketData(string InTradeShop, string InTimeType, string InCoinName, DateTime InsTime, DateTime IneTime)
        {
            GlobalConst.g_responseData = GetMarketData2(InTradeShop, InTimeType, InCoinName, InsTime, IneTime);
        }

        /// <summary>
        /// Candles of the shop between the two local times, in the form DataSort.InputDataTable
        /// reads: bitmex and upbit as t/o/c/h/l arrays, bybit as kline records. 4Hour and 12Hour
        /// come hourly from bitmex, and 12Hour hourly from upbit, to be regrouped by DataSort.
        /// </summary>
        public string GetMarketData2(string InTradeShop, string InTimeType, string InCoinName, DateTime InsTime, DateTime IneTime)
        {
            long from = ToUnixTime(InsTime);
            long to = ToUnixTime(IneTime);
            string resolution;

            if (InTradeShop == "bitmex")
            {
                resolution = InTimeType == "1Min" ? "1" : InTimeType == "5Min" ? "5" : InTimeType == "1Day" ? "D" : "60";
                return WinHttp_getGET("https://www.bitmex.com/api/udf/history?symbol=XBTUSD&resolution=" + resolution + "&from=" + from + "&to=" + to);
            }
            else if (InTradeShop == "upbit")
            {
                resolution = InTimeType == "1Min" ? "1" : InTimeType == "5Min" ? "5" : InTimeType == "4Hour" ? "240" : InTimeType == "1Day" ? "D" : "60";
                return WinHttp_getGET("https://crix-api-tv.upbit.com/v1/crix/tradingview/history?symbol=UPBIT:CRIX.UPBIT.KRW-" + InCoinName + "&resolution=" + resolution + "&from=" + from + "&to=" + to);
            }
            else if (InTradeShop == "bybit")
            {
                // 바이비트는 요청당 200 봉까지 : 나누어 받아 이어 붙인다.
                int minutes = CommonFunc.GetTimeTypeMinutes(InTimeType);
                resolution = InTimeType == "1Day" ? "D" : minutes.ToString();
                string host = GlobalConst.g_IsTestNet == 1 ? "https://api-testnet.bybit.com" : "https://api.bybit.com";
                StringBuilder result = new StringBuilder();
                for (long start = from; start <= to; start += 200L * minutes * 60)
                {
                    long limit = Math.Min(200, (to - start) / (minutes * 60) + 1);
                    string ret = WinHttp_getGET(host + "/v2/public/kline/list?symbol=" + InCoinName + "USD&interval=" + resolution + "&from=" + start + "&limit=" + limit);
                    if (ret.IndexOf("\"ret_code\":0") == -1)
                    {
                        return ret;
                    }
                    result.Append(ret);
                }
                // 봉이 없으면 다른 거래소처럼 no_data 로 알린다.
                return result.ToString().IndexOf("start_at") == -1 ? "no_data" : result.ToString();
            }
            return "";
        }

        public double GetPriceBM(int isTestNet)
        {
            string host = isTestNet == 1 ? "https://testnet.bitmex.com" : "https://www.bitmex.com";
            return ParsePrice("lastPrice", WinHttp_getGET(host + "/api/v1/instrument?symbol=XBTUSD&columns=lastPrice"));
        }

        public double GetPriceBY(int isTestNet)
        {
            string host = isTestNet == 1 ? "https://api-testnet.bybit.com" : "https://api.bybit.com";
            return ParsePrice("last_price", WinHttp_getGET(host + "/v2/public/tickers?symbol=BTCUSD"));
        }

        public double GetPriceUP()
        {
            return ParsePrice("trade_price", WinHttp_getGET("https://api.upbit.com/v1/ticker?markets=KRW-BTC"));
        }

        private static double ParsePrice(string key, string reply)
        {
            double price = 0;
            double.TryParse(CommonFunc.getLogPrice(key, reply), out price);
            return price;
        }

        private static long ToUnixTime(DateTime localTime)
        {
            return CommonFunc.MilliSecTime(localTime.ToUniversalTime(), "") / 1000;
        }
    }
}
