/*
 * Static wrappers around the exchange's REST endpoints for the BTCUSD symbol, all sharing one API
 * key, secret and testnet flag set by setApiKey. Each private call takes the same path: it checks
 * that both keys are set and takes a millisecond UTC timestamp from CommonFunc.MilliSecTime. It
 * then writes its parameters as a query-style string in alphabetical key order and signs that
 * string with CreateSignature (HMAC-SHA256, lowercase hex). The same parameters plus sign go out
 * through WinHttp, either as a JSON POST body or as a GET query string. Replies are not parsed as
 * JSON: double quotes are stripped, success means the text contains ret_code:0, and fields are cut
 * out with IndexOf and Substring. Results come back through ref strings, a caller-supplied list,
 * or GlobalConst.g_Position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CytaLor.marketApi
{
    /// <summary>
    /// Holds no instance state; every member that does work is static, so all callers share the
    /// credentials and the testnet flag below.
    /// </summary>
    class bybitApi
    {
        /// <summary>
        /// Constructing an instance changes nothing; the methods are called through the class.
        /// </summary>
        public bybitApi()
        {
        }

        /// <summary>
        /// An empty string means "not configured". Every signed method returns false before any
        /// network call while this or the secret is empty.
        /// </summary>
        private static string _bybitApiKey = "";
        /// <summary>
        /// Used only as the HMAC key in CreateSignature. It never appears in a request body or URL.
        /// </summary>
        private static string _bybitApisecuKey = "";
        /// <summary>
        /// A value of 1 sends every call, including the public time query, to the testnet host. Any
        /// other value, including the default 0, uses the main host.
        /// </summary>
        public static int _IsTestNet = 0;

        /// <summary>
        /// Must run before any signed method can send a request. It overwrites all three shared
        /// fields at once, so switching between testnet and main also needs the matching key pair.
        /// </summary>
        public static void setApiKey(int isTestNet, string apiKey, string apiSecu)
        {
            _bybitApiKey = apiKey;
            _bybitApisecuKey = apiSecu;
            _IsTestNet = isTestNet;
        }
        
        //주문
        public static bool setOrder(string Side, string Qty, ref string log)
        {
            // Places a Market BTCUSD order that is GoodTillCancel. It returns true only when the
            // reply contains ret_code:0, and the raw reply with quotes removed is handed back in
            // log. If the keys are unset, it returns false and leaves log untouched.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(),"바이빗");
            
            // The keys appear in alphabetical order: api_key, order_type, qty, side, symbol,
            // time_in_force, timestamp. The values here must match the body below exactly, because
            // the signature covers this exact string. A new parameter has to be added both here,
            // in its alphabetical place, and in the body.
            string signed = "api_key=" + _bybitApiKey + "&order_type=Market&qty=" + Qty + "&side=" + Side
                            + "&symbol=BTCUSD&time_in_force=GoodTillCancel&timestamp=" + serverTimeMs.ToString();

            // Computed before the JObject is built, so the body's "sign" value covers the
            // timestamp captured above. That timestamp is used again unchanged in the body.
            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/order/create";
            }
            else
            {
                url = "https://api.bybit.com/v2/private/order/create";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            jobj.Add("order_type", "Market");
            // qty goes into the body as a JSON number, while the signed string uses the text as
            // given. For "100", the signature carries qty=100 and the body carries 100, which
            // match. int.Parse throws a FormatException for text such as "1.5" or "", so Qty must
            // be a whole number.
            jobj.Add("qty", int.Parse(Qty));
            jobj.Add("side", Side);
            jobj.Add("sign", signature);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("time_in_force", "GoodTillCancel");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            // The body is the JObject's indented JSON text. Only the reply text is used after
            // this, and nothing here handles a network error separately.
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            // Quote stripping above turns "ret_code":0 into ret_code:0, which is why this plain
            // substring test works. A non-zero code such as 10001 yields ret_code:10001 and is
            // treated as failure.
            int index = ret.IndexOf("ret_code:0");
            // Set for both outcomes, so callers can log the exchange's message whether the order
            // succeeded or failed.
            log = ret;
            if (index == -1)
            {
                return false;
            }
            else { return true; }
        }

        //주문
        public static bool setOrder(string Side, string Qty,string OrderType,double Price,double stopLoss, ref string log)
        {
            // General form of setOrder. OrderType is expected to be "Market" or "Limit", Price is
            // used only for Limit, and a stopLoss of 0 means no stop loss is attached. Log
            // handling and the return value follow the simpler overload.
            string url = "";
            string signed = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");


            // Four branches build the four alphabetical key lists. Limit inserts price between
            // order_type and qty, and a non-zero stopLoss inserts stop_loss between side and
            // symbol.
            if (stopLoss == 0)
            {
                if (OrderType.Equals("Market"))
                {
                    signed = "api_key=" + _bybitApiKey + "&order_type=Market&qty=" + Qty + "&side=" + Side
                        + "&symbol=BTCUSD&time_in_force=GoodTillCancel&timestamp=" + serverTimeMs.ToString();
                }
                else if (OrderType.Equals("Limit"))
                {
                    // Price is truncated toward zero, not rounded. For example, 9500.7 becomes
                    // price=9500. The body applies the same (int) cast, so the signed string and
                    // the body agree.
                    signed = "api_key=" + _bybitApiKey + "&order_type=Limit&price="+((int)Price).ToString()+"&qty=" + Qty + "&side=" + Side
                        + "&symbol=BTCUSD&time_in_force=GoodTillCancel&timestamp=" + serverTimeMs.ToString();
                }
            }
            else
            {
                if (OrderType.Equals("Market"))
                {
                    signed = "api_key=" + _bybitApiKey + "&order_type=Market&qty=" + Qty + "&side=" + Side+ "&stop_loss="+ ((int)stopLoss).ToString()
                        + "&symbol=BTCUSD&time_in_force=GoodTillCancel&timestamp=" + serverTimeMs.ToString();
                }
                else if (OrderType.Equals("Limit"))
                {
                    signed = "api_key=" + _bybitApiKey + "&order_type=Limit&price="+ ((int)Price).ToString()+"&qty=" + Qty + "&side=" + Side+ "&stop_loss="+ ((int)stopLoss).ToString()
                        + "&symbol=BTCUSD&time_in_force=GoodTillCancel&timestamp=" + serverTimeMs.ToString();
                }
            }

            // The signature is taken over whichever of the four strings the branches above built.
            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/order/create";
            }
            else
            {
                url = "https://api.bybit.com/v2/private/order/create";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            jobj.Add("order_type", OrderType);
            // This condition and the stopLoss test below mirror the branches above. Adding price
            // or stop_loss to the body only when they were also signed keeps the key sets
            // identical.
            if (OrderType.Equals("Limit"))
            {                
                jobj.Add("price", (int)Price);
            }
            jobj.Add("qty", int.Parse(Qty));
            jobj.Add("side", Side);
            jobj.Add("sign", signature);
            if (stopLoss!=0)
            {
                // Truncated the same way as in the signed string, so for example 9100.9 becomes
                // 9100 in both places.
                jobj.Add("stop_loss", (int)stopLoss);
            }
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("time_in_force", "GoodTillCancel");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            // The body is serialized after all optional fields are added, so their order in the
            // JSON follows the Add calls. Only the signed string's order has to be alphabetical.
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            // The same success test as the first overload. Log has already been set to the
            // stripped reply either way.
            if (ret.IndexOf("ret_code:0")== -1)
            {
                return false;
            }
            else { return true; }
        }

        //주문 취소(매수/매도) 한방에
        public static bool setOrderCancelAll(ref string log)
        {
            // Cancels every open BTCUSD order in one request. It signs only api_key, symbol and
            // timestamp, returns true on ret_code:0, and puts the stripped reply in log.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // With no order-specific parameters, the alphabetical signed list is just these three
            // keys.
            string signed = "api_key=" + _bybitApiKey + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/order/cancelAll";
            }
            else
            {
                url = "https://api.bybit.com/v2/private/order/cancelAll";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);            
            jobj.Add("sign", signature);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            if (ret.IndexOf("ret_code:0") == -1)
            {
                return false;
            }
            else { return true; }
        }

        //스탑 주문 취소(매수/매도) 한방에
        public static bool setOrderStopCancelAll(ref string log)
        { 
            // The same shape as setOrderCancelAll but aimed at the stop-order cancelAll endpoint.
            // Success and logging work the same way.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // The body below carries exactly these keys plus sign.
            string signed = "api_key=" + _bybitApiKey + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/stop-order/cancelAll";
            }
            else
            {
                url = "https://api.bybit.com/v2/private/stop-order/cancelAll";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            jobj.Add("sign", signature);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            if (ret.IndexOf("ret_code:0") == -1)
            {
                return false;
            }
            else { return true; }
        }

        //손절
        public static bool setStopLoss2(string stopPrice,ref string log)
        {
            // Sets a stop-loss price on the open BTCUSD position through the trading-stop
            // endpoint. stopPrice is used as given, with no parsing or truncation. It returns true
            // on ret_code:0, with the reply in log.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // stop_loss sorts between api_key and symbol, which is why it sits in the middle of
            // the signed string.
            string signed = "api_key=" + _bybitApiKey +  "&stop_loss=" + stopPrice + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/open-api/position/trading-stop";
            }
            else
            {
                url = "https://api.bybit.com/open-api/position/trading-stop";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            jobj.Add("sign", signature);
            // Added as a JSON string, unlike the numeric stop_loss in setOrder. The text therefore
            // matches the signed string character for character; for example, "9100.5" appears as
            // 9100.5 in both.
            jobj.Add("stop_loss", stopPrice);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            if (ret.IndexOf("ret_code:0") == -1)
            {
                return false;
            }
            else { return true; }
        }

        //이익
        public static bool setProfit(string stopPrice,ref string log)
        {
            // Sets a take-profit price on the position through the same trading-stop endpoint that
            // setStopLoss2 uses. stopPrice here is the take-profit level and is sent as text.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // The signed parameters are in alphabetical key order, as in setStopLoss2.
            string signed = "api_key=" + _bybitApiKey + "&symbol=BTCUSD&take_profit=" + stopPrice + "&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/open-api/position/trading-stop";
            }
            else
            {
                url = "https://api.bybit.com/open-api/position/trading-stop";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);                
            jobj.Add("sign", signature);
            // Like stop_loss in setStopLoss2, this is sent as a string so its text equals the
            // signed take_profit value.
            jobj.Add("take_profit", stopPrice);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            if (ret.IndexOf("ret_code:0") == -1)
            {
                return false;
            }
            else { return true; }
        }
        //레버리지 변경
        public static bool setLeverage(string Leverage, ref string newLeve, ref string log)
        {
            // Saves a new leverage for BTCUSD. On success, newLeve receives the result value from
            // the reply. Unlike the order methods, log is written only when the call fails.
            int index, indexEnd;
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(),"바이빗");

            // Leverage is passed as text and placed between api_key and symbol to keep the keys
            // alphabetical.
            string signed = "api_key=" + _bybitApiKey + "&leverage=" + Leverage + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/user/leverage/save";
            }
            else
            {
                url = "https://api.bybit.com/user/leverage/save";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            // Kept as a string so it matches the signed text exactly.
            jobj.Add("leverage", Leverage);
            jobj.Add("sign", signature);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                // On the success path log is left as the caller passed it, so callers cannot rely
                // on it holding the reply.
                log = ret;
                return false;
            }
            // Takes the text from "result:" up to the next comma. For a stripped reply containing
            // result:5,ext_code, the substring is "result:5", and removing the label and trimming
            // gives "5". This assumes a comma follows the result value.
            index = ret.IndexOf("result:");
            // The search starts at index + 5, which is still inside the "result:" label. The first
            // comma found is therefore the one after the value.
            indexEnd = ret.IndexOf(",", index + 5);
            newLeve = ret.Substring(index, indexEnd - index);
            newLeve = newLeve.Replace("result:", "");
            newLeve = newLeve.Trim();
            return true;
        }
        //StopOrder 취소(Untriggered)
        //주문
        public static bool setStopOrdersCancel(string OrderId, ref string log)
        {
            // Cancels one untriggered stop order by its id. It returns true on ret_code:0, with
            // the stripped reply in log.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");
            // stop_order_id sorts after api_key and before symbol, and the body repeats it with
            // the same text.
            string signed = "api_key=" + _bybitApiKey + "&stop_order_id=" + OrderId + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/stop-order/cancel";
            }
            else
            {
                url = "https://api.bybit.com/v2/private/stop-order/cancel";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            jobj.Add("stop_order_id", OrderId);
            jobj.Add("sign", signature);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            if (ret.IndexOf("ret_code:0") == -1)
            {
                return false;
            }
            else { return true; }
        }
        //Order Cancel(New 상태)
        public static bool setOrdersCancel(string OrderId, ref string log)
        {
            // Cancels one regular order by its id through the order/cancel endpoint. Apart from
            // the endpoint and the key name order_id, it works like setStopOrdersCancel.
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(),"바이빗");
            // order_id sorts between api_key and symbol.
            string signed = "api_key=" + _bybitApiKey+ "&order_id=" + OrderId + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            JObject jobj;
            //주문
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/order/cancel";
            }
            else
            {
                url = "https://api.bybit.com/v2/private/order/cancel";
            }
            jobj = new JObject();
            jobj.Add("api_key", _bybitApiKey);
            jobj.Add("order_id", OrderId);
            jobj.Add("sign", signature);
            jobj.Add("symbol", "BTCUSD");
            jobj.Add("timestamp", serverTimeMs.ToString());
            string jsonData = jobj.ToString();
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getPostJSON(url, jsonData);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            log = ret;
            if (ret.IndexOf("ret_code:0") == -1)
            {
                return false;
            }
            else { return true; }
        }
        //현재 서버 시간 가져오기
        public static bool getServerTimeBybit(ref string serverTime)
        {
            // Reads the exchange's current time through a public GET with no signature, so it
            // works before setApiKey is called. Only the testnet flag affects it. serverTime is
            // set only when both ret_code:0 and time_now: are found.
            int index, indexEnd;
            string url = "";

            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/public/time";
            }
            else
            {
                url = "https://api.bybit.com/v2/public/time";
            }
            WinHttp winHttp = new WinHttp();
            // A GET with no parameters. The reply is handled like the POST replies: quotes are
            // stripped, then text is searched.
            string ret = winHttp.WinHttp_getGET(url);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                return false;
            }
            // Looked up separately because a successful reply that lacks this field should still
            // return false rather than fail in Substring.
            index = ret.IndexOf("time_now:");
            if (index == -1)
            {
                return false;
            }
            // Cuts from "time_now:" to the next closing brace. A stripped reply ending in
            // time_now:12.5} yields "time_now:12.5", which becomes "12.5" after the label is
            // removed and the text trimmed. The "}" Replace that follows has nothing left to
            // remove in that case.
            indexEnd = ret.IndexOf("}", index + 5);
            serverTime = ret.Substring(index, indexEnd - index);
            serverTime = serverTime.Replace("time_now:", "");
            serverTime = serverTime.Replace("}", "");
            serverTime = serverTime.Trim();

            return true;
        }

        //현재 API의 사용권한, 친구 초대 ID 얻기
        public static bool getPermisionAndReferrer(ref string Permision,ref string Referrer)
        {
            // Reads which permissions the configured key has and its inviter id. Each is returned
            // as text through its ref parameter. The method returns false if either field is
            // missing, and Permision may already be set when a missing inviter_id causes that
            // return.
            int index, indexEnd;
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            //signature생성
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // Only api_key and timestamp are signed. The URL below adds sign between them, which
            // does not change the signed text.
            string signed = "api_key=" + _bybitApiKey + "&timestamp=" + serverTimeMs.ToString();

            string signature = CreateSignature(_bybitApisecuKey, signed);
            if (_IsTestNet == 1)
            {
                // Signed GET requests pass everything in the query string instead of a body. The
                // values must be the same timestamp and key that went into the signature.
                url = "https://api-testnet.bybit.com/open-api/api-key?api_key=" + _bybitApiKey+"&sign="+signature+ "&timestamp=" + serverTimeMs.ToString();
            }
            else
            {
                url = "https://api.bybit.com/open-api/api-key?api_key=" + _bybitApiKey + "&sign=" + signature + "&timestamp=" + serverTimeMs.ToString();
            }
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getGET(url);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                return false;
            }
            index = ret.IndexOf("permissions:");
            if (index == -1)
            {
                return false;
            }
            // The permissions value is a JSON array, so the cut runs to "]," instead of the first
            // comma. For permissions:[Order,Position],inviter_id..., the substring is
            // "permissions:[Order,Position", and after the label and brackets are removed this
            // gives "Order,Position".
            indexEnd = ret.IndexOf("],", index + 10);
            Permision = ret.Substring(index, indexEnd - index);
            Permision = Permision.Replace("permissions:", "");
            Permision = Permision.Replace("[", "");
            Permision = Permision.Replace("]", "");
            Permision = Permision.Trim();

            index = ret.IndexOf("inviter_id:");
            if (index == -1)
            {
                return false;
            }
            // The inviter id is read up to the next comma. For inviter_id:0, the id becomes "0"
            // after the label is removed and the text trimmed.
            indexEnd = ret.IndexOf(",", index + 10);
            Referrer = ret.Substring(index, indexEnd - index);
            Referrer = Referrer.Replace("inviter_id:", "");
            Referrer = Referrer.Trim();
            return true;
        }

        //포지션 항목 조회
        public static bool getPosition()
        {
            // Reads the BTCUSD position and writes it into the shared GlobalConst.g_Position
            // instead of returning it. The global is updated only after all five fields are found.
            // Any missing field returns false with the global unchanged.
            int index, indexEnd;
            string url = "";
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return false; }

            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // symbol sorts between api_key and timestamp. The URL below repeats the same three
            // values alongside sign.
            string signed = "api_key=" + _bybitApiKey + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();
            //signature생성            
            string signature = CreateSignature(_bybitApisecuKey, signed);
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/position/list?api_key=" + _bybitApiKey + "&sign=" + signature + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();
            }
            else
            {
                url = "https://api.bybit.com/v2/private/position/list?api_key=" + _bybitApiKey + "&sign=" + signature + "&symbol=BTCUSD&timestamp=" + serverTimeMs.ToString();
            }
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getGET(url);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                return false;
            }
            //side
            index = ret.IndexOf("side:");
            // Every field lookup takes the first match anywhere in the stripped reply, so each key
            // name is assumed to appear first where the position data is.
            if (index == -1)
            {
                return false;
            }
            // The cut runs to the first comma after the label, and the Replace calls strip the
            // label. The (",") Replace removes nothing because the comma itself lies outside the
            // substring; for side:Buy, the result is "Buy".
            indexEnd = ret.IndexOf(",", index + 4);
            string sSide = ret.Substring(index, indexEnd - index);
            sSide = sSide.Replace("side:", "");
            sSide = sSide.Replace(",", "");
            sSide = sSide.Trim();

            //AvgentryPrice
            index = ret.IndexOf("entry_price:");
            if (index == -1)
            {
                return false;
            }
            // For entry_price:9500.25, the text is "9500.25", which is parsed below. The same
            // cut-and-strip pattern is repeated for liq_price, leverage and size.
            indexEnd = ret.IndexOf(",", index + 10);
            string sAvgentryPrice = ret.Substring(index, indexEnd - index);
            sAvgentryPrice = sAvgentryPrice.Replace("entry_price:", "");
            sAvgentryPrice = sAvgentryPrice.Replace(",", "");
            sAvgentryPrice = sAvgentryPrice.Trim();

            //liqPrice
            index = ret.IndexOf("liq_price:");
            if (index == -1)
            {
                return false;
            }
            indexEnd = ret.IndexOf(",", index + 10);
            string sliqPrice = ret.Substring(index, indexEnd - index);
            sliqPrice = sliqPrice.Replace("liq_price:", "");
            sliqPrice = sliqPrice.Replace(",", "");
            sliqPrice = sliqPrice.Trim();
            //leverage
            index = ret.IndexOf("leverage:");
            if (index == -1)
            {
                return false;
            }
            // The search starts at index + 10, one character past the 9-character "leverage:"
            // label. An empty leverage value would therefore be skipped and the next field read
            // instead.
            indexEnd = ret.IndexOf(",", index + 10);
            string sLeverage = ret.Substring(index, indexEnd - index);
            sLeverage = sLeverage.Replace("leverage:", "");
            sLeverage = sLeverage.Replace(",", "");
            sLeverage = sLeverage.Trim();


            //size
            index = ret.IndexOf("size:");
            if (index == -1)
            {
                return false;
            }
            indexEnd = ret.IndexOf(",", index + 5);
            string sSize = ret.Substring(index, indexEnd - index);
            sSize = sSize.Replace("size:", "");
            sSize = sSize.Replace(",", "");
            sSize = sSize.Trim();
            //글로벌 변수에 정리
            GlobalConst.g_Position.currentQty = double.Parse(sSize);
            GlobalConst.g_Position.avgEntryPrice = double.Parse(sAvgentryPrice);
            // This rounds to one decimal by formatting with F1 and parsing back, for example
            // 9500.46 to "9500.5" to 9500.5. Both steps use the current culture, so the round trip
            // stays consistent.
            GlobalConst.g_Position.avgEntryPrice = double.Parse(GlobalConst.g_Position.avgEntryPrice.ToString("F1"));
            GlobalConst.g_Position.marginCallPrice = double.Parse(sliqPrice);
            GlobalConst.g_Position.marginCallPrice = double.Parse(GlobalConst.g_Position.marginCallPrice.ToString("F1"));
            GlobalConst.g_Position.leverage = int.Parse(sLeverage);
            GlobalConst.g_Position.Side = sSide;
            // InputTime is local time, not the exchange timestamp, and marks when this snapshot
            // was taken.
            GlobalConst.g_Position.InputTime = System.DateTime.Now;
            // EnterMargin is true exactly when there is a non-zero position size, so a flat
            // position resets it to false.
            if (GlobalConst.g_Position.currentQty == 0)
            {
                GlobalConst.g_Position.EnterMargin = false;
            }
            else 
            { 
                GlobalConst.g_Position.EnterMargin = true;
            }
            
            return true;
        }

        //자산 조회
        public static bool getWallet(ref string ableBalance,ref string totalBalance)
        {
            // Reads the BTC wallet balances as text through ableBalance and totalBalance. bRet is
            // never set to true, so every early exit returns false, and only a reply with both
            // fields reaches the true at the end.
            int index, indexEnd;
            string url = "";
            bool bRet = false;
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return bRet; }

            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(), "바이빗");

            // coin=BTC sorts between api_key and timestamp and is placed in the URL the same way.
            string signed = "api_key=" + _bybitApiKey  + "&coin=BTC"  + "&timestamp=" + serverTimeMs.ToString();
            //signature생성            
            string signature = CreateSignature(_bybitApisecuKey, signed);
            //잔고 조회 https://api-testnet.bybit.com/v2/private/wallet/balance?api_key=API_KEY&coin=BTC&recv_window=1000&timestamp=1551256739834&sign=YOUR_SIGNATURE
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/wallet/balance?api_key=" + _bybitApiKey + "&coin=BTC"+ "&sign=" + signature + "&timestamp=" + serverTimeMs.ToString();
            }
            else
            {
                url = "https://api.bybit.com/v2/private/wallet/balance?api_key=" + _bybitApiKey  +"&coin=BTC"+ "&sign=" + signature + "&timestamp=" + serverTimeMs.ToString();
            }
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getGET(url);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                return bRet;
            }
            // Only the first available_balance entry in the reply is read. For
            // available_balance:0.5,used_margin, the value becomes "0.5".
            index = ret.IndexOf("available_balance:");
            if (index == -1)
            {
                return bRet;
            }
            // The comma search starts only five characters into the label. Because the label
            // itself holds no comma, the first comma found is still the one after the value.
            indexEnd = ret.IndexOf(",", index + 5);
            ableBalance = ret.Substring(index, indexEnd - index);
            ableBalance = ableBalance.Replace("available_balance:", "");
            ableBalance = ableBalance.Replace(",", "");
            ableBalance = ableBalance.Trim();

            // wallet_balance is read the same way. If it is missing, ableBalance has already been
            // written and the method still returns false.
            index = ret.IndexOf("wallet_balance:");
            if (index == -1)
            {
                return bRet;
            }
            indexEnd = ret.IndexOf(",", index + 5);
            totalBalance = ret.Substring(index, indexEnd - index);
            totalBalance = totalBalance.Replace("wallet_balance:", "");
            totalBalance = totalBalance.Replace(",", "");
            totalBalance = totalBalance.Trim();

            return true;
        }

        //주문 조회
        public static bool getOrders(ref List<GlobalConst.MYORDERLIST> outList)
        {
            // Appends the open BTCUSD orders to outList; the list is not cleared first. Only rows
            // whose status is Created, New or PartiallyFilled are added. It returns true for a
            // successful reply even when nothing is added.
            int index, indexEnd;
            string url = "";
            string sTmp = "";
            bool bRet = false;
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return bRet; }

            // A struct is implied, because its fields are assigned on an unassigned local. Each
            // outList.Add therefore stores a copy, and reusing this one variable across rows does
            // not overwrite earlier entries.
            GlobalConst.MYORDERLIST myOrderTmp;

            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(),"바이빗");

            string signed = "api_key=" + _bybitApiKey  + "&symbol=BTCUSD" + "&timestamp=" + serverTimeMs.ToString();
            //signature생성            
            string signature = CreateSignature(_bybitApisecuKey, signed);
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/order/list?api_key=" + _bybitApiKey  + "&sign=" + signature + "&symbol=BTCUSD" + "&timestamp=" + serverTimeMs.ToString();
            }
            else
            {
                url = "https://api.bybit.com/v2/private/order/list?api_key=" + _bybitApiKey  + "&sign=" + signature + "&symbol=BTCUSD" + "&timestamp=" + serverTimeMs.ToString();
            }
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getGET(url);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                return bRet;
            }
            // An empty data array means there are no orders, so the method returns true without
            // touching outList.
            index = ret.IndexOf("data:[]");
            if (index > -1)
            {
                return true;
            }
            // Splitting on "user_id:" gives one piece per order record, plus a leading piece
            // holding the reply text before the first record. The order_status check below skips
            // any piece without that field.
            string[] rows = Regex.Split(ret, "user_id:");
            for (int i = 0; i < rows.Length; i++)
            {   
                index = rows[i].IndexOf("order_status:");
                if (index != -1)
                {
                    // For order_status:New, the status text is "New". The status must match one of
                    // the three values exactly, including case.
                    indexEnd = rows[i].IndexOf(",", index + 5);
                    sTmp = rows[i].Substring(index, indexEnd - index);
                    sTmp = sTmp.Replace("order_status:", "");
                    if (sTmp.Equals("Created") || sTmp.Equals("New") || sTmp.Equals("PartiallyFilled"))
                    {
                        //order_id:1536c911-fdeb-408c-98b7-049cda3043e2",
                        index = rows[i].IndexOf("order_id:");
                        if (index != -1)
                        {
                            // The id is cut up to the next "}", not a comma, so order_id is taken
                            // to be the last field of its record. A row shaped like order_id:abc}
                            // yields "abc".
                            indexEnd = rows[i].IndexOf("}", index + 5);
                            sTmp = rows[i].Substring(index, indexEnd - index);
                            sTmp = sTmp.Replace("order_id:", "");
                            myOrderTmp.OrderID = sTmp;

                            //side
                            index = rows[i].IndexOf("side:");
                            // The same first-match cut is used for side, qty and price within this
                            // row. Each assumes its label is present and followed by a comma,
                            // otherwise Substring throws.
                            indexEnd = rows[i].IndexOf(",", index + 3);
                            sTmp = rows[i].Substring(index, indexEnd - index);
                            sTmp = sTmp.Replace("side:", "");
                            myOrderTmp.OrderType = sTmp;

                            //qty
                            index = rows[i].IndexOf("qty:");
                            // qty is parsed as a double. For qty:100, OrderQty is 100.
                            indexEnd = rows[i].IndexOf(",", index + 3);
                            sTmp = rows[i].Substring(index, indexEnd - index);
                            sTmp = sTmp.Replace("qty:", "");
                            myOrderTmp.OrderQty = double.Parse(sTmp);

                            //Price
                            index = rows[i].IndexOf("price:");
                            // IndexOf finds the first "price:" in the row, so the row's layout
                            // decides which price-like field is read.
                            indexEnd = rows[i].IndexOf(",", index + 3);
                            sTmp = rows[i].Substring(index, indexEnd - index);
                            sTmp = sTmp.Replace("price:", "");
                            myOrderTmp.OrderPrice = double.Parse(sTmp);

                            //stopPx
                            myOrderTmp.stopPx = 0;                            

                            //text
                            myOrderTmp.text = "";

                            // Regular orders have no trigger price and no text here, so stopPx is
                            // 0 and text is empty. InputTime stamps when the row was read locally.
                            myOrderTmp.InputTime = System.DateTime.Now;

                            outList.Add(myOrderTmp);
                        }
                        
                    }
                }
            }
            // Reaching the end means the reply was successful, whether or not any row matched the
            // status filter.
            return true;
        }

        //stop 주문 조회
        public static bool getStopOrders(ref List<GlobalConst.MYORDERLIST> outList)
        {
            // Appends every untriggered stop order to outList. There is no status filter because
            // the request already asks only for Untriggered. Each entry also gets its stop_px
            // trigger price.
            int index, indexEnd;
            string url = "";
            string sTmp = "";
            bool bRet = false;
            //apiKey 셋팅 안되어 있을 경우 
            if (_bybitApiKey == "" || _bybitApisecuKey == "") { return bRet; }

            GlobalConst.MYORDERLIST myOrderTmp;
            long serverTimeMs = CommonFunc.MilliSecTime(System.DateTime.Now.ToUniversalTime(),"바이빗");
            // The request is filtered by stop_order_status=Untriggered, which sorts between
            // api_key and timestamp. The same text goes into the query string.
            string signed = "api_key=" + _bybitApiKey  + "&stop_order_status=Untriggered" + "&timestamp=" + serverTimeMs.ToString();
            //signature생성            
            string signature = CreateSignature(_bybitApisecuKey, signed);
            if (_IsTestNet == 1)
            {
                url = "https://api-testnet.bybit.com/v2/private/stop-order/list?api_key=" + _bybitApiKey  + "&sign=" + signature + "&stop_order_status=Untriggered" + "&timestamp=" + serverTimeMs.ToString();
            }
            else
            {
                url = "https://api.bybit.com/v2/private/stop-order/list?api_key=" + _bybitApiKey  + "&sign=" + signature + "&stop_order_status=Untriggered" + "&timestamp=" + serverTimeMs.ToString();
            }
            WinHttp winHttp = new WinHttp();
            string ret = winHttp.WinHttp_getGET(url);
            //여기부터 웹에서 가져오는 부분
            ret = ret.Replace("\"", "");
            index = ret.IndexOf("ret_code:0");
            if (index == -1)
            {
                return bRet;
            }
            index = ret.IndexOf("data:[]");
            if (index > -1)
            {
                return true;
            }
            // The split works as in getOrders. Here a row counts as an order when it contains
            // order_id.
            string[] rows = Regex.Split(ret, "user_id:");
            for (int i = 0; i < rows.Length; i++)
            {
                // The id is again cut up to the next "}". Rows lacking order_id, such as the
                // leading reply text, are skipped.
                index = rows[i].IndexOf("order_id:");
                if (index != -1)
                {
                    indexEnd = rows[i].IndexOf("}", index + 5);
                    sTmp = rows[i].Substring(index, indexEnd - index);
                    sTmp = sTmp.Replace("order_id:", "");
                    myOrderTmp.OrderID = sTmp;

                    //side
                    index = rows[i].IndexOf("side:");
                    indexEnd = rows[i].IndexOf(",", index + 3);
                    sTmp = rows[i].Substring(index, indexEnd - index);
                    sTmp = sTmp.Replace("side:", "");
                    myOrderTmp.OrderType = sTmp;

                    //qty
                    index = rows[i].IndexOf("qty:");
                    indexEnd = rows[i].IndexOf(",", index + 3);
                    sTmp = rows[i].Substring(index, indexEnd - index);
                    sTmp = sTmp.Replace("qty:", "");
                    myOrderTmp.OrderQty = double.Parse(sTmp);

                    //Price
                    index = rows[i].IndexOf("price:");
                    indexEnd = rows[i].IndexOf(",", index + 3);
                    sTmp = rows[i].Substring(index, indexEnd - index);
                    sTmp = sTmp.Replace("price:", "");
                    myOrderTmp.OrderPrice = double.Parse(sTmp);

                    //stopPx
                    index = rows[i].IndexOf("stop_px:");
                    // stop_px is the trigger price. For stop_px:9000, stopPx becomes 9000; price
                    // and stop_px are both parsed with the current culture.
                    indexEnd = rows[i].IndexOf(",", index + 3);
                    sTmp = rows[i].Substring(index, indexEnd - index);
                    sTmp = sTmp.Replace("stop_px:", "");
                    myOrderTmp.stopPx = double.Parse(sTmp);

                    //text
                    myOrderTmp.text = "";

                    myOrderTmp.InputTime = System.DateTime.Now;

                    // Each row that has an order_id is added, so the list gains one entry per
                    // untriggered stop order in the reply.
                    outList.Add(myOrderTmp);
                }
            }
            return true;
        }

        /// <summary>
        /// Every signed method uses this. It computes HMAC-SHA256 of the UTF-8 message, keyed by
        /// the UTF-8 secret, and returns it as 64 lowercase hex characters, because the hash is 32
        /// bytes.
        /// </summary>
        public static string CreateSignature(string secret, string message)
        {
            return ByteArrayToString(Hmacsha256(Encoding.UTF8.GetBytes(secret), Encoding.UTF8.GetBytes(message)));
        }
        /// <summary>
        /// The using block disposes the HMACSHA256 instance after each hash; no hasher is shared
        /// between calls.
        /// </summary>
        private static byte[] Hmacsha256(byte[] keyByte, byte[] messageBytes)
        {
            using (var hash = new HMACSHA256(keyByte))
            {
                return hash.ComputeHash(messageBytes);
            }
        }

        /// <summary>
        /// Turns bytes into lowercase hex with two digits per byte, so byte 10 becomes "0a" and
        /// byte 255 becomes "ff". The capacity is preset to twice the byte count, the exact output
        /// length.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            // The x2 format pads single-digit values with a leading zero, which keeps each byte
            // exactly two characters wide.
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
    }
}
