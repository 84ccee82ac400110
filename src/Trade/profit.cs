/*
 * Places partial take-profit orders for the position in GlobalConst.g_Position on BitMEX, Bybit
 * and Upbit. The setPartProfit methods read the strategy choice, profit offset and profit
 * percentage from the Form1 given to the constructor. They place a limit order at the entry price
 * plus or minus that offset. The Osci methods always use the txtProfitQty percentage and close
 * that share at market. Every method retries up to reTryCnt times with CommonFunc.Delay(2000)
 * between failures and returns 1 on success, 0 otherwise. Once an order is attempted, it puts the
 * raw failed response or a parsed summary into Log.
 */
using System;

namespace CytaLor.Trade
{
    class profit
    {
        /// <summary>
        /// Order text sent with the BitMEX limit and market orders here.
        /// </summary>
        private static string _OrderText = "profit";
        /// <summary>
        /// Source of every price offset and percentage; the constructor sets it and nothing here
        /// checks it for null.
        /// </summary>
        private Form1 _frm = null;
        /// <summary>
        /// Set to 0 when radioStrategy1 is checked and 1 otherwise. Each setPartProfit method
        /// overwrites it before use, and the Osci methods never read it.
        /// </summary>
        private int _stgType = 0; //전략 1,2

        public profit(Form1 frm)
        {
            _frm = frm;
        }


        public int setPartProfitBM(int reTryCnt, ref String Log)
        {
            String errorLog = "";
            String selectType = "";
            int rtnValue = 0;
            int iErrStart = 0;
            double dQty = 0;
            double dPrice = 0;

            //전략 21, 22
            if (_frm.radioStrategy1.Checked)
            {
                _stgType = 0;
            }
            else
            {
                _stgType = 1;
            }


            //수량과 가격을 구한다
            dQty = getQty(_stgType);
            // Both helpers parse box text with Double.Parse, which throws on empty or non-numeric
            // text, and both truncate. A 150-contract position at 33% gives 49; one contract at
            // 50% gives 0, which is reported as mainProcessError17.
            dPrice = getPrice(_stgType);

            // Zero also comes back when the side is neither Buy nor Sell, because getPrice prices
            // only those two.
            if(dQty == 0 || dPrice == 0)
            {
                Log = Str.mainProcessError17;
                return 0;
            }


            // The order side is the opposite of the position side.
            if (GlobalConst.g_Position.Side.Equals("Buy"))
            {
                selectType = "Sell";
            }
            else if (GlobalConst.g_Position.Side.Equals("Sell"))
            {
                selectType = "Buy";
            }
            else
            {
                return 0;
            }





            //------------------------------------------
            // Bitmex API 로 정리하기
            //------------------------------------------
            CytaLor.marketApi.bmApiControll bmApiObj = new CytaLor.marketApi.bmApiControll();
                // Failure is detected as in StopLoss: quotes are stripped and any "error:" text
                // counts as failure. With reTryCnt 0 or less, iErrStart stays 0, so Log gets the
                // empty response and 0 is returned.
                for (int i = 0; i < reTryCnt; i++)
                {
                    // Price and quantity go out as strings of whole numbers, since both helpers
                    // truncate.
                    errorLog = bmApiObj.LimitOrders(dPrice.ToString(), dQty.ToString(), selectType, 1, _OrderText);
                    errorLog = errorLog.Replace("\"", "");

                    //오류 위치찾기
                    iErrStart = errorLog.IndexOf("error:");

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
                Log = errorLog;
                rtnValue = 0;
            }
            else
            {
                // The summary reads side, price and orderQty from the response.
                Log = "(" + CommonFunc.getLogPrice("side", errorLog) + "," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("orderQty", errorLog) + ")";
                rtnValue = 1;
            }

            return rtnValue;
        }


        public int setPartProfitBY(int reTryCnt, ref String Log)
        {
            String errorLog = "";
            String selectType = "";
            int rtnValue = 0;
            double dQty = 0;
            double dPrice = 0;
            bool isResult = false;


            //전략 21, 22
            if (_frm.radioStrategy1.Checked)
            {
                _stgType = 0;
            }
            else
            {
                _stgType = 1;
            }


            //수량과 가격을 구한다
            dQty = getQty(_stgType);
            dPrice = getPrice(_stgType);

            if (dQty == 0 || dPrice == 0)
            {
                Log = Str.mainProcessError17;
                return 0;
            }


            if (GlobalConst.g_Position.Side.Equals("Buy"))
            {
                selectType = "Sell";
            }
            else if (GlobalConst.g_Position.Side.Equals("Sell"))
            {
                selectType = "Buy";
            }
            else
            {
                return 0;
            }





            //------------------------------------------
            // Bybit API 로 정리하기
            //------------------------------------------
            for (int i = 0; i < reTryCnt; i++)
            {
                // A limit order at dPrice. With reTryCnt 0 or less, isResult stays false and Log
                // gets the empty errorLog.
                isResult = CytaLor.marketApi.bybitApi.setOrder(selectType, dQty.ToString(), "Limit", dPrice, 0, ref errorLog);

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
                Log = errorLog;
                rtnValue = 0;
            }
            else
            {
                // The quantity field is read as qty here, not orderQty.
                Log = "(" + CommonFunc.getLogPrice("side", errorLog) + "," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("qty", errorLog) + ")";
                rtnValue = 1;
            }

            return rtnValue;
        }


