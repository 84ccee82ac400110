/*
 * Request builds a fresh signed token for every call and sends it through WinHttp. The public
 * methods turn the reply into GlobalConst.g_Position, an order list, or a success flag based on
 * the reply text. setApiKey must run first, because the keys are static and start empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;

namespace CytaLor.marketApi
{
    /// <summary>
    /// Upbit spot client for KRW-BTC. Each request carries a JWT bearer token signed with the
    /// secret key (HS256) holding the access key, a nonce and the SHA512 hash of the query.
    /// </summary>
    static class upbitApi
    {
        private static string _accessKey = "";
        private static string _secretKey = "";

        public static void setApiKey(string accessKey, string secretKey)
        {
            _accessKey = accessKey;
            _secretKey = secretKey;
        }

        private static string Request(string method, string path, string query)
        {
            JwtPayload payload = new JwtPayload();
            payload.Add("access_key", _accessKey);
            // A new GUID per request keeps every token's nonce unique.
            payload.Add("nonce", Guid.NewGuid().ToString());
            if (query != "")
            {
                using (SHA512 sha = SHA512.Create())
                {
                    // The hash covers the exact query string. For POST it is taken over the same
                    // string that gets rebuilt as the JSON body below.
                    payload.Add("query_hash", bybitApi.ByteArrayToString(sha.ComputeHash(Encoding.UTF8.GetBytes(query))));
                }
                payload.Add("query_hash_alg", "SHA512");
            }
            string token;
            try
            {
                SigningCredentials credentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_secretKey)), SecurityAlgorithms.HmacSha256);
                token = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(new JwtHeader(credentials), payload));
            }
            catch (Exception ex)
            {
                // Quotes in the message are swapped out so the hand-built JSON stays parseable,
                // and callers that look for "error" see a failure.
                return "{\"error\":{\"message\":\"" + ex.Message.Replace("\"", "'") + "\"}}";
            }

            // POST 는 같은 파라미터를 JSON 본문으로 보낸다.
            string body = "";
            if (method == "POST")
            {
                JObject jobj = new JObject();
                // Example: "market=KRW-BTC&side=bid" becomes {"market":"KRW-BTC","side":"bid"}.
                // Every pair needs an '=', and all values stay strings.
                foreach (string pair in query.Split('&'))
                {
                    string[] kv = pair.Split('=');
                    jobj.Add(kv[0], Uri.UnescapeDataString(kv[1]));
                }
                body = jobj.ToString();
            }
            // The query goes into the URL only for GET and DELETE.
            string url = "https://api.upbit.com" + path + (method != "POST" && query != "" ? "?" + query : "");
            WinHttp winHttp = new WinHttp();
            return winHttp.WinHttp_Request(method, url, body, "Content-Type: application/json", "Authorization: Bearer " + token);
        }

        /// <summary>
        /// Reads the accounts: krw gets the KRW balance, and the BTC holding goes into
        /// GlobalConst.g_Position (Side "Buy" while any is held).
        /// </summary>
        public static bool getPosition(ref string krw)
        {
            JArray accounts;
            try
            {
                accounts = JArray.Parse(Request("GET", "/v1/accounts", ""));
            }
            catch (Exception)
            {
                return false;
            }
            double btc = 0, avgPrice = 0;
            // With no KRW account krw stays "0". On a parse failure above, krw is left untouched.
            krw = "0";
            foreach (JToken account in accounts)
            {
                if ((string)account["currency"] == "KRW")
                {
                    krw = (string)account["balance"];
                }
                else if ((string)account["currency"] == "BTC")
                {
                    // Invariant culture makes "0.5" parse the same on any system locale.
                    btc = double.Parse((string)account["balance"], CultureInfo.InvariantCulture);
                    avgPrice = double.Parse((string)account["avg_buy_price"], CultureInfo.InvariantCulture);
                }
            }
            // The whole position is overwritten each call; no BTC account leaves quantity 0 and
            // Side "".
            GlobalConst.g_Position.currentQty = btc;
            GlobalConst.g_Position.avgEntryPrice = avgPrice;
            // A spot holding has no margin call price.
            GlobalConst.g_Position.marginCallPrice = 0;
            GlobalConst.g_Position.Side = btc > 0 ? GlobalConst._S_Buy : "";
            GlobalConst.g_Position.EnterMargin = btc > 0;
            GlobalConst.g_Position.InputTime = DateTime.Now;
            return true;
        }

        // 대기 주문 목록
        public static bool Http_orderListAll(ref List<GlobalConst.MYORDERLIST> outList)
        {
            JArray orders;
            try
            {
                // Only waiting KRW-BTC orders are asked for. Rows are appended, so the caller
                // clears outList.
                orders = JArray.Parse(Request("GET", "/v1/orders", "market=KRW-BTC&state=wait"));
            }
            catch (Exception)
            {
                return false;
            }
            foreach (JToken order in orders)
            {
                GlobalConst.MYORDERLIST row = new GlobalConst.MYORDERLIST();
                row.OrderID = (string)order["uuid"];
                row.OrderType = (string)order["side"];
                row.OrderQty = CommonFunc.ToDouble(order["volume"]);
                row.OrderPrice = CommonFunc.ToDouble(order["price"]);
                // Spot orders carry no stop price or text.
                row.stopPx = 0;
                row.text = "";
                row.InputTime = DateTime.Now;
                outList.Add(row);
            }
            return true;
        }

        public static bool setOrdersCancel(string uuid, ref string log)
        {
            log = Request("DELETE", "/v1/order", "uuid=" + uuid);
            // Success needs a uuid in the reply and no error key.
            return log.IndexOf("\"uuid\"") > -1 && log.IndexOf("\"error\"") == -1;
        }

        /// <summary>
        /// Order on KRW-BTC: side "구매" buys and "판매" sells; ord_type "price" buys for price KRW,
        /// "market" sells volume, "limit" rests at price. log gets the reply.
        /// </summary>
        public static bool Http_orderUpbit(string side, string ordType, double volume, double price, ref string log)
        {
            // Any side other than "구매" becomes ask.
            string query = "market=KRW-BTC&side=" + (side == "구매" ? "bid" : "ask") + "&ord_type=" + ordType;
            // "price" sends price only, "market" sends volume only, and "limit" sends both.
            // Example: limit, 0.0012345, 50000000.7 gives volume=0.0012345&price=50000000.
            if (ordType != "price")
            {
                // Up to eight decimals without trailing zeros, so 0.5 becomes "0.5".
                query += "&volume=" + volume.ToString("0.########", CultureInfo.InvariantCulture);
            }
            if (ordType != "market")
            {
                // The cast drops any fraction of a won.
                query += "&price=" + ((long)price).ToString();
            }
            log = Request("POST", "/v1/orders", query);
            return log.IndexOf("\"uuid\"") > -1 && log.IndexOf("\"error\"") == -1;
        }

        // 주문 한 건과 체결 내역. 따옴표를 뺀 텍스트.
        public static string Http_orderList(string uuid)
        {
            // Quotes are stripped so callers can search for key:value text.
            return Request("GET", "/v1/order", "uuid=" + uuid).Replace("\"", "");
        }
    }
}
