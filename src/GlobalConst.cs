/*
 * Holds program-wide constants and static mutable state: numeric market identifiers, buy and sell
 * side strings, the current position, timeframe timestamps, a testnet switch and post-entry
 * snapshots. Nested structs group position, order and entry fields, and static fields of those
 * types hold the shared values, with no synchronization here.
 */
namespace CytaLor
{
    using System;

    class GlobalConst
    {
        // 마켓 번호 (BatingClear 는 숫자로 비교)
        public const int _Market_BitMex = 0;
        public const int _Market_ByBit = 1;
        public const int _Market_Upbit = 2;
        public const string _S_Buy = "Buy";
        public const string _S_Sell = "Sell";

        /// <summary>
        /// As a struct in a static field, copying it to a local yields a separate copy; write
        /// through GlobalConst.g_Position to change the shared value.
        /// </summary>
        public static MYPOSITION g_Position; // 포지션 여부
        public static DateTime g_1MinTime, g_5MinTime, g_1HourTime, g_4HourTime, g_12HourTime, g_1DayTime;
        public static DateTime g_TGRunTime;	// TG 신호 받은 시간
        public static int g_IsTestNet = 0; // 0: real 1 : testnet
        public static bool g_Isreff = false;
        public static string g_responseData = "";
        //진입여부
        public struct MYPOSITION
        {
            public bool EnterMargin;
            public double currentQty;
            public double avgEntryPrice;
            public double marginCallPrice;
            public int leverage;
            public string Side;
            public DateTime InputTime;
        }

        public struct MYORDERLIST
        {
            public string OrderID;
            public string OrderType;
            public double OrderQty;
            public double OrderPrice;
            public double stopPx;
            public string text;
            public DateTime InputTime;
        }

        public struct AFTERENTER
        {
            public bool setFlag;
            public int Signal;
            public DateTime RunTime;
        }

        /// <summary>
        /// Both start with default values: setFlag false, Signal 0, RunTime DateTime.MinValue.
        /// </summary>
        public static AFTERENTER g_afterEnterStru = new AFTERENTER();
        public static AFTERENTER g_afterEnterStru2 = new AFTERENTER();

        public struct ENTERPOSITIONINFO
        {
            public double currentQty;
            public double avgEntryPrice;
            public double osciValue;
        }

        public static ENTERPOSITIONINFO g_PositionEnterInfo = new ENTERPOSITIONINFO();

        public static int g_LastChkingTime = 0;
        public static string g_LastBatingTime = "";
    }
}
