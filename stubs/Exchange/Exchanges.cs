// The three exchanges of the stand-in server (see StandInServer.cs): the public candles and
// tickers, and the private endpoints the program's clients call, with the replies in the shape
// its parsers read. Keys are fixed per exchange and checked on every private call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using static Exchange.StandInServer;

namespace Exchange
{
    static class Candles
    {
        /// <summary>
        /// UDF history ({"s":"ok","t":[..],"c":[..],"o":[..],"h":[..],"l":[..],"v":[..]}) of the bars
        /// starting between from and to (seconds); t is in timeUnit per second, prices are USD x
        /// rate rounded to tick. {"s":"no_data"} when there are none.
        /// </summary>
        public static string Udf(long from, long to, int minutes, long timeUnit, double rate, double tick)
        {
            List<long> starts = Prices.BarStarts(from, to, minutes, Prices.Now);
            if (starts.Count == 0)
            {
                return "{\"s\":\"no_data\"}";
            }
            // Every bar here reports a volume of 100, whereas the real exchanges report the traded
            // volume of each bar.
            List<double[]> bars = starts.Select(s => Prices.Candle(s, minutes, Prices.Now).Select(p => Math.Round(p * rate / tick) * tick).ToArray()).ToList();
            Func<int, string> column = i => "[" + string.Join(",", bars.Select(b => Num(b[i]))) + "]";
            return "{\"s\":\"ok\",\"t\":[" + string.Join(",", starts.Select(s => s * timeUnit)) + "],\"c\":" + column(3) + ",\"o\":" + column(0) +
                   ",\"h\":" + column(1) + ",\"l\":" + column(2) + ",\"v\":[" + string.Join(",", starts.Select(s => "100")) + "]}";
        }

        public static int Minutes(string resolution)
        {
            return resolution == "D" ? 1440 : int.Parse(resolution);
        }

