/*
 * Places an Upbit buy entry and reads back the filled price and volume for the log. SetBating
 * sends a price-type order for InQty and retries with 1200 ms pauses. It then takes the uuid from
 * the reply and polls that order up to five times until it shows state:cancel. From that reply it
 * parses the price and volume that follow the trades: section.
 */
using CytaLor.marketApi;
using System;

namespace CytaLor.Trade
{
    /// <summary>
    /// 진입
    /// </summary>
    internal class BatingUP
    {
        /// <summary>
        /// Only 1 places an order. 0 and -1 make SetBating return 1 without trading.
        /// </summary>
        private int _stDirection; //(  1:up,-1:down, 0:홀드 )

        public BatingUP(int signal)
        {
            _stDirection = signal;
        }


        public int SetBating(int InQty, int refailtryCnt, ref string errorLog)
        {
            int nRes = 0;
            bool bResult = false;
            string uuid = "";
            string Log = "";
            string orderStr = "";

            if (_stDirection == 0 || _stDirection == -1)
            {
                return 1;
            }
            if (InQty == 0)
            {
                errorLog = Str.mainProcessError1;
                return 0;
            }

            // errorLog serves as the reply buffer here. On success it holds the raw order reply,
            // and the uuid is read from it.
            for (int i = 0; i < refailtryCnt; i++)
            {
                bResult = upbitApi.Http_orderUpbit("구매", "price", 0, InQty, ref errorLog);
                if (bResult)
                    break;
                CommonFunc.Delay(1200);
            }
            if (bResult == false)
            {
                nRes = 0;
                return nRes;
            }
            CommonFunc.Delay(1500);
            uuid = CommonFunc.getLogPrice("uuid", errorLog);
            string tEnterVal = "";
            // A state:cancel marker ends the wait; any other reply sleeps 1500 ms and polls again.
            // If no poll sees the marker, or no uuid was found, Log stays empty. errorLog is then
            // cleared and the method still returns 1.
            for (int i = 0; i < 5; i++)
            {
                if (uuid != "")
                {
                    orderStr = upbitApi.Http_orderList(uuid);
                    int inx = orderStr.IndexOf("state:cancel");
                    if (inx == -1)
                    {
                        CommonFunc.Delay(1500);
                        continue;
                    }
                    inx = orderStr.IndexOf("trades:");
                    orderStr = orderStr.Substring(inx, orderStr.Length - inx);
                    tEnterVal = CommonFunc.getLogPrice("price", orderStr);
                    // Rounds the price to a whole number with thousands separators, so 51234567.8
                    // becomes 51,234,568.
                    tEnterVal = string.Format("{0:#,##0}", Convert.ToDouble(tEnterVal));
                    Log = "(Buy," + tEnterVal + ", " + Str.BTEnterQty + ":" + CommonFunc.getLogPrice("volume", orderStr) + ")";
                    break;
                }
                CommonFunc.Delay(1500);
            }
            errorLog = Log;
            nRes = 1;

            return nRes;
        }
    }
}
