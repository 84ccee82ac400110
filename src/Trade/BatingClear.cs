/*
 * Cancels open orders and closes the current position on one of three markets, chosen by the code
 * given to the constructor. Both methods branch on _market, retry the exchange call up to
 * refailtryCnt times with 1200 ms pauses, and return 1 on success or 0 on failure. On failure they
 * copy the last exchange reply into Log. SetClearPosition takes size and side from the shared
 * GlobalConst.g_Position, so that must be current before the call. mainProcess runs SetClearOrders
 * first, then SetClearPosition.
 */
using CytaLor.marketApi;
using System;
using System.Collections.Generic;

namespace CytaLor.Trade
{
    /// <summary>
    /// 미채결 주문 취소
    /// </summary>
    internal class BatingClear
    {
        public static string _OrderClearText = "ClearBating";
        /// <summary>
        /// Sent as the third argument of the BitMex market order that closes a position in
        /// SetClearPosition.
        /// </summary>
        public static string _OrderPoClearText = "ClearPoBating";
        /// <summary>
        /// Stays -1 until the constructor sets it. A value matching none of the GlobalConst market
        /// codes makes both methods skip every exchange call and return 0.
        /// </summary>
        private int _market = -1;  // ( 0: BitMex, 1: Bybit, 2: Upbit)
        public BatingClear(int InMarket)
        {
            _market = InMarket;
        }

        /// <summary>
        /// 미체결 주문 전체 취소
        /// </summary>
        /// <param name="refailtryCnt"></param>
        /// <param name="Log"></param>
        /// <returns> 0:false, 1:true</returns>
        public int SetClearOrders(int refailtryCnt, ref string Log)
        {
            int nRes = 0;
            int nIndex = -1;
            string responseStr = "";
            bool bResult = false;

            if (_market == GlobalConst._Market_BitMex)
            {
                bmApiControll bmApi = new bmApiControll();
                // The BitMex reply is judged as text. Quotes are stripped, so a JSON key written
                // "error": becomes error:, and the loop stops once that marker is absent. If every
                // try fails, nIndex stays at 0 or above and responseStr holds the last reply. A
                // refailtryCnt of 0 skips the loop, leaves nIndex at -1 and returns 1.
                for (int i = 0; i < refailtryCnt; i++)
                {
                    responseStr = bmApi.OrderAllCancel2();
                    responseStr = responseStr.Replace("\"", "");
                    nIndex = responseStr.IndexOf("error:");
                    if (nIndex == -1)
                        break;

                    CommonFunc.Delay(1200);
                }
                if (nIndex > -1)
                {
                    Log = responseStr;
                    nRes = 0;
                }
                else
                {
                    nRes = 1;
                }
            }
            else if (_market == GlobalConst._Market_ByBit)
            {
                // Bybit is cleared in two phases, each with its own retries: ordinary open orders
                // first, then stop orders. bResult is read only after the second loop, so the
                // stop-order cancel decides nRes and Log.
                for (int i = 0; i < refailtryCnt; i++)
                {
                    bResult = bybitApi.setOrderCancelAll(ref responseStr);
                    if (bResult)
                        break;

                    CommonFunc.Delay(1200);
                }
                // Pause between the two cancel phases.
                CommonFunc.Delay(1200);
                for (int i = 0; i < refailtryCnt; i++)
                {
                    bResult = bybitApi.setOrderStopCancelAll(ref responseStr);
                    if (bResult)
                        break;

                    CommonFunc.Delay(1200);
                }
                if (bResult == false)
                {
                    Log = responseStr;
                    nRes = 0;
                }
                else
                {
                    nRes = 1;
                }
            }
            else if (_market == GlobalConst._Market_Upbit)
            {
                // Upbit is cleared by listing the open orders and cancelling them one at a time by
                // OrderID. An empty list returns 1 at once, before any delay.
                List<GlobalConst.MYORDERLIST> myorderlist = new List<GlobalConst.MYORDERLIST>();
                upbitApi.Http_orderListAll(ref myorderlist);
                if(myorderlist.Count == 0)
                {
                    return 1;
                }
                CommonFunc.Delay(500);
                // The loop stops at the first cancel that fails, leaving any later orders in
                // place. responseStr then holds that failed reply for Log. Each cancel is tried
                // once; refailtryCnt is not used on this branch.
                for (int i = 0; i < myorderlist.Count; i++)
                {
                    bResult = upbitApi.setOrdersCancel(myorderlist[i].OrderID, ref responseStr);
                    if (!bResult)
                        break;

                    CommonFunc.Delay(500);
                }
                if (bResult == false)
                {
                    Log = responseStr;
                    nRes = 0;
                }
                else
                {
                    // After every cancel succeeds, getPosition is called; its output in strJson is
                    // not read here. The delays space these calls apart.
                    CommonFunc.Delay(1000);
                    string strJson = "";
                    upbitApi.getPosition(ref strJson);
                    CommonFunc.Delay(500);
                    nRes = 1;
                }
            }
            return nRes;
        }


