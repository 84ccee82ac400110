/*
 * Wraps bitMexApi.Query, which needs its static keys set through setApiKey on any instance first.
 * Order calls pass the reply text through. The list, position, wallet and referrer reads parse
 * JSON and return 0, or "", when the reply cannot be parsed. A reply that is not a JSON array,
 * such as an error object, makes JArray.Parse throw, which lands in the same catch.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CytaLor.marketApi
{
    /// <summary>
    /// BitMEX account and order calls for XBTUSD through bitMexApi. Order calls return the reply
    /// text, in which a failure carries "error".
    /// </summary>
    class bmApiControll
    {
        /// <summary>
        /// Each instance holds its own bitMexApi, but all of them share the static keys and
        /// network.
        /// </summary>
        private bitMexApi _api = new bitMexApi();

        // 미체결 주문 목록 (스탑 주문은 stopPx)
        public int GetMyOrderList(ref List<GlobalConst.MYORDERLIST> outList)
        {
            JArray orders;
            try
            {
                // The filter JSON is escaped here because Query expects an already encoded query
                // string.
                orders = JArray.Parse(_api.Query("GET", "/order", "symbol=XBTUSD&filter=" + Uri.EscapeDataString("{\"open\":true}")));
            }
            catch (Exception)
            {
                return 0;
            }
            // Rows are appended, not replaced, so the caller clears outList. On failure the list
            // is left as it was.
            foreach (JToken order in orders)
            {
                GlobalConst.MYORDERLIST row = new GlobalConst.MYORDERLIST();
                row.OrderID = (string)order["orderID"];
                row.OrderType = (string)order["side"];
                row.OrderQty = CommonFunc.ToDouble(order["orderQty"]);
                row.OrderPrice = CommonFunc.ToDouble(order["price"]);
                row.stopPx = CommonFunc.ToDouble(order["stopPx"]);
                row.text = (string)order["text"] ?? "";
                // InputTime is the local time of this read, not the order's creation time.
                row.InputTime = DateTime.Now;
                outList.Add(row);
            }
            return 1;
        }

        public string OrderCancel(string orderID)
        {
            // The ID is escaped because it goes into the query string.
            return _api.Query("DELETE", "/order", "orderID=" + Uri.EscapeDataString(orderID));
        }

        public string OrderAllCancel2()
        {
            return _api.Query("DELETE", "/order/all", "symbol=XBTUSD&text=" + Trade.BatingClear._OrderClearText);
        }

        /// <summary>
        /// Reads the XBTUSD position into GlobalConst.g_Position: 1 on success, 0 on failure.
        /// currentQty keeps BitMEX's sign (negative short); cross margin is reported as 100.
        /// </summary>
        public int GetMyPosition()
        {
            JArray positions;
            try
            {
                positions = JArray.Parse(_api.Query("GET", "/position", "filter=" + Uri.EscapeDataString("{\"symbol\":\"XBTUSD\"}")));
            }
            catch (Exception)
            {
                return 0;
            }
            // With no position row, every field below is read from an empty object and gets a null
            // token.
            JToken pos = positions.Count > 0 ? positions[0] : new JObject();
            GlobalConst.g_Position.currentQty = CommonFunc.ToDouble(pos["currentQty"]);
            GlobalConst.g_Position.avgEntryPrice = CommonFunc.ToDouble(pos["avgEntryPrice"]);
            GlobalConst.g_Position.marginCallPrice = CommonFunc.ToDouble(pos["marginCallPrice"]);
            // The int cast truncates, so 2.5 becomes 2.
            GlobalConst.g_Position.leverage = (int)CommonFunc.ToDouble(pos["leverage"]);
            // Side follows the sign: -100 gives Sell and 0 gives "".
            GlobalConst.g_Position.Side = GlobalConst.g_Position.currentQty > 0 ? GlobalConst._S_Buy : GlobalConst.g_Position.currentQty < 0 ? GlobalConst._S_Sell : "";
            GlobalConst.g_Position.EnterMargin = GlobalConst.g_Position.currentQty != 0;
            GlobalConst.g_Position.InputTime = DateTime.Now;
            return 1;
        }

        // 지갑 잔고 (BTC). 실패 시 0.
        public double GetMyWalletBM()
        {
            try
            {
                // XBt is counted in satoshi, so dividing by 100000000 gives BTC. Example: 12345678
                // becomes 0.12345678.
                return CommonFunc.ToDouble(JObject.Parse(_api.Query("GET", "/user/margin", "currency=XBt"))["walletBalance"]) / 100000000;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public string MarketOrders(string side, string qty, string text)
        {
            JObject order = NewOrder(side, qty, "Market", text);
            return _api.Query("POST", "/order", order.ToString());
        }

        // inType 1 : 포지션 감소 주문만 (익절).
        public string LimitOrders(string price, string qty, string side, int inType, string text)
        {
            JObject order = NewOrder(side, qty, "Limit", text);
            // Both price and qty are parsed without a try, so a malformed string throws to the
            // caller. int.Parse rejects "1.5".
            order.Add("price", double.Parse(price));
            if (inType == 1)
            {
                // With ReduceOnly the order can only shrink the open position.
                order.Add("execInst", "ReduceOnly");
            }
            return _api.Query("POST", "/order", order.ToString());
        }

        // 역공매도 : 매도 스탑, 역공매수 : 매수 스탑.
        public string SetStopLoss(string selectType, string price, string qty, string text)
        {
            // Any value other than "역공매도" gives a buy stop.
            JObject order = NewOrder(selectType == "역공매도" ? GlobalConst._S_Sell : GlobalConst._S_Buy, qty, "Stop", text);
            order.Add("stopPx", double.Parse(price));
            // The stop triggers on the last trade price and may only reduce the position.
            order.Add("execInst", "LastPrice,ReduceOnly");
            return _api.Query("POST", "/order", order.ToString());
        }

        /// <summary>
        /// Sets the leverage (0 is cross). newLeve gets the leverage BitMEX reports back, 100 for
        /// cross; on failure log gets the reply.
        /// </summary>
        public bool setLeverage(string leverage, ref string newLeve, ref string log)
        {
            JObject req = new JObject();
            req.Add("symbol", "XBTUSD");
            req.Add("leverage", double.Parse(leverage));
            string ret = _api.Query("POST", "/position/leverage", req.ToString());
            try
            {
                JObject pos = JObject.Parse(ret);
                // A parsed reply with no error key counts as success. An unparsable reply falls
                // through to log = ret.
                if (pos["error"] == null)
                {
                    newLeve = ((int)CommonFunc.ToDouble(pos["leverage"])).ToString();
                    return true;
                }
            }
            catch (Exception)
            {
            }
            log = ret;
            return false;
        }

        public string getLeverage(ref string log)
        {
            // Refreshes GlobalConst.g_Position as a side effect before its leverage is read.
            if (GetMyPosition() == 0)
            {
                log = "position";
                return "";
            }
            return GlobalConst.g_Position.leverage.ToString();
        }

        // 계정의 추천인 (없으면 "").
        public string GetReferrerAccount()
        {
            try
            {
                // A missing referrerAccount casts to null, and ?? turns it into "".
                return (string)JObject.Parse(_api.Query("GET", "/user", ""))["referrerAccount"] ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Shared by the market, limit and stop calls. Callers add their own price, stopPx or
        /// execInst fields.
        /// </summary>
        private static JObject NewOrder(string side, string qty, string ordType, string text)
        {
            JObject order = new JObject();
            order.Add("symbol", "XBTUSD");
            order.Add("side", side);
            order.Add("orderQty", int.Parse(qty));
            order.Add("ordType", ordType);
            order.Add("text", text);
            return order;
        }
    }
}