        public int setPartProfitUP(int reTryCnt, ref String Log)
        {
            String errorLog = "";
            int rtnValue = 0;
            double dQty = 0;
            double dPrice = 0;
            bool isResult = false;


            //전략 21, 22
            if (_frm.radioStrategy1.Checked)
            {
                _stgType = 0;
            }
            else
            {
                _stgType = 1;
            }


            //수량과 가격을 구한다
            dQty = getQtyUpbit(_stgType);
            dPrice = getPrice(_stgType);

            if (dQty == 0 || dPrice == 0)
            {
                Log = Str.mainProcessError17;
                return 0;
            }


            // Only a Buy position can be sold here; any other side returns 0 without writing Log.
            if (!GlobalConst.g_Position.Side.Equals("Buy"))
            {
                return 0;
            }





            //------------------------------------------
            // Upbit API 로 정리하기
            //------------------------------------------
            for (int i = 0; i < reTryCnt; i++)
            {
                // A limit sell of the fractional volume at the whole-number price from getPrice.
                isResult = CytaLor.marketApi.upbitApi.Http_orderUpbit("판매", "limit", dQty, dPrice, ref errorLog);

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
                Log = errorLog;
                rtnValue = 0;
            }
            else
            {
                // The summary is always labelled Sell and reads price and volume from the
                // response.
                Log = "(Sell," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("volume", errorLog) + ")";
                rtnValue = 1;
            }

            return rtnValue;
        }







        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Oscillator 전략 신호 부분 익절 매도 - 비트멕스
        ///////////////////////////////////////////////////////////////////////////////////////////////
        public int setPartProfitOsciBM(int reTryCnt, ref String Log)
        {
            String errorLog = "";
            String selectType = "";
            int rtnValue = 0;
            int iErrStart = 0;
            double dQty = 0;


            //수량을 구한다
            dQty = getQty(1);

            if (dQty == 0)
            {
                Log = Str.mainProcessError1;
                return 0;
            }


            if (GlobalConst.g_Position.Side.Equals("Buy"))
            {
                selectType = "Sell";
            }
            else if (GlobalConst.g_Position.Side.Equals("Sell"))
            {
                selectType = "Buy";
            }
            else
            {
                return 0;
            }





            //------------------------------------------
            // Bitmex API 로 정리하기
            //------------------------------------------
            CytaLor.marketApi.bmApiControll bmApiObj = new CytaLor.marketApi.bmApiControll();
                for (int i = 0; i < reTryCnt; i++)
                {
                    // A market order for the truncated quantity. Failure detection and the
                    // empty-Log case for reTryCnt 0 or less work as in setPartProfitBM.
                    errorLog = bmApiObj.MarketOrders(selectType, dQty.ToString(), _OrderText);
                    errorLog = errorLog.Replace("\"", "");

                    //오류 위치찾기
                    iErrStart = errorLog.IndexOf("error:");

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
                Log = errorLog;
                rtnValue = 0;
            }
            else
            {
                Log = "(" + CommonFunc.getLogPrice("side", errorLog) + "," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("orderQty", errorLog) + ")";
                rtnValue = 1;
            }

            return rtnValue;
        }


        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Oscillator 전략 신호 부분 익절 매도 - 바이빗
        ///////////////////////////////////////////////////////////////////////////////////////////////
        public int setPartProfitOsciBY(int reTryCnt, ref String Log)
        {
            String errorLog = "";
            String selectType = "";
            int rtnValue = 0;
            double dQty = 0;
            bool isResult = false;


            //수량을 구한다
            dQty = getQty(1);

            if (dQty == 0)
            {
                Log = Str.mainProcessError1;
                return 0;
            }


            if (GlobalConst.g_Position.Side.Equals("Buy"))
            {
                selectType = "Sell";
            }
            else if (GlobalConst.g_Position.Side.Equals("Sell"))
            {
                selectType = "Buy";
            }
            else
            {
                return 0;
            }





            //------------------------------------------
            // Bybit API 로 정리하기
            //------------------------------------------
            for (int i = 0; i < reTryCnt; i++)
            {
                // This setOrder call passes only side and quantity, without the order type and
                // price given in setPartProfitBY.
                isResult = CytaLor.marketApi.bybitApi.setOrder(selectType, dQty.ToString(), ref errorLog);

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
                Log = errorLog;
                rtnValue = 0;
            }
            else
            {
                Log = "(" + CommonFunc.getLogPrice("side", errorLog) + "," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("qty", errorLog) + ")";
                rtnValue = 1;
            }

            return rtnValue;
        }



        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Oscillator 전략 신호 부분 익절 매도 - 업비트
        ///////////////////////////////////////////////////////////////////////////////////////////////
        public int setPartProfitOsciUP(int reTryCnt, ref String Log)
        {
            String errorLog = "";
            int rtnValue = 0;
            double dQty = 0;
            bool isResult = false;


            //수량을 구한다
            dQty = getQtyUpbit(1);

            // Because getQtyUpbit keeps fractions, 0 here means an empty position or a 0
            // percentage, not a small amount rounded down.
            if (dQty == 0)
            {
                Log = Str.mainProcessError1;
                return 0;
            }


            if (!GlobalConst.g_Position.Side.Equals("Buy"))
            {
                return 0;
            }





            //------------------------------------------
            // Upbit API 로 정리하기
            //------------------------------------------
            for (int i = 0; i < reTryCnt; i++)
            {
                // A market sell of the fractional volume with price 0, the same call shape
                // SetStopLossUP uses for a full exit.
                isResult = CytaLor.marketApi.upbitApi.Http_orderUpbit("판매", "market", dQty, 0, ref errorLog);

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
                Log = errorLog;
                rtnValue = 0;
            }
            else
            {
                Log = "(Sell," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.mainProcessError18 + ":" + CommonFunc.getLogPrice("volume", errorLog) + ")";
                rtnValue = 1;
            }

            return rtnValue;
        }






