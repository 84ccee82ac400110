using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace CytaLor
{
    /// <summary>
    /// Helpers shared by every part: waiting, INI files, key encryption, timestamps and text
    /// parsing of exchange replies.
    /// </summary>
    static class CommonFunc
    {
        /// <summary>
        /// Waits ms milliseconds while the message loop keeps running, so replies that arrive on
        /// the UI thread (asyncCharDate) and timers are handled during the wait.
        /// </summary>
        public static void Delay(int ms)
        {
            DateTime endTime = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < endTime)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
        }

        // INI 값 읽기. 키가 없으면 "".
        public static string GetIniValue(string section, string key, string path)
        {
            string curSection = "";
            if (!File.Exists(path))
            {
                return "";
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string tLine = line.Trim();
                if (tLine.StartsWith("[") && tLine.EndsWith("]"))
                {
                    curSection = tLine.Substring(1, tLine.Length - 2);
                }
                else if (curSection == section && tLine.IndexOf('=') > 0)
                {
                    if (tLine.Substring(0, tLine.IndexOf('=')).Trim() == key)
                    {
                        return tLine.Substring(tLine.IndexOf('=') + 1).Trim();
                    }
                }
            }
            return "";
        }

        // INI 값 쓰기. 섹션, 키가 없으면 추가.
        public static void SetIniValue(string section, string key, string value, string path)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
            string curSection = "";
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string tLine = lines[i].Trim();
                if (tLine.StartsWith("[") && tLine.EndsWith("]"))
                {
                    curSection = tLine.Substring(1, tLine.Length - 2);
                    if (curSection == section)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (curSection == section)
                {
                    if (tLine.IndexOf('=') > 0 && tLine.Substring(0, tLine.IndexOf('=')).Trim() == key)
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
                        return;
                    }
                    if (tLine != "")
                    {
                        sectionEnd = i + 1;
                    }
                }
            }
            if (sectionEnd == -1)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }

        // AES256 암호화 (Base64)
        public static string AESEncrypt256(string text, string key)
        {
            using (RijndaelManaged aes = CreateAes(key))
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        // AES256 복호화. 암호문이 아니면 "".
        public static string AESDecrypt256(string text, string key)
        {
            try
            {
                using (RijndaelManaged aes = CreateAes(key))
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    byte[] cipher = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        // The key text is hashed to the 256-bit key; the IV is its first 16 bytes.
        private static RijndaelManaged CreateAes(string key)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            aes.IV = Encoding.UTF8.GetBytes(key.PadRight(16).Substring(0, 16));
            return aes;
        }

        // 바이빗 타임스탬프 (밀리초)
        public static long MilliSecTime(DateTime utcTime, string market)
        {
            return (long)(utcTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        /// <summary>
        /// Start of the candle window for the live signal: 200 bars of the time type, or ten
        /// times the indicator length when that is longer, before InEndDate.
        /// </summary>
        public static DateTime getStartEndDate(int inType, string InTimeType, int InLength, DateTime InStartDate, DateTime InEndDate)
        {
            int barCnt = Math.Max(200, InLength * 10);
            return InEndDate.AddMinutes(-GetTimeTypeMinutes(InTimeType) * barCnt);
        }

        // 봉 하나의 분 수
        public static int GetTimeTypeMinutes(string InTimeType)
        {
            switch (InTimeType)
            {
                case "1Min": return 1;
                case "5Min": return 5;
                case "1Hour": return 60;
                case "4Hour": return 240;
                case "12Hour": return 720;
                default: return 1440;
            }
        }

        /// <summary>
        /// UTC time of a candle stamp: upbit counts milliseconds, bitmex and bybit seconds.
        /// </summary>
        public static DateTime ConvertTimestamp(int inType, double value, string InTradeShop)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            if (InTradeShop == "upbit")
            {
                return epoch.AddMilliseconds(value);
            }
            return epoch.AddSeconds(value);
        }

        // 컬럼 위치, 없으면 -1
        public static int DataTableColumnIndex(DataTable dt, string name)
        {
            return dt.Columns.IndexOf(name);
        }

        public static double GetMax(double[] values)
        {
            double max = values[0];
            foreach (double v in values)
            {
                if (v > max) max = v;
            }
            return max;
        }

        public static double GetMin(double[] values)
        {
            double min = values[0];
            foreach (double v in values)
            {
                if (v < min) min = v;
            }
            return min;
        }

        /// <summary>
        /// Value after "key:" in JSON text with its quotes removed, up to the next ',', '}' or
        /// ']'; "" when the key is missing. Only whole keys count, so "price" does not match
        /// "avg_price".
        /// </summary>
        public static string getLogPrice(string key, string text)
        {
            string tData = text.Replace("\"", "");
            int index = -1;
            while ((index = tData.IndexOf(key + ":", index + 1)) != -1)
            {
                if (index == 0 || "{,[ ".IndexOf(tData[index - 1]) != -1)
                {
                    break;
                }
            }
            if (index == -1)
            {
                return "";
            }
            int start = index + key.Length + 1;
            int end = tData.IndexOfAny(new char[] { ',', '}', ']' }, start);
            if (end == -1)
            {
                end = tData.Length;
            }
            return tData.Substring(start, end - start).Trim();
        }

        /// <summary>
        /// A JSON number, or a number sent as a string (Upbit), read with the invariant culture;
        /// 0 when missing or null.
        /// </summary>
        public static double ToDouble(JToken value)
        {
            return value == null || value.Type == JTokenType.Null ? 0 : (double)value;
        }
    }
}
