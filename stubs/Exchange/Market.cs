// Prices and the derivative account of the stand-in exchange server (see StandInServer.cs).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Exchange
{
    public static class Prices
    {
        private const double Base = 30000;
        private const ulong Seed = 7;

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>
        /// USD price at a time in seconds; the waves below unless a test sets its own curve.
        /// </summary>
        public static Func<long, double> Curve = Waves;

        private static double MinutePrice(long minute)
        {
            return Curve(minute * 60);
        }

        // 여러 주기의 파동 + 분 단위 시드 잡음
        private static double Waves(long seconds)
        {
            long minute = seconds / 60;
            double t = minute * 60.0;
            double wave = 0.12 * Math.Sin(2 * Math.PI * t / (30 * 86400)) + 0.05 * Math.Sin(2 * Math.PI * t / (5 * 86400) + 1)
                        + 0.015 * Math.Sin(2 * Math.PI * t / 86400 + 2) + 0.005 * Math.Sin(2 * Math.PI * t / 14400 + 3)
                        + 0.002 * Math.Sin(2 * Math.PI * t / 1800 + 4);
            return Base * (1 + wave) + Noise(minute * 3) * Base * 0.0008;
        }

        // -1 ~ 1, 같은 입력이면 같은 값.
        private static double Noise(long n)
        {
            ulong x = (ulong)n * 0x9E3779B97F4A7C15UL ^ Seed;
            x ^= x >> 33;
            x *= 0xff51afd7ed558ccdUL;
            x ^= x >> 33;
            x *= 0xc4ceb9fe1a85ec53UL;
            x ^= x >> 33;
            return x / (double)ulong.MaxValue * 2 - 1;
        }

        // 시각(초)의 USD 가격 : 분 사이는 직선 보간.
        public static double UsdAt(long seconds)
        {
            long minute = (long)Math.Floor(seconds / 60.0);
            double frac = (seconds - minute * 60) / 60.0;
            return Math.Round(MinutePrice(minute) + (MinutePrice(minute + 1) - MinutePrice(minute)) * frac, 1);
        }

        /// <summary>
        /// Open, high, low, close in USD of the bar starting at start (seconds) and lasting minutes,
        /// cut at now for the bar still forming; null for a bar that has not started.
        /// </summary>
        public static double[] Candle(long start, int minutes, long now)
        {
            if (start > now)
            {
                return null;
            }
            long end = Math.Min(start + minutes * 60L, now);
            double open = UsdAt(start), close = UsdAt(end);
            double high = Math.Max(open, close), low = Math.Min(open, close);
            for (long m = start / 60; m * 60 < end; m++)
            {
                double p = MinutePrice(m);
                high = Math.Max(high, p + Math.Abs(Noise(m * 3 + 1)) * Base * 0.0004);
                low = Math.Min(low, p - Math.Abs(Noise(m * 3 + 2)) * Base * 0.0004);
            }
            return new[] { open, Math.Round(high, 1), Math.Round(low, 1), close };
        }

        // from ~ to 사이에 시작하는 봉의 시작 시각들 (봉 단위로 정렬).
        public static List<long> BarStarts(long from, long to, int minutes, long now)
        {
            List<long> starts = new List<long>();
            long step = minutes * 60L;
            for (long s = (from + step - 1) / step * step; s <= Math.Min(to, now); s += step)
            {
                starts.Add(s);
            }
            return starts;
        }
    }

    /// <summary>
    /// One inverse BTC/USD account: wallet in BTC, a signed position in USD contracts, leverage
    /// (0 is cross), and resting orders as JSON objects.
    /// </summary>
    public class Account
    {
        public double Wallet = 1.0;
        public double Size;
        public double Entry;
        public int Leverage;
        public readonly List<JObject> Orders = new List<JObject>();

        // 체결. 반대 방향은 먼저 청산하고 손익을 지갑에 더한다. 수수료 0.075%.
        public void Fill(double signedQty, double price)
        {
            Wallet -= Math.Abs(signedQty) / price * 0.00075;
            double q = signedQty;
            if (Size != 0 && Math.Sign(Size) != Math.Sign(q))
            {
                double closed = Math.Min(Math.Abs(q), Math.Abs(Size));
                Wallet += Math.Sign(Size) * closed * (1 / Entry - 1 / price);
                Size += Math.Sign(q) * closed;
                q = Math.Sign(q) * (Math.Abs(q) - closed);
                if (Size == 0)
                {
                    Entry = 0;
                }
            }
            if (q != 0)
            {
                Entry = Size == 0 ? price : (Math.Abs(Size) + Math.Abs(q)) / (Math.Abs(Size) / Entry + Math.Abs(q) / price);
                Size += q;
            }
            Wallet = Math.Round(Wallet, 8);
            Entry = Math.Round(Entry, 1);
        }

        public double Margin => Size == 0 ? 0 : Leverage > 0 ? Math.Abs(Size) / Entry / Leverage : Wallet;

        public double LiqPrice
        {
            get
            {
                if (Size == 0)
                {
                    return 0;
                }
                double denom = 1 / Entry + Math.Sign(Size) * Margin / Math.Abs(Size);
                return denom > 0 ? Math.Round(1 / denom, 1) : 9999999;
            }
        }
    }
}
