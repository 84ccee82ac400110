/*
 * Places a stop-loss or closing order for the position held in GlobalConst.g_Position on BitMEX,
 * Bybit or Upbit. The BitMEX and Bybit methods get a whole-number trigger price from getPrice,
 * based on the entry or margin-call price. The Upbit method sells currentQty at market. Each
 * retries up to reTryCnt times with CommonFunc.Delay(2000) between failures and returns 1 on
 * success or 0 otherwise. Except when InpValue is 0, each writes the raw failed response or a
 * summary parsed from the response into errorLog.
 */
using System;

namespace CytaLor.Trade
{
    class StopLoss
    {
        /// <summary>
        /// Order text sent with every BitMEX stop-loss request here.
        /// </summary>
        private static string _OrderText = "stStopLoss";


        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // stStopLoss - 스탑로스 주문 - 비트멕스
        //      InType : 1(현재주문가격 고려, 0현재가격 기준)
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public int SetStopLossBM(int InType, double InpValue, int reTryCnt, ref String errorLog)
        {
            int iRtnValue = 0;
            double dPrice = 0;
            int iQty = 0;

            int iErrStart = 0;
            String selectType = "";
            String resultLog = "";

            // A zero offset returns 0 without an order and leaves errorLog untouched.
            if (InpValue == 0)
            {
                return iRtnValue;
            }


            //가격
            dPrice = getPrice(InType, InpValue);

            //개수
            iQty = getQty();

            //BUY, SELL
            if (GlobalConst.g_Position.Side.Equals("Buy"))
            {
                // A Buy position gets one order label; every other side value, including an empty
                // or unexpected one, gets the other.
                selectType = "역공매도";
            }
            else
            {
                selectType = "역공매수";
            }



            //------------------------------------------
            // Bitmex API 로 정리하기
            //------------------------------------------
            CytaLor.marketApi.bmApiControll bmApiObj = new CytaLor.marketApi.bmApiControll();

                // Double quotes are stripped so that a key written as "error": reads as error:,
                // and any such text counts as a failure. If reTryCnt is 0 or less the loop never
                // runs, iErrStart stays 0, and failure is reported with an empty errorLog.
                for (int i = 0; i < reTryCnt; i++)
                {
                    resultLog = bmApiObj.SetStopLoss(selectType, dPrice.ToString(), iQty.ToString(), _OrderText);
                    resultLog = resultLog.Replace("\"", "");
                    //오류 위치찾기
                    iErrStart = resultLog.IndexOf("error:");

                    //정상
                    if (iErrStart == -1)
                    {
                        break;
                    }
                    else
                    {
                        CommonFunc.Delay(2000);
                    }
                }




            if (iErrStart > -1)
            {
                errorLog = resultLog;
                iRtnValue = 0;
            }
            else
            {
                // The summary reads the side, stopPx and orderQty fields from the response.
                errorLog = "(" + CommonFunc.getLogPrice("side", resultLog) + "," + CommonFunc.getLogPrice("stopPx", resultLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("orderQty", resultLog) + ")";
                iRtnValue = 1;
            }



            return iRtnValue;
        }


        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // stStopLoss - 스탑로스 주문 - Bybit
        //      InType : 1(현재주문가격 고려, 0현재가격 기준)
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public int SetStopLossBY(int InType, double InpValue, int reTryCnt, ref String errorLog)
        {
            int iRtnValue = 0;
            double dPrice = 0;
            bool isResult = false;
            String resultLog = "";



            if (InpValue == 0)
            {
                return iRtnValue;
            }


            //가격
            dPrice = getPrice(InType, InpValue);



            //------------------------------------------
            // Bybit API 로 정리하기
            //------------------------------------------
            for (int i = 0; i < reTryCnt; i++)
            {
                // Only the trigger price is sent; no quantity is computed. With reTryCnt 0 or
                // less, isResult stays false and errorLog gets the empty resultLog.
                isResult = CytaLor.marketApi.bybitApi.setStopLoss2(dPrice.ToString(), ref resultLog);

                if (isResult)
                {
                    break;
                }
                else
                {
                    CommonFunc.Delay(2000);
                }
            }


            if (!isResult)
            {
                errorLog = resultLog;
                iRtnValue = 0;
            }
            else
            {
                // The response's side is swapped, Buy to Sell and Sell to Buy, before it goes into
                // the summary; any other text passes through unchanged.
                string side = CommonFunc.getLogPrice("side", resultLog);
                if(side.Equals("Buy"))
                {
                    side = "Sell";
                }
                else if (side.Equals("Sell"))
                {
                    side = "Buy";
                }

                errorLog = "(" + side + "," + CommonFunc.getLogPrice("stop_loss", resultLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("size", resultLog) + ")";
                iRtnValue = 1;
            }



            return iRtnValue;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // stStopLoss - 스탑로스 주문 - Upbit
        //      InType : 1(현재주문가격 고려, 0현재가격 기준)
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public int SetStopLossUP(int InType, int reTryCnt, ref String errorLog)
        {
            int iRtnValue = 0;
            bool isResult = false;
            String resultLog = "";
            double dQty = 0;




            // The signed currentQty is sent as is, with no Math.Abs or truncation, as a market
            // order at price 0.
            dQty = GlobalConst.g_Position.currentQty;


            //------------------------------------------
            // Upbit API 로 정리하기
            //------------------------------------------
            for (int i = 0; i < reTryCnt; i++)
            {
                isResult = CytaLor.marketApi.upbitApi.Http_orderUpbit("판매", "market", dQty, 0, ref resultLog);

                if (isResult)
                {
                    break;
                }
                else
                {
                    CommonFunc.Delay(2000);
                }
            }


            if (!isResult)
            {
                errorLog = resultLog;
                iRtnValue = 0;
            }
            else
            {
                // The summary is always labelled Sell and reads price and volume from the
                // response.
                errorLog = "(Sell," + CommonFunc.getLogPrice("price", resultLog) + "," + CommonFunc.getLogPrice("volume", resultLog) + ")";
                iRtnValue = 1;
            }



            return iRtnValue;
        }



        //--------------------------
        //가격
        //--------------------------
        public double getPrice(int InType, double InpValue)
        {
            // InType 0 offsets the entry price by InpValue, and 1 offsets it by InpValue percent.
            // InType 2 offsets the margin-call price. A Buy position goes below entry and above
            // the margin-call price; Sell does the reverse. Any other InType or side gives 0.
            double dPrice = 0;


            if (InType == 0)
            {
                //Buy, Sell 결정 가격
                if (GlobalConst.g_Position.Side.Equals("Buy"))
                {
                    //값  구하기 - 구매
                    dPrice = GlobalConst.g_Position.avgEntryPrice - InpValue;
                }
                else if (GlobalConst.g_Position.Side.Equals("Sell"))
                {
                    //값  구하기 - 판매
                    dPrice = GlobalConst.g_Position.avgEntryPrice + InpValue;
                }
            }
            else if (InType == 1)
            {
                // Example: an entry of 30,000 with InpValue 2 gives 29,400 for Buy and 30,600 for
                // Sell.
                if (GlobalConst.g_Position.Side.Equals("Buy"))
                {
                    //값  구하기 - 구매
                    dPrice = GlobalConst.g_Position.avgEntryPrice - ((GlobalConst.g_Position.avgEntryPrice * InpValue) / 100);
                }
                else if (GlobalConst.g_Position.Side.Equals("Sell"))
                {
                    //값  구하기 - 판매
                    dPrice = GlobalConst.g_Position.avgEntryPrice + ((GlobalConst.g_Position.avgEntryPrice * InpValue) / 100);
                }
            }
            else if (InType == 2)
            {
                //Buy, Sell 결정 가격
                if (GlobalConst.g_Position.Side.Equals("Buy"))
                {
                    //값  구하기 - 구매
                    dPrice = GlobalConst.g_Position.marginCallPrice + InpValue;
                }
                else if (GlobalConst.g_Position.Side.Equals("Sell"))
                {
                    //값  구하기 - 판매
                    dPrice = GlobalConst.g_Position.marginCallPrice - InpValue;
                }
            }


            // The cast truncates, so 8,950.5 becomes 8,950, returned as a whole-valued double.
            return (int)dPrice;
        }
        private int getQty()
        {
            // The absolute size is truncated to whole units, e.g. -1,500.7 becomes 1,500.
            return (int)(Math.Abs(GlobalConst.g_Position.currentQty));
        }
    }
}