        ///////////////////////////////////////////////////////////////
        //공통 함수
        ///////////////////////////////////////////////////////////////
        private double getPrice(int stgType)
        {
            // stgType 0 reads txtStProfitPrice and 1 reads txtProfitPrice. A Buy position adds the
            // offset to avgEntryPrice and a Sell position subtracts it. Any other stgType or side
            // returns 0, which callers treat as no price.
            double dPrice = 0;


            //익절가
            if (stgType == 0)
            {
                if (GlobalConst.g_Position.Side.Equals("Buy"))
                {
                    dPrice = GlobalConst.g_Position.avgEntryPrice + Double.Parse(_frm.txtStProfitPrice.Text);
                }
                else if (GlobalConst.g_Position.Side.Equals("Sell"))
                {
                    dPrice = GlobalConst.g_Position.avgEntryPrice - Double.Parse(_frm.txtStProfitPrice.Text);
                }
            }
            else if (stgType == 1)
            {
                if (GlobalConst.g_Position.Side.Equals("Buy"))
                {
                    dPrice = GlobalConst.g_Position.avgEntryPrice + Double.Parse(_frm.txtProfitPrice.Text);
                }
                else if (GlobalConst.g_Position.Side.Equals("Sell"))
                {
                    dPrice = GlobalConst.g_Position.avgEntryPrice - Double.Parse(_frm.txtProfitPrice.Text);
                }
            }

            // Example: an entry of 30,000.5 plus 250 gives 30,250.5, returned as 30,250.
            return (int)dPrice;
        }


        private int getQty(int stgType)
        {
            double dQty = 0;


            //익절 수량
            if (stgType == 0)
            {
                // stgType 0 reads txtStProfitQty and 1 reads txtProfitQty as a percentage of the
                // absolute size; a signed -200 at 25% gives 50. Any other stgType gives 0.
                dQty = Math.Abs(GlobalConst.g_Position.currentQty) * (Double.Parse(_frm.txtStProfitQty.Text) / 100);
            }
            else if (stgType == 1)
            {
                dQty = Math.Abs(GlobalConst.g_Position.currentQty) * (Double.Parse(_frm.txtProfitQty.Text) / 100);
            }

            // The int cast drops any fraction; apart from this, the method matches getQtyUpbit.
            return (int)dQty;
        }


        private double getQtyUpbit(int stgType)
        {
            double dQty = 0;


            //익절 수량
            if (stgType == 0)
            {
                dQty = Math.Abs(GlobalConst.g_Position.currentQty) * (Double.Parse(_frm.txtStProfitQty.Text) / 100);
            }
            else if (stgType == 1)
            {
                dQty = Math.Abs(GlobalConst.g_Position.currentQty) * (Double.Parse(_frm.txtProfitQty.Text) / 100);
            }

            // Returned unrounded, so the Upbit volume carries whatever decimals the product has.
            return dQty;
        }
    }
}
