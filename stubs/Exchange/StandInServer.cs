// Stand-in exchange server. A whole exchange is not rebuilt: one account per exchange is kept in
// memory, market orders fill at the current price, and limit and stop orders rest until cancelled.
// Requests are told apart by their Host header (the program's WINHTTP_REDIRECT keeps it).
//
// Prices are a deterministic function of time (Prices.UsdAt): a base of 30000 USD moved by sine
// waves with periods of 30 days, 5 days, 1 day, 4 hours and 30 minutes, plus noise drawn from a
// hash of the minute with seed 7, so every timeframe sees its trend turn. Upbit quotes 1300 KRW
// per USD.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Exchange
{
    public class Request
    {
        public string Method;
        public string Host;
        public string Path;
        public string Query = "";
        public string Body = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string PathAndQuery => Path + (Query != "" ? "?" + Query : "");

        // 쿼리 값 (디코드)
        public string Param(string name)
        {
            foreach (string pair in Query.Split('&'))
            {
                int index = pair.IndexOf('=');
                if (index > 0 && pair.Substring(0, index) == name)
                {
                    return HttpUtility.UrlDecode(pair.Substring(index + 1));
                }
            }
            return null;
        }
    }

    public class Reply
    {
        public int Status = 200;
        public string Body;

        // 거래소 응답처럼 공백 없는 JSON, 정수 값은 ".0" 없이.
        public Reply(string body, int status = 200)
        {
            body = Newtonsoft.Json.Linq.JToken.Parse(body).ToString(Newtonsoft.Json.Formatting.None);
            Body = System.Text.RegularExpressions.Regex.Replace(body, @"(?<=[:\[,]-?\d+)\.0(?=[,}\]])", "");
            Status = status;
        }
    }

    public class StandInServer
    {
        private TcpListener _listener;
        public readonly BitmexStandIn Bitmex = new BitmexStandIn();
        public readonly BybitStandIn Bybit = new BybitStandIn();
        public readonly UpbitStandIn Upbit = new UpbitStandIn();
        public readonly List<string> TelegramMessages = new List<string>();
        public int Port { get; private set; }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptLoop) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        // HTTP/1.1 요청 하나를 읽고 응답 후 연결을 닫는다.
        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    Request req = ReadRequest(stream);
                    Reply reply;
                    lock (this)
                    {
                        reply = Dispatch(req);
                    }
                    byte[] body = Encoding.UTF8.GetBytes(reply.Body);
                    string head = "HTTP/1.1 " + reply.Status + " " + (reply.Status == 200 ? "OK" : "Error") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " +
                                  body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("request failed: " + ex.Message);
                }
            }
        }

        private static Request ReadRequest(Stream stream)
        {
            Request req = new Request();
            string line = ReadLine(stream);
            string[] parts = line.Split(' ');
            req.Method = parts[0];
            string target = parts[1];
            int q = target.IndexOf('?');
            req.Path = q >= 0 ? target.Substring(0, q) : target;
            req.Query = q >= 0 ? target.Substring(q + 1) : "";
            while ((line = ReadLine(stream)) != "")
            {
                int index = line.IndexOf(':');
                req.Headers[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
            req.Host = req.Headers.ContainsKey("Host") ? req.Headers["Host"].Split(':')[0] : "";
            if (req.Headers.TryGetValue("Content-Length", out string length) && int.Parse(length) > 0)
            {
                byte[] body = new byte[int.Parse(length)];
                int read = 0;
                while (read < body.Length)
                {
                    int n = stream.Read(body, read, body.Length - read);
                    if (n <= 0) break;
                    read += n;
                }
                req.Body = Encoding.UTF8.GetString(body, 0, read);
            }
            return req;
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                if (b != '\r') sb.Append((char)b);
            }
            return sb.ToString();
        }

        public Reply Dispatch(Request req)
        {
            // Any host containing telegram is answered as if a message were sent: the bot token
            // and method in the path are never checked and the reply is always ok, whereas the Bot
            // API rejects an unknown token. Parameters are read only from the query string, so a
            // chat_id or text sent in a POST body comes out null here, though the Bot API accepts
            // them there too.
            if (req.Host.Contains("telegram"))
            {
                string text = req.Param("text");
                string message = "[Telegram] chat " + req.Param("chat_id") + ": " + text;
                TelegramMessages.Add(message);
                Console.WriteLine(message);
                return new Reply("{\"ok\":true,\"result\":{\"message_id\":" + TelegramMessages.Count + ",\"text\":" + Newtonsoft.Json.JsonConvert.ToString(text) + "}}");
            }
            if (req.Host.Contains("bitmex"))
            {
                return Bitmex.Handle(req);
            }
            if (req.Host.Contains("bybit"))
            {
                return Bybit.Handle(req);
            }
            if (req.Host.Contains("upbit"))
            {
                return Upbit.Handle(req);
            }
            return new Reply("{\"error\":\"unknown host " + req.Host + "\"}", 404);
        }

        public static string Num(double value)
        {
            return value.ToString("0.########", CultureInfo.InvariantCulture);
        }
    }
}