        public static string HmacHex(string secret, string message)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return string.Concat(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)).Select(b => b.ToString("x2")));
            }
        }
    }

    /// <summary>BitMEX: XBTUSD, REST under /api/v1 signed with api-expires/api-key/api-signature.</summary>
    public class BitmexStandIn
    {
        public string ApiKey = "bitmex-test-key";
        public string ApiSecret = "bitmex-test-secret";
        public readonly Account Account = new Account();

        private static Reply Error(string message, int status)
        {
            return new Reply("{\"error\":{\"message\":\"" + message + "\",\"name\":\"HTTPError\"}}", status);
        }

        public Reply Handle(Request req)
        {
            double price = Math.Round(Prices.UsdAt(Prices.Now) * 2) / 2;
            if (req.Path == "/api/udf/history")
            {
                return new Reply(Candles.Udf(long.Parse(req.Param("from")), long.Parse(req.Param("to")), Candles.Minutes(req.Param("resolution")), 1, 1, 0.5));
            }
            if (req.Path == "/api/v1/instrument")
            {
                return new Reply("[{\"symbol\":\"XBTUSD\",\"lastPrice\":" + Num(price) + "}]");
            }
            req.Headers.TryGetValue("api-expires", out string expires);
            req.Headers.TryGetValue("api-signature", out string signature);
            if (!req.Headers.TryGetValue("api-key", out string key) || key != ApiKey)
            {
                return Error("Invalid API Key.", 401);
            }
            if (expires == null || long.Parse(expires) < Prices.Now || signature != Candles.HmacHex(ApiSecret, req.Method + req.PathAndQuery + expires + req.Body))
            {
                return Error("Signature not valid.", 401);
            }
            JObject body = req.Body != "" ? JObject.Parse(req.Body) : new JObject();
            switch (req.Method + " " + req.Path)
            {
                case "GET /api/v1/user":
                    return new Reply("{\"id\":1,\"username\":\"stand-in\",\"referrerAccount\":null}");
                case "GET /api/v1/user/margin":
                    return new Reply("{\"account\":1,\"currency\":\"XBt\",\"walletBalance\":" + Math.Round(Account.Wallet * 1e8) +
                                     ",\"availableMargin\":" + Math.Round((Account.Wallet - (Account.Leverage > 0 ? Account.Margin : 0)) * 1e8) + "}");
                case "GET /api/v1/position":
                    return new Reply("[" + Position() + "]");
                case "POST /api/v1/position/leverage":
                    Account.Leverage = (int)(double)body["leverage"];
                    return new Reply(Position().ToString());
                case "GET /api/v1/order":
                    return new Reply(new JArray(Account.Orders).ToString());
                case "POST /api/v1/order":
                    // On the real BitMEX, limit and stop orders fill or trigger when the price
                    // reaches them. Here they only wait in Account.Orders until they are
                    // cancelled, and market orders fill whole and at once at the rounded current
                    // price rather than against an order book.
                    return NewOrder(body, price);
                case "DELETE /api/v1/order":
                    JObject order = Account.Orders.FirstOrDefault(o => (string)o["orderID"] == req.Param("orderID"));
                    if (order == null)
                    {
                        return Error("Not Found", 404);
                    }
                    return new Reply(new JArray(Cancel(new[] { order })).ToString());
                case "DELETE /api/v1/order/all":
                    return new Reply(new JArray(Cancel(Account.Orders.ToArray())).ToString());
            }
            return Error("Not Found", 404);
        }

        private JObject Position()
        {
            return new JObject
            {
                ["account"] = 1, ["symbol"] = "XBTUSD", ["currentQty"] = Account.Size,
                ["avgEntryPrice"] = Account.Size != 0 ? (JToken)Account.Entry : JValue.CreateNull(),
                ["marginCallPrice"] = Account.Size != 0 ? (JToken)Account.LiqPrice : JValue.CreateNull(),
                ["leverage"] = Account.Leverage == 0 ? 100 : Account.Leverage, ["crossMargin"] = Account.Leverage == 0, ["isOpen"] = Account.Size != 0
            };
        }

        private IEnumerable<JObject> Cancel(JObject[] orders)
        {
            foreach (JObject order in orders)
            {
                Account.Orders.Remove(order);
                order["ordStatus"] = "Canceled";
            }
            return orders;
        }

        // 시장가는 현재가 체결, 지정가/스탑은 취소할 때까지 대기.
        private Reply NewOrder(JObject body, double price)
        {
            double qty = body["orderQty"] != null ? (double)body["orderQty"] : 0;
            string side = (string)body["side"];
            string ordType = (string)body["ordType"] ?? "Limit";
            if (qty <= 0 || (side != "Buy" && side != "Sell"))
            {
                return Error("Invalid orderQty or side", 400);
            }
            JObject order = new JObject
            {
                ["orderID"] = Guid.NewGuid().ToString(), ["symbol"] = "XBTUSD", ["side"] = side, ["orderQty"] = qty,
                ["price"] = body["price"] ?? JValue.CreateNull(), ["stopPx"] = body["stopPx"] ?? JValue.CreateNull(), ["avgPx"] = JValue.CreateNull(),
                ["ordType"] = ordType, ["ordStatus"] = "New", ["execInst"] = (string)body["execInst"] ?? "", ["text"] = (string)body["text"] ?? ""
            };
            if (ordType == "Market")
            {
                Account.Fill(side == "Buy" ? qty : -qty, price);
                order["price"] = price;
                order["avgPx"] = price;
                order["ordStatus"] = "Filled";
            }
            else
            {
                Account.Orders.Add(order);
            }
            return new Reply(order.ToString());
        }
    }

    /// <summary>Bybit: BTCUSD inverse, v2 REST with api_key/timestamp/sign parameters.</summary>
    public class BybitStandIn
    {
        public string ApiKey = "bybit-test-key";
        public string ApiSecret = "bybit-test-secret";
        public readonly Account Account = new Account { Leverage = 10 };

        private static Reply Ok(string result)
        {
            return new Reply("{\"ret_code\":0,\"ret_msg\":\"OK\",\"ext_code\":\"\",\"result\":" + result + ",\"time_now\":\"" + Num(Prices.Now) + "\"}");
        }

        private static Reply Fail(int code, string message)
        {
            return new Reply("{\"ret_code\":" + code + ",\"ret_msg\":\"" + message + "\",\"ext_code\":\"\",\"result\":null,\"time_now\":\"" + Num(Prices.Now) + "\"}");
        }

        public Reply Handle(Request req)
        {
            double price = Math.Round(Prices.UsdAt(Prices.Now) * 2) / 2;
            Dictionary<string, string> p = new Dictionary<string, string>();
            if (req.Method == "POST" && req.Body != "")
            {
                foreach (JProperty prop in JObject.Parse(req.Body).Properties())
                {
                    p[prop.Name] = prop.Value.ToString();
                }
            }
            else
            {
                foreach (string pair in req.Query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    p[pair.Split('=')[0]] = req.Param(pair.Split('=')[0]);
                }
            }

            switch (req.Path)
            {
                case "/v2/public/kline/list":
                    int minutes = Candles.Minutes(p["interval"]);
                    long from = long.Parse(p["from"]);
                    int limit = p.ContainsKey("limit") ? int.Parse(p["limit"]) : 200;
                    List<long> starts = Prices.BarStarts(from, from + limit * minutes * 60L - 1, minutes, Prices.Now);
                    return Ok("[" + string.Join(",", starts.Select(s =>
                    {
                        double[] c = Prices.Candle(s, minutes, Prices.Now).Select(v => Math.Round(v * 2) / 2).ToArray();
                        return "{\"id\":" + s / 60 + ",\"symbol\":\"BTCUSD\",\"period\":\"" + p["interval"] + "\",\"start_at\":" + s + ",\"open\":" + Num(c[0]) +
                               ",\"high\":" + Num(c[1]) + ",\"low\":" + Num(c[2]) + ",\"close\":" + Num(c[3]) + ",\"volume\":100}";
                    })) + "]");
                case "/v2/public/tickers":
                    return Ok("[{\"symbol\":\"BTCUSD\",\"last_price\":\"" + Num(price) + "\"}]");
                case "/v2/public/time":
                    return Ok("{}");
            }

            if (!p.ContainsKey("api_key") || p["api_key"] != ApiKey)
            {
                return Fail(10003, "invalid api_key");
            }
            string signed = string.Join("&", p.Keys.Where(k => k != "sign").OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + p[k]));
            if (!p.ContainsKey("sign") || p["sign"] != Candles.HmacHex(ApiSecret, signed))
            {
                return Fail(10004, "error sign");
            }

            switch (req.Path)
            {
                case "/v2/private/order/create":
                    // Only market orders change the position here; limit orders wait until
                    // cancelled and never fill, unlike on the real Bybit.
                    return NewOrder(p, price);
                case "/v2/private/order/cancelAll":
                    return Ok(new JArray(Remove(o => o["stop_px"] == null)).ToString());
                case "/v2/private/stop-order/cancelAll":
                    return Ok(new JArray(Remove(o => o["stop_px"] != null)).ToString());
                case "/v2/private/order/cancel":
                case "/v2/private/stop-order/cancel":
                    string id = p.ContainsKey("order_id") ? p["order_id"] : p.ContainsKey("stop_order_id") ? p["stop_order_id"] : "";
                    List<JObject> removed = Remove(o => (string)o["order_id"] == id);
                    return removed.Count == 0 ? Fail(20001, "order not exists or too late to cancel") : Ok(removed[0].ToString());
                case "/open-api/position/trading-stop":
                    if (Account.Size == 0)
                    {
                        return Fail(30024, "position is not exists");
                    }
                    // The stop loss is kept as an untriggered stop order that never fires here,
                    // where the real Bybit closes the position when the price reaches it.
                    if (p.ContainsKey("stop_loss"))
                    {
                        // 손절가는 반대 방향 스탑 주문으로 둔다.
                        Remove(o => o["stop_px"] != null);
                        Account.Orders.Add(Order(Account.Size > 0 ? "Sell" : "Buy", "Market", 0, Math.Abs(Account.Size), double.Parse(p["stop_loss"]), "Untriggered"));
                    }
                    JObject position = Position();
                    position["stop_loss"] = p.ContainsKey("stop_loss") ? double.Parse(p["stop_loss"]) : 0;
                    return Ok(position.ToString());
                case "/user/leverage/save":
                    Account.Leverage = (int)double.Parse(p["leverage"]);
                    return Ok(Account.Leverage.ToString());
                case "/open-api/api-key":
                    return Ok("[{\"api_key\":\"" + ApiKey + "\",\"type\":\"personal\",\"user_id\":1,\"inviter_id\":0,\"permissions\":[\"Order\",\"Position\"],\"read_only\":false}]");
                case "/v2/private/position/list":
                    return Ok(Position().ToString());
                case "/v2/private/wallet/balance":
                    return Ok("{\"BTC\":{\"equity\":" + Num(Account.Wallet) + ",\"available_balance\":" + Num(Math.Round(Account.Wallet - (Account.Leverage > 0 ? Account.Margin : 0), 8)) +
                              ",\"used_margin\":" + Num(Math.Round(Account.Margin, 8)) + ",\"wallet_balance\":" + Num(Account.Wallet) + ",\"realised_pnl\":0}}");
                case "/v2/private/order/list":
                    return Ok("{\"data\":" + new JArray(Account.Orders.Where(o => o["stop_px"] == null)) + ",\"current_page\":1}");
                case "/v2/private/stop-order/list":
                    return Ok("{\"data\":" + new JArray(Account.Orders.Where(o => o["stop_px"] != null)) + ",\"current_page\":1}");
            }
            return Fail(10000, "not found");
        }

        // order_id 는 마지막 필드 (bybitApi 가 "}" 까지 읽는다).
        private static JObject Order(string side, string orderType, double price, double qty, double stopPx, string status)
        {
            JObject order = new JObject { ["user_id"] = 1, [stopPx != 0 ? "stop_order_status" : "order_status"] = status, ["symbol"] = "BTCUSD", ["side"] = side, ["order_type"] = orderType, ["price"] = price, ["qty"] = qty };
            if (stopPx != 0)
            {
                order["stop_px"] = stopPx;
            }
            order["order_id"] = Guid.NewGuid().ToString();
            return order;
        }

        private List<JObject> Remove(Func<JObject, bool> match)
        {
            List<JObject> removed = Account.Orders.Where(match).ToList();
            removed.ForEach(o => Account.Orders.Remove(o));
            return removed;
        }

        private JObject Position()
        {
            return new JObject
            {
                ["user_id"] = 1, ["symbol"] = "BTCUSD", ["side"] = Account.Size > 0 ? "Buy" : Account.Size < 0 ? "Sell" : "None",
                ["size"] = Math.Abs(Account.Size), ["position_value"] = Account.Size != 0 ? Math.Round(Math.Abs(Account.Size) / Account.Entry, 8) : 0,
                ["entry_price"] = Account.Entry, ["liq_price"] = Account.LiqPrice, ["leverage"] = Account.Leverage, ["stop_loss"] = 0
            };
        }

        private Reply NewOrder(Dictionary<string, string> p, double price)
        {
            double qty = p.ContainsKey("qty") ? double.Parse(p["qty"]) : 0;
            string side = p.ContainsKey("side") ? p["side"] : "";
            if (qty <= 0 || (side != "Buy" && side != "Sell"))
            {
                return Fail(10001, "invalid qty or side");
            }
            if (p["order_type"] == "Market")
            {
                Account.Fill(side == "Buy" ? qty : -qty, price);
                if (Account.Size == 0)
                {
                    Remove(o => o["stop_px"] != null);
                }
                return Ok(Order(side, "Market", price, qty, 0, "Filled").ToString());
            }
            JObject order = Order(side, "Limit", double.Parse(p["price"]), qty, 0, "New");
            Account.Orders.Add(order);
            return Ok(order.ToString());
        }
    }

    /// <summary>Upbit: KRW-BTC spot, JWT bearer tokens with the SHA512 hash of the query.</summary>
    public class UpbitStandIn
    {
        public string AccessKey = "upbit-test-access-key";
        public string SecretKey = "upbit-test-secret-key-0123456789";
        public double Krw = 10000000;
        public double Btc;
        public double Locked;
        public double AvgPrice;
        public readonly Dictionary<string, JObject> Orders = new Dictionary<string, JObject>();
        private const double Fee = 0.0005;

        private static Reply Error(string name, string message, int status)
        {
            return new Reply("{\"error\":{\"name\":\"" + name + "\",\"message\":\"" + message + "\"}}", status);
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromBase64Url(string text)
        {
            text = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '='));
        }

        public Reply Handle(Request req)
        {
            double price = Math.Round(Prices.UsdAt(Prices.Now) * 1300 / 1000) * 1000;
            if (req.Path == "/v1/crix/tradingview/history")
            {
                return new Reply(Candles.Udf(long.Parse(req.Param("from")), long.Parse(req.Param("to")), Candles.Minutes(req.Param("resolution")), 1000, 1300, 1000));
            }
            if (req.Path == "/v1/ticker")
            {
                return new Reply("[{\"market\":\"KRW-BTC\",\"trade_price\":" + Num(price) + "}]");
            }

            // 토큰 확인 : 서명, access_key, query_hash.
            JObject body = req.Body != "" ? JObject.Parse(req.Body) : new JObject();
            string query = req.Method == "POST" ? string.Join("&", body.Properties().Select(pr => pr.Name + "=" + pr.Value)) : req.Query;
            req.Headers.TryGetValue("Authorization", out string auth);
            string[] jwt = (auth ?? "").Replace("Bearer ", "").Split('.');
            if (jwt.Length != 3)
            {
                return Error("jwt_verification", "no token", 401);
            }
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(SecretKey)))
            {
                if (jwt[2] != Base64Url(hmac.ComputeHash(Encoding.UTF8.GetBytes(jwt[0] + "." + jwt[1]))))
                {
                    return Error("jwt_verification", "invalid signature", 401);
                }
            }
            JObject payload = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(jwt[1])));
            if ((string)payload["access_key"] != AccessKey)
            {
                return Error("invalid_access_key", "unknown access key", 401);
            }
            using (SHA512 sha = SHA512.Create())
            {
                string hash = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(query)).Select(b => b.ToString("x2")));
                if (query != "" && (string)payload["query_hash"] != hash)
                {
                    return Error("invalid_query_payload", "query hash mismatch", 401);
                }
            }

            switch (req.Method + " " + req.Path)
            {
                case "GET /v1/accounts":
                    return new Reply("[{\"currency\":\"KRW\",\"balance\":\"" + Num(Krw) + "\",\"locked\":\"0\",\"avg_buy_price\":\"0\",\"unit_currency\":\"KRW\"}," +
                                     "{\"currency\":\"BTC\",\"balance\":\"" + Num(Btc) + "\",\"locked\":\"" + Num(Locked) + "\",\"avg_buy_price\":\"" + Num(AvgPrice) + "\",\"unit_currency\":\"KRW\"}]");
                case "GET /v1/orders":
                    return new Reply(new JArray(Orders.Values.Where(o => (string)o["state"] == "wait").Select(o => Without(o, "trades"))).ToString());
                case "GET /v1/order":
                    return Orders.ContainsKey(req.Param("uuid") ?? "") ? new Reply(Orders[req.Param("uuid")].ToString()) : Error("order_not_found", "order not found", 404);
                case "DELETE /v1/order":
                    if (!Orders.TryGetValue(req.Param("uuid") ?? "", out JObject order) || (string)order["state"] != "wait")
                    {
                        return Error("order_not_found", "order not found", 404);
                    }
                    Locked -= (double)order["remaining_volume"];
                    Btc += (double)order["remaining_volume"];
                    order["state"] = "cancel";
                    return new Reply(Without(order, "trades").ToString());
                case "POST /v1/orders":
                    return NewOrder(body, price);
            }
            return Error("not_found", "not found", 404);
        }

        private static JObject Without(JObject order, string name)
        {
            JObject copy = (JObject)order.DeepClone();
            copy.Remove(name);
            return copy;
        }

        // price 매수는 금액만큼 현재가 체결 후 cancel 상태, market 매도는 done, limit 매도는 대기.
        private Reply NewOrder(JObject body, double price)
        {
            string side = (string)body["side"];
            string ordType = (string)body["ord_type"];
            double volume = body["volume"] != null ? double.Parse((string)body["volume"], System.Globalization.CultureInfo.InvariantCulture) : 0;
            double amount = body["price"] != null ? double.Parse((string)body["price"], System.Globalization.CultureInfo.InvariantCulture) : 0;
            string uuid = Guid.NewGuid().ToString();
            JObject order = new JObject { ["uuid"] = uuid, ["side"] = side, ["ord_type"] = ordType, ["price"] = amount, ["state"] = "wait", ["market"] = "KRW-BTC",
                                          ["created_at"] = DateTime.UtcNow.ToString("o"), ["volume"] = volume, ["remaining_volume"] = volume, ["executed_volume"] = 0 };
            // Only market buys by KRW amount, market sells and limit sells are accepted. The real
            // Upbit also takes limit buys, which get the invalid_parameter error here.
            if (side == "bid" && ordType == "price")
            {
                if (amount < 5000)
                {
                    return Error("under_min_total_bid", "minimum order is 5000 KRW", 400);
                }
                if (amount * (1 + Fee) > Krw)
                {
                    return Error("insufficient_funds_bid", "not enough KRW", 400);
                }
                volume = Math.Round(amount / price, 8);
                Krw = Math.Round(Krw - amount * (1 + Fee), 0);
                AvgPrice = Math.Round((Btc * AvgPrice + volume * price) / (Btc + volume), 0);
                Btc = Math.Round(Btc + volume, 8);
            }
            else if (side == "ask" && (ordType == "market" || ordType == "limit"))
            {
                if (volume <= 0 || volume > Btc + 1e-9)
                {
                    return Error("insufficient_funds_ask", "not enough BTC", 400);
                }
                Btc = Math.Round(Btc - volume, 8);
                // A limit sell moves its volume into Locked and stays in the wait state until it
                // is cancelled, where cancelling hands the volume back to Btc. On the real Upbit
                // the order would fill once the price reaches it.
                if (ordType == "limit")
                {
                    Locked = Math.Round(Locked + volume, 8);
                    Orders[uuid] = order;
                    return new Reply(order.ToString());
                }
                Krw = Math.Round(Krw + volume * price * (1 - Fee), 0);
                amount = price;
                order["price"] = price;
            }
            else
            {
                return Error("invalid_parameter", "unsupported order", 400);
            }
            if (Btc + Locked <= 0)
            {
                AvgPrice = 0;
            }
            // 체결 내역
            Orders[uuid] = order;
            JObject answer = (JObject)order.DeepClone();
            order["state"] = ordType == "price" ? "cancel" : "done";
            order["remaining_volume"] = 0;
            order["executed_volume"] = volume;
            order["trades"] = new JArray(new JObject { ["market"] = "KRW-BTC", ["uuid"] = Guid.NewGuid().ToString(), ["price"] = price, ["volume"] = volume, ["funds"] = Math.Round(price * volume, 0), ["side"] = side });
            answer["volume"] = volume;
            return new Reply(answer.ToString());
        }
    }
}