        /// <summary>
        /// 포지션 정리
        /// </summary>
        /// <param name="SignalDirection"></param>
        /// <param name="refailtryCnt"></param>
        /// <param name="Log"></param>
        /// <returns> 0:false, 1:true</returns>
        public int SetClearPosition(int SignalDirection, int refailtryCnt, ref string Log)
        {
            int nRes = 0;
            int nIndex = -1;
            string responseStr = "";
            string CleaSide = "";
            int OrderQty = 0;
            double OrderVolume = 0d;
            bool bResult = false;

            // SignalDirection only gates the call: 0 returns 0 and any other value goes on. The
            // closing side comes from g_Position.Side, not from the signal.
            if (SignalDirection == 0) //위치없는상태
            {
                return 0;
            }

            // A flat position also returns 0, the same value as a failed close.
            if (GlobalConst.g_Position.currentQty == 0)
            {
                return 0;
            }
            // Upbit keeps the size as a double. The other markets get Math.Abs followed by an int
            // cast, so a currentQty of -250.7 gives an OrderQty of 250.
            if (_market == GlobalConst._Market_Upbit)
                OrderVolume = Math.Abs(GlobalConst.g_Position.currentQty);
            else
                OrderQty = (int)Math.Abs(GlobalConst.g_Position.currentQty);


            // The closing order takes the opposite side to the held one: Buy is closed with Sell,
            // and Sell with Buy. A Side matching neither constant returns 0 before any order is
            // sent.
            if (GlobalConst.g_Position.Side.Equals(GlobalConst._S_Buy)) // Long
            {
                CleaSide = GlobalConst._S_Sell;
            }
            else if (GlobalConst.g_Position.Side.Equals(GlobalConst._S_Sell)) //Short
            {
                CleaSide = GlobalConst._S_Buy;
            }
            else
            {
                return 0;
            }

            if (_market == GlobalConst._Market_BitMex)
            {
                bmApiControll bmApi = new bmApiControll();
                // Success is tested with the same error: marker as in SetClearOrders.
                for (int i = 0; i < refailtryCnt; i++)
                {
                    responseStr = bmApi.MarketOrders(CleaSide, OrderQty.ToString(), _OrderPoClearText);
                    responseStr = responseStr.Replace("\"", "");
                    nIndex = responseStr.IndexOf("error:");
                    if (nIndex == -1)
                        break;

                    CommonFunc.Delay(1200);
                }
                if (nIndex > -1)
                {
                    Log = responseStr;
                    nRes = 0;
                }
                else
                {
                    nRes = 1;
                }
            }
            else if (_market == GlobalConst._Market_ByBit)
            {
                for (int i = 0; i < refailtryCnt; i++)
                {
                    bResult = bybitApi.setOrder(CleaSide, OrderQty.ToString(), ref responseStr);
                    if (bResult)
                        break;

                    CommonFunc.Delay(1200);
                }
                if (bResult == false)
                {
                    Log = responseStr;
                    nRes = 0;
                }
                else
                {
                    nRes = 1;
                }
            }
            else if (_market == GlobalConst._Market_Upbit)
            {
                // Upbit gets one order for OrderVolume with order type market and 0 as the fourth
                // argument, whatever Side was. The success log labels it as a sell.
                for (int i = 0; i < refailtryCnt; i++)
                {
                    bResult = upbitApi.Http_orderUpbit("판매", "market", OrderVolume, 0, ref responseStr);
                    if (bResult)
                        break;

                    CommonFunc.Delay(1200);
                }
                if (bResult == false)
                {
                    Log = responseStr;
                    nRes = 0;
                }
                else
                {
                    // On success, Log is built from the price and volume fields of the reply,
                    // giving text such as (Sell,<price>,<volume>).
                    Log = "(Sell," + CommonFunc.getLogPrice("price", responseStr)+","+ CommonFunc.getLogPrice("volume", responseStr) + ")";
                    nRes = 1;
                }
            }
            return nRes;
        }
    }
}
