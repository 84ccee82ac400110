/*
 * Runs a bar-by-bar long/short backtest with leverage over indicator and price tables held in
 * static fields, and writes each trade to the form's list view and summary. setInitBackTest and
 * setStartCurrentTime prepare the state, EnterProcess or noEnterProcess handles one bar, and
 * setStartCurrentTimeUP moves g_nowDate on by one bar. A direction found on one bar is kept in
 * g_Signal and acted on at the next call, at the open price. setPosition opens or closes
 * g_PositionBT and StoplossChk closes it at a stop. The return codes report stops (2), liquidation
 * (10) and a missing open price (-1).
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;

namespace CytaLor.backTest
{
    /// <summary>
    /// All backtest state lives in static fields, so every instance shares one position, one signal
    /// and one set of tables; an instance only adds the form it writes to.
    /// </summary>
    class backTestControll
    {
        /// <summary>
        /// The single simulated position together with the account balance, the win and loss
        /// counts, the partial take-profit data and the stop-loss settings. The sign of currentQty
        /// gives the side: above zero is long, below zero is short, and zero is flat. enterBit
        /// holds the value from Calc.GetDollerToBit at entry, and every close scales its profit
        /// rate on it.
        /// </summary>
        public struct MYPOSITIONBACKTEST
        {
            /// <summary>
            /// True from an open in setPosition until a close or a stop.
            /// </summary>
            public bool EnterMargin;
            public double currentQty;       //주문 통화 금액
            public double avgEntryPrice;    //주문 진입 가격
            public double marginCallPrice;  //청산 가격
            public Int32 leverageType;      //레버리지 타입
            public Int32 leverageBuy;         //레버리지 배수
            public Int32 leverageSell;         //레버리지 배수
            public double tradeFee;       //수수료
            public Int32 enterQtyType;      //진입금액 Type(0 : BTC, 1 : % , 2: 고정 $ )
            public Int32 BuyQty;            //롱포지션 가격
            public Int32 SellQty;           //숏포지션 가격
            public double enterBit;       //진입금액
            public double totalBit;       //남아 있는 코인의 양
            public Int32 victoryUp;         //이긴 횟수
            public Int32 victoryDown;       //진 횟수
            /// <summary>
            /// Set to 0 on open and on a stop, and to 1 on a normal close in setPosition.
            /// </summary>
            public Int32 partProfit;        //부분익절 플래그
            public double partProfitPrice; //부분익절 플래그
            public Int32 partProfitQty;     //부분익절 플래그
            public double partProfitRate;    //부분익절 플래그
            public double partOsciFast;    //부분익절 Osci.Fast
            public DateTime partProfitTime;        //부분익절 연산

            /// <summary>
            /// 0 turns the stop check off, and StoplossChk then returns 0 at once.
            /// </summary>
            public Int32 useStoploss; //손절 체크
            public Int32 stoplossType; // 0 = 진입가격에서 몇 % , 1 = 손실 , 2 = 번멤 가격에서 m$만큼 차이
            public double stoplossValue; //손절 해당하는 값

            /// <summary>
            /// Bar time of the last open or close, which StoplossChk compares with g_nowDate; a
            /// stop sets it to the wall-clock time instead.
            /// </summary>
            public DateTime InputTime;
        }

        /// <summary>
        /// Time of the bar being processed; every price and indicator lookup uses it, moved by
        /// addTime hours where one is given.
        /// </summary>
        static DateTime g_nowDate;
        Form1 frm;
        /// <summary>
        /// Indicator table; getTrendSignalChk takes the index of its Result or wt1/wt2 column from
        /// here.
        /// </summary>
        public static DataTable g_Table;
        public static DataTable g_TableLow;                 // 현재 캔들 폭 범위
        public static DataTable g_TableOsci;                // 시간봉 오시레이터 타임 테이블
        /// <summary>
        /// Both views are searched with Find by a bar time, so they must be sorted on that time
        /// column. g_Dv serves the indicator values and the current-bar prices, and g_DvLow serves
        /// the prices read when addTime is not zero.
        /// </summary>
        public static DataView g_Dv;       //기존 인덱스 테이블
        public static DataView g_DvLow;       //기존 인덱스 테이블
        /// <summary>
        /// Pending direction carried from one bar to the next: a nonzero value from
        /// getTrendSignalChk means act on it at the next bar's open, and 0 means nothing is
        /// pending.
        /// </summary>
        static int g_Signal;                 // 진입 확인 플래그
        

        /// <summary>
        /// Struct fields are changed in place here, and the profit.* calls receive it by ref so
        /// they can change it as well.
        /// </summary>
        public static MYPOSITIONBACKTEST g_PositionBT;


        public backTestControll(Form1 frm)
        {
            this.frm = frm;

        }

        //진입
        public int EnterProcess(int stgType , DateTime firstStime, DateTime firstEndTime, string inTimeType, int inIndiLenght, int addTime)
        {
            // Handles one bar when entries are allowed. The order is: partial take-profit for the
            // chosen strategy, then the stop check, then acting on the signal stored at the
            // previous bar, then storing a new signal. Returns 2 after a stop or when the pending
            // signal only closes the position, 10 on liquidation, -1 when the new entry finds no
            // open price, 1 when a new signal is stored, and 0 otherwise.
            int nRtn = 0;
            int nProfitRtn = 0;
            int nTrend = 0;
            int nPositSignal = 0;

            // Strategy 0 uses the ST take-profit fields and strategy 1 uses the WT ones. When the
            // profit call returns 1, the partial take-profit data it wrote into g_PositionBT is
            // logged.
            if (frm.chkSTProfitUse.Checked && stgType == 0)
            {

                nProfitRtn = profit.StProfitState(ref g_PositionBT, inTimeType, g_Table, g_nowDate, double.Parse(frm.txtStProfitPrice.Text), double.Parse(frm.txtStProfitQty.Text));
                if (nProfitRtn == 1)
                {
                    setPostionprofitListview();

                }

            }
            else if (frm.chkWTProfitUse.Checked && stgType == 1)
            {
                // radStg2ProfitType1 chooses between the two WT take-profit calls, and only the
                // second one also receives the bar type.
                if (frm.radStg2ProfitType1.Checked)
                {
                    nProfitRtn = profit.WTProfitState(ref g_PositionBT, g_Table, g_TableOsci, g_nowDate, double.Parse(frm.txtProfitPrice.Text), double.Parse(frm.txtProfitQty.Text), double.Parse(frm.txtOciObOs.Text));
                }
                else
                {
                    nProfitRtn = profit.WTProfitState2(ref g_PositionBT, inTimeType, g_Table, g_TableOsci, g_nowDate, double.Parse(frm.txtProfitPrice.Text), double.Parse(frm.txtProfitQty.Text), double.Parse(frm.txtOciObOs.Text));
                }

                if (nProfitRtn == 1)
                {

                    setPostionprofitListview();
                }

            }



            // A stop or a liquidation ends the bar here, so a pending signal is never acted on at
            // the bar where the position was stopped out.
            nRtn = StoplossChk(inTimeType); // 0 에러 없음 , 1 손절, 2 강제청산

            if (nRtn == 1 || nRtn == 2)
            {
                if (nRtn == 1)
                {
                    return 2; // 손절
                }
                else
                {
                    return 10;
                }//청산

            }
            
            else
            {
                //신호

                
                nPositSignal = getSignal();

                // The pending signal came from the previous bar, and the held position is first
                // closed at this bar's open.
                if (nPositSignal != 0)
                {
                    //포지션 진입 或 포지션 추가
                    nRtn = setPostionClearListview(addTime);

                    // setPostionClearListview only logs the projected close. A result of 10 means
                    // that close would leave 0.0001 or less, and the run ends before the position
                    // changes.
                    if (nRtn == 10)
                    {
                        //강제 청산
                        return 10;
                    }

                    // Closes the position and applies the fee and the profit to totalBit; positype
                    // has no effect on a close.
                    setPosition(stgType, 1, getSignal(), addTime);

                    // A reverse entry happens only when this bar's trend is nonzero and differs
                    // from the pending signal. Otherwise the method returns 2 and the position
                    // stays closed.
                    nTrend = getTrendSignalChk(stgType); 
                    if (nTrend == 0 || nTrend == nPositSignal)
                    {
                        return 2;
                    }

                    // Opens in the pending direction at this bar's open; false means no open price
                    // was found for that time.
                    if (!setPosition(stgType, 0, nPositSignal, addTime))
                    {
                        return -1;
                    }
                    if (g_PositionBT.currentQty > 0)
                    {
                        frm.SetListView1("Buy", g_PositionBT.avgEntryPrice.ToString(), "0", g_PositionBT.totalBit.ToString(), g_PositionBT.InputTime.ToString(), g_PositionBT.leverageBuy);

                    }
                    else
                    {
                        frm.SetListView1("Sell", g_PositionBT.avgEntryPrice.ToString(), "0", g_PositionBT.totalBit.ToString(), g_PositionBT.InputTime.ToString(), g_PositionBT.leverageSell);

                    }

                }

                // The trend is read again so that this bar's direction is stored for the next
                // call.
                nTrend = getTrendSignalChk(stgType);
                if (nTrend == 0)
                {
                    //추세 없음
                    setSignal(0);//추세없음
                    return 0;
                }
                else
                {
                    // For strategy 0, a trend that matches the held side stores nothing and keeps
                    // the old g_Signal. Strategy 1 stores any nonzero trend.
                    if ((stgType == 0 && g_PositionBT.currentQty > 0) && nTrend == 1)
                    {
                        //전략 1일때 long 포지션인데 추세가 같으면 넘김
                        return 0;
                    }
                    if ((stgType == 0 && g_PositionBT.currentQty < 0) && nTrend == -1)
                    {
                        //전략 1일때 Short 포지션인데 추세가 같으면 넘김
                        return 0;
                    }

                    setSignal(nTrend);
                    return 1;
                }

            }
        }

        //손절 체크
        public int noEnterProcess(int stgType, DateTime firstStime, DateTime firstEndTime, string inTimeType, int inIndiLenght, int addTime)
        {
            // Handles a bar on which the pending signal is acted on only by opening through
            // setPosition, with no close step. Afterwards a trend against the new position is
            // stored. Returns -1 when there is no open price, 10 when the quantity is under 1 in
            // size, 1 when nothing was pending and a new trend is stored, and 0 otherwise.
            int nRtn = 0;

            if (getSignal() != 0) //가진 추세가 있는 경우
            {
                if (!setPosition(stgType, 0, getSignal(), addTime))
                {
                    return -1;
                }
                // A quantity under 1 in either direction counts as no usable position and returns
                // 10 after the open has already been written.
                if (Math.Abs(g_PositionBT.currentQty) < 1)
                {
                    return 10;
                }
                if (g_PositionBT.currentQty > 0)
                {
                    frm.SetListView1("Buy", g_PositionBT.avgEntryPrice.ToString(), "0", g_PositionBT.totalBit.ToString(), g_PositionBT.InputTime.ToString(), g_PositionBT.leverageBuy);
                }
                else if (g_PositionBT.currentQty < 0)
                {
                    frm.SetListView1("Sell", g_PositionBT.avgEntryPrice.ToString(), "0", g_PositionBT.totalBit.ToString(), g_PositionBT.InputTime.ToString(), g_PositionBT.leverageSell);

                }

                nRtn = getTrendSignalChk(stgType);
                if (nRtn != 0)
                {
                    // Only a trend against the new position is stored; the same direction leaves
                    // g_Signal as it was, and a flat trend clears it.
                    if ((g_PositionBT.currentQty > 0 && nRtn == -1) || (g_PositionBT.currentQty < 0 && nRtn == 1))
                    {
                        setSignal(nRtn);
                    }

                }
                else
                {
                    setSignal(0);//추세없음
                }

                return 0;

            }
            else
            {
                //추세 없음
                nRtn = getTrendSignalChk(stgType);
                if (nRtn == 0)
                {
                    return 0;
                }
            }

            setSignal(nRtn);

            return 1;
        }



        //마이포지션 setter v
        private bool setPosition(int stgType, int inType, int positype, int addTime)
        {
            // Opens the position when inType is 0 and closes it for any other inType, at the open
            // price of the bar at g_nowDate, or addTime hours later read from g_DvLow. Both paths
            // charge the fee on the position's value and cut totalBit to four decimals, so
            // 0.123456 becomes 0.1234. Returns false only when an open finds no price.
            string nowPrice = "0";
            double smultRate = 0.0;
            double sProfitPrice = 0.0;
            double calctotal = 0.0;

            DateTime nowtime = DateTime.Now;

            if (inType == 0)
            {
                if (addTime == 0)
                {

                    nowtime = g_nowDate;
                    nowPrice = getPriceFromLowtable(0, "openPrice", nowtime).ToString();
                }
                else
                {
                    nowtime = g_nowDate.AddHours(addTime);
                    nowPrice = getPriceFromLowtable(1, "openPrice", nowtime).ToString();
                }
                // getPriceFromLowtable returns 0 for a missing column or row, so 0 here means
                // there is no price.
                if (nowPrice == "" || nowPrice == "0")
                    return false;

                g_PositionBT.EnterMargin = true;
                g_PositionBT.avgEntryPrice = double.Parse(nowPrice);

                g_PositionBT.InputTime = nowtime;
                
                g_PositionBT.partProfit = 0;
                g_PositionBT.partProfitPrice = 0;
                g_PositionBT.partProfitQty = 0;
                g_PositionBT.partProfitRate = 0;
                g_PositionBT.partProfitTime = DateTime.Now;

                // The oscillator is read at g_nowDate even when addTime moves the price lookup to
                // a later time.
                if (stgType == 1)
                {
                    g_PositionBT.partOsciFast = profit.getOcsilaterValue(g_TableOsci, g_nowDate);
                }
                else
                {
                    g_PositionBT.partOsciFast = 0;
                }


                // positype 1 opens long with a positive quantity. Any other value opens short, and
                // the amount is negated so that its sign marks the side.
                if (positype == 1)
                {
                    g_PositionBT.currentQty = BTCalc.BtEnterQtyUSD(double.Parse(nowPrice), g_PositionBT.totalBit, "Buy"
                               , g_PositionBT.leverageBuy, g_PositionBT.leverageSell
                               , g_PositionBT.enterQtyType, g_PositionBT.BuyQty, g_PositionBT.SellQty, g_PositionBT.leverageType);
                }
                else
                {
                    g_PositionBT.currentQty = BTCalc.BtEnterQtyUSD(double.Parse(nowPrice), g_PositionBT.totalBit, "Sell",
                                g_PositionBT.leverageBuy, g_PositionBT.leverageSell
                                , g_PositionBT.enterQtyType, g_PositionBT.BuyQty, g_PositionBT.SellQty, g_PositionBT.leverageType) * -1;
                }

                double doller;

                // The entry fee is charged on the position's value at the entry price and taken
                // from the balance at once, before any profit is known.
                doller = Calc.GetDollerToBit(Math.Abs(g_PositionBT.currentQty), double.Parse(nowPrice));
                calctotal = Calc.geFeePrice(doller, g_PositionBT.tradeFee);

                
                calctotal = g_PositionBT.totalBit - calctotal;
         

                g_PositionBT.totalBit = calctotal;

                g_PositionBT.totalBit = Math.Truncate(g_PositionBT.totalBit * 10000) / 10000;
                // enterBit keeps the value before the fee; closes and stops both scale their
                // profit rate on it.
                g_PositionBT.enterBit = doller;

                //청산가격 측정, BACKTEST
                if(g_PositionBT.currentQty > 0)
                    g_PositionBT.marginCallPrice = BTCalc.getMarginCallPrice(g_PositionBT.leverageType, g_PositionBT.avgEntryPrice, g_PositionBT.currentQty, g_PositionBT.leverageBuy, g_PositionBT.totalBit);
                else
                    g_PositionBT.marginCallPrice = BTCalc.getMarginCallPrice(g_PositionBT.leverageType, g_PositionBT.avgEntryPrice, g_PositionBT.currentQty, g_PositionBT.leverageSell, g_PositionBT.totalBit);
                // 청산가격 end

            }
            else
            {
                if (addTime == 0)
                {
                    nowtime = g_nowDate;
                    nowPrice = getPriceFromLowtable(0, "openPrice", nowtime).ToString();
                }
                else
                {
                    nowtime = g_nowDate.AddHours(addTime);
                    nowPrice = getPriceFromLowtable(1, "openPrice", nowtime).ToString();
                }
                // getlossprofitPer turns the current price, the entry price and the signed
                // quantity into a percent, and sProfitPrice applies it to enterBit. For example,
                // an enterBit of 0.5 at 4 percent gives 0.02.
                smultRate = Calc.getlossprofitPer(double.Parse(nowPrice), g_PositionBT.avgEntryPrice, g_PositionBT.currentQty);
                sProfitPrice = g_PositionBT.enterBit * (smultRate / 100);

                double doller;

                // The exit fee is computed on the value at the exit price and taken from the
                // balance before the profit is added.
                doller = Calc.GetDollerToBit(Math.Abs(g_PositionBT.currentQty), double.Parse(nowPrice));



                calctotal = Calc.geFeePrice(doller, g_PositionBT.tradeFee);

                
                calctotal = g_PositionBT.totalBit - calctotal;

                g_PositionBT.totalBit = calctotal;
                g_PositionBT.totalBit = Math.Truncate(g_PositionBT.totalBit * 10000) / 10000;



                g_PositionBT.EnterMargin = false;
                g_PositionBT.avgEntryPrice = 0;

                g_PositionBT.InputTime = nowtime;
                
                g_PositionBT.marginCallPrice = 0;

                g_PositionBT.currentQty = 0;

                // The profit is added after the truncation, so this sum is not cut to four
                // decimals.
                g_PositionBT.totalBit = g_PositionBT.totalBit + sProfitPrice;
                g_PositionBT.enterBit = 0;

                // A normal close leaves partProfit at 1, while an open and a stop set it to 0.
                g_PositionBT.partProfit = 1;
                g_PositionBT.partProfitPrice = 0;
                g_PositionBT.partProfitQty = 0;
                g_PositionBT.partProfitRate = 0;
                g_PositionBT.partOsciFast = 0;
                g_PositionBT.partProfitTime = DateTime.Now;

                // A rate of exactly 0 counts as neither a win nor a loss.
                if (smultRate > 0)
                {
                    g_PositionBT.victoryUp += 1;
                }
                else if (smultRate < 0)
                {
                    g_PositionBT.victoryDown += 1;
                }
            }



            return true;

        }
        private int StoplossChk(string InTimeType)
        {
            // Closes the position when BTstoploss.getstopLossChk reports that the bar's extreme
            // price reached the stop. Returns 0 when stops are off, the position is flat or the
            // stop was not hit, 1 on a stop, and 2 when the balance left is 0.0001 or less. The
            // loss is booked at the stop's own rate, not at the extreme price.
            int nRtn = 0;
            string nowprice = "0";

            double smultRate = 0.0;
            double sProfitPrice = 0.0;
            double calcToal = 0.0;

            DateTime inTime = g_nowDate;

            if (g_PositionBT.useStoploss == 0)
                return nRtn;


            // After the entry bar, the previous bar is checked, one bar length back; for example,
            // 4Hour at 12:00 checks the 08:00 bar. On the entry bar, and for an unknown bar type,
            // g_nowDate is used as it is.
            if (DateTime.Compare(g_nowDate, g_PositionBT.InputTime) > 0)
            {
                if (InTimeType == "1Min")
                {
                    inTime = inTime.AddMinutes(-1);
                }
                else if (InTimeType == "5Min")
                {
                    inTime = inTime.AddMinutes(-5);
                }
                else if (InTimeType == "1Hour")
                {
                    inTime = inTime.AddHours(-1);
                }
                else if (InTimeType == "4Hour")
                {
                    inTime = inTime.AddHours(-4);
                }
                else if (InTimeType == "12Hour")
                {
                    inTime = inTime.AddHours(-12);
                }
                else if (InTimeType == "1Day")
                {
                    inTime = inTime.AddDays(-1);
                }
            }

            // A long is tested against the bar's low and a short against its high, both read from
            // g_Dv.
            if (g_PositionBT.currentQty > 0)
            {
                //lowPrice 검사


                nowprice = getPriceFromLowtable(0, "lowPrice", inTime).ToString(); ;



            }
            else if (g_PositionBT.currentQty < 0)
            {
                //highPrice 검사

                nowprice = getPriceFromLowtable(0, "highPrice", inTime).ToString(); ;

            }
            else
            {
                //예외처리
                return nRtn;
            }

            if (BTstoploss.getstopLossChk(g_PositionBT.avgEntryPrice, double.Parse(nowprice), g_PositionBT.currentQty, g_PositionBT.stoplossValue, g_PositionBT.stoplossType, g_PositionBT.marginCallPrice))
            {
                //손절가 도달하여서 총 가진 코인개수에서 손실율을 차감하여야함(배팅한 금액, 남은 금액 둘다 변경)


                if (g_PositionBT.stoplossType == 0)
                {
                    smultRate = Calc.getNormalPer(g_PositionBT.avgEntryPrice, g_PositionBT.stoplossValue);
                    smultRate = Math.Truncate(smultRate * 1000) / 1000;
                    smultRate *= 100;
                    smultRate *= -1;
                }
                else if (g_PositionBT.stoplossType == 1)
                {
                    // Type 1: stoplossValue is the loss percent itself, so 5 becomes -5.
                    smultRate = g_PositionBT.stoplossValue * (double.Parse("-1"));
                }
                else if (g_PositionBT.stoplossType == 2)
                {
                    // Type 2: the stop lies stoplossValue above the margin call price for a long
                    // and below it for a short. The rate comes from the entry price and its
                    // distance to that stop, and is then forced negative.
                    if (g_PositionBT.currentQty > 0)
                    {
                        smultRate = Calc.getNormalPer(g_PositionBT.avgEntryPrice, g_PositionBT.avgEntryPrice - (g_PositionBT.marginCallPrice + g_PositionBT.stoplossValue));

                    }
                    else
                    {
                        smultRate = Calc.getNormalPer(g_PositionBT.avgEntryPrice, g_PositionBT.avgEntryPrice - (g_PositionBT.marginCallPrice - g_PositionBT.stoplossValue));
                    }

                    smultRate *= 100;
                    if (smultRate > 0)
                        smultRate *= -1;

                }

                // Cut to three decimals, so -5.12345 becomes -5.123. It is then applied to
                // enterBit, and the new balance is cut to four decimals.
                smultRate = Math.Truncate(smultRate * 1000) / 1000;


                sProfitPrice = g_PositionBT.enterBit * (smultRate / 100);


                calcToal = g_PositionBT.totalBit + sProfitPrice;

                calcToal = Math.Truncate(calcToal * 10000) / 10000;

                //손절 계산 종료

                //손절가격 코드 표시 변경
                double stoplossResultPrice = 0;

               
                // The stop price shown in the list is worked out for each type; only the type 1
                // price comes from the rate.
                if (g_PositionBT.stoplossType == 0)
                {
                    if (g_PositionBT.currentQty > 0)
                    {
                        stoplossResultPrice = g_PositionBT.avgEntryPrice - g_PositionBT.stoplossValue;

                    }
                    else
                    {
                        stoplossResultPrice = g_PositionBT.avgEntryPrice + g_PositionBT.stoplossValue;

                    }
                }
                else if (g_PositionBT.stoplossType == 1)
                {
                    stoplossResultPrice = Calc.getPriceFromPer(g_PositionBT.currentQty, g_PositionBT.avgEntryPrice, (smultRate/100));

                }
                else if (g_PositionBT.stoplossType == 2)
                {
                    if (g_PositionBT.currentQty > 0)
                    {
                        stoplossResultPrice = g_PositionBT.marginCallPrice + g_PositionBT.stoplossValue;

                    }
                    else
                    {
                        stoplossResultPrice = g_PositionBT.marginCallPrice - g_PositionBT.stoplossValue;
                    }
                }

                if(g_PositionBT.currentQty > 0)
                    frm.SetListView1("stoploss", stoplossResultPrice.ToString(), smultRate.ToString(), calcToal.ToString(), inTime.ToString(), g_PositionBT.leverageBuy);
                else
                    frm.SetListView1("stoploss", stoplossResultPrice.ToString(), smultRate.ToString(), calcToal.ToString(), inTime.ToString(), g_PositionBT.leverageSell);

                // The counts are shown with this stop already counted as a loss, because
                // victoryDown is only raised further down.
                double prefit = Calc.getTotalgainPer(double.Parse(frm.txtBtStartBit.Text), calcToal);

                frm.SetInfoDisplay(calcToal.ToString(), prefit.ToString() + " %", g_PositionBT.victoryUp.ToString(), (g_PositionBT.victoryDown + 1).ToString());


                g_PositionBT.EnterMargin = false;
                g_PositionBT.avgEntryPrice = 0;

                // A stop sets InputTime to the wall-clock time, unlike the bar time that
                // setPosition stores.
                g_PositionBT.InputTime =  DateTime.Now;

                g_PositionBT.marginCallPrice = 0;

                g_PositionBT.currentQty = 0;

                g_PositionBT.totalBit = calcToal;

                g_PositionBT.victoryDown += 1;

                g_PositionBT.partProfit = 0;
                g_PositionBT.partProfitPrice = 0;
                g_PositionBT.partProfitQty = 0;
                g_PositionBT.partProfitRate = 0;
                g_PositionBT.partProfitTime = DateTime.Now;

                nRtn = 1;

                // A balance of 0.0001 or less counts as wiped out.
                if (calcToal <= 0.0001)
                {
                    nRtn = 2;
                }

            }

            return nRtn;
        }

        //기존 포지션 청산 측정 함수
        public int setPostionClearListview(int addTime)
        {
            // Logs what closing the position at the open price would give, without changing
            // g_PositionBT; the close itself is done afterwards by setPosition with inType 1.
            // Returns 10 when the projected balance is 0.0001 or less, and 0 otherwise.
            int rtn2 = 0;

            string nowPrice = "0";

            DateTime nowtime;

            if (addTime == 0)
            {
                nowtime = g_nowDate;
                nowPrice = getPriceFromLowtable(0, "openPrice", nowtime).ToString();
            }
            else
            {
                nowtime = g_nowDate.AddHours(addTime);
                nowPrice = getPriceFromLowtable(1, "openPrice", nowtime).ToString();
            }


            double smultRate = Calc.getlossprofitPer(double.Parse(nowPrice), g_PositionBT.avgEntryPrice, g_PositionBT.currentQty);

            double sProfitPrice = g_PositionBT.enterBit * (smultRate / 100);


            double calcToal = g_PositionBT.totalBit + sProfitPrice;

            // Balances above 10000 keep two decimals and all others keep four, so 12345.6789
            // becomes 12345.67 and 1.234567 becomes 1.2345.
            if(calcToal > 10000)
            {
                calcToal = Math.Truncate(calcToal * 100) / 100;
            }
            else if(calcToal > 99999)
            {
                calcToal = Math.Truncate(calcToal * 10) / 10;
            }
            else
            {
                calcToal = Math.Truncate(calcToal * 10000) / 10000;
            }

            //청산다한 경우


            if (calcToal <= 0.0001)
            {
                // On liquidation the summary shows 0 and -100% and counts the trade as a loss.
                frm.SetListView1("liquidation", nowPrice, smultRate.ToString(), "0", nowtime.ToString(), 0);
                frm.SetInfoDisplay("0", "-100%", g_PositionBT.victoryUp.ToString(), (g_PositionBT.victoryDown + 1).ToString());

                return 10;


            }
            else
            {
                if (g_PositionBT.currentQty > 0)
                {
                    frm.SetListView1("clear", nowPrice, smultRate.ToString(), calcToal.ToString(), nowtime.ToString(), g_PositionBT.leverageBuy);
                }
                else
                {
                    frm.SetListView1("clear", nowPrice, smultRate.ToString(), calcToal.ToString(), nowtime.ToString(), g_PositionBT.leverageSell);
                }

            }
            //강제 청산 끝




            double prefit = Calc.getTotalgainPer(double.Parse(frm.txtBtStartBit.Text.ToString()), calcToal);

            // The counts are shown as if this close were already recorded, because setPosition
            // raises them afterwards. A rate of exactly 0 leaves the summary unchanged.
            if (smultRate > 0)
            {
                frm.SetInfoDisplay(calcToal.ToString(), prefit.ToString() + " %", (g_PositionBT.victoryUp + 1).ToString(), g_PositionBT.victoryDown.ToString());
            }
            else if (smultRate < 0)
            {
                frm.SetInfoDisplay(calcToal.ToString(), prefit.ToString() + " %", g_PositionBT.victoryUp.ToString(), (g_PositionBT.victoryDown + 1).ToString());
            }

            return rtn2;
        }

        //부분 익절 
        public void setPostionprofitListview()
        {
            // Logs the partial take-profit that a profit.* call stored in g_PositionBT; the
            // leverage column follows the held side.
            if (g_PositionBT.currentQty > 0)
            {
                frm.SetListView1("Profit", g_PositionBT.partProfitPrice.ToString(), g_PositionBT.partProfitRate.ToString(), g_PositionBT.totalBit.ToString(), g_PositionBT.partProfitTime.ToString(), g_PositionBT.leverageBuy);
            }
            else
            {
                frm.SetListView1("Profit", g_PositionBT.partProfitPrice.ToString(), g_PositionBT.partProfitRate.ToString(), g_PositionBT.totalBit.ToString(), g_PositionBT.partProfitTime.ToString(), g_PositionBT.leverageSell);
            }
        }

        public static void setStartCurrentTime(string InTimeType, ref DateTime inTime)
        {
            // Moves the start time before it becomes g_nowDate: one hour later for 4Hour, nine
            // hours later for 12Hour and 1Day, and unchanged for other types. The caller's
            // variable changes too, since it is passed by ref.
            if (InTimeType == "4Hour")
                inTime = inTime.AddHours(1);
            else if (InTimeType == "12Hour" || InTimeType == "1Day")
                inTime = inTime.AddHours(9);

                g_nowDate = inTime;

        }


        public static DateTime getEndCurrentTime(string InTimeType, DateTime inTime)
        {


            // Returns inTime unless it lies in the future. In that case it returns the current
            // time: cut to the hour for 1Hour, 4Hour and 12Hour (14:37 gives 14:00), set to 09:00
            // today for 1Day, and unchanged for other types.
            DateTime endTime = inTime;

            DateTime nowtime = DateTime.Now; // 현재 한국 시간


            if (DateTime.Compare(inTime, nowtime) <= 0)
            {

                endTime = inTime;
            }
            else
            {

                if (InTimeType.Equals("1Hour") ||
                   InTimeType.Equals("4Hour") ||
                   InTimeType.Equals("12Hour"))
                {
                    endTime = DateTime.Parse(nowtime.ToString("yyyy-MM-dd HH:00:00"));
                }
                else if (InTimeType.Equals("1Day"))
                {
                    endTime = DateTime.Parse(nowtime.ToString("yyyy-MM-dd 09:00:00"));
                }
                else // 그외 1분봉 또는 5분봉
                {
                    endTime = nowtime;

                }
            }

            return endTime;

        }


        public static void setStartCurrentTimeUP(string inTimeType)
        {
            // Advances g_nowDate by one bar of the given type; an unknown type leaves it
            // unchanged.
            if (inTimeType == "1Hour")
            {
                g_nowDate = g_nowDate.AddHours(1);
            }
            else if (inTimeType == "4Hour")
            {
                g_nowDate = g_nowDate.AddHours(4);
            }
            else if (inTimeType == "12Hour")
            {
                g_nowDate = g_nowDate.AddHours(12);
            }
            else if (inTimeType == "1Day")
            {
                g_nowDate = g_nowDate.AddDays(1);
            }
            else if (inTimeType == "1Min")
            {
                g_nowDate = g_nowDate.AddMinutes(1);
            }
            else if (inTimeType == "5Min")
            {
                g_nowDate = g_nowDate.AddMinutes(5);
            }
        }

        public static DateTime getStartCurrentTime()
        {
            return g_nowDate;
        }

        public static void setInitBackTest(double startBit, double feeRate, Int32 leverageType, Int32 leverageBuy, Int32 leverageSell, Int32 qtyType, Int32 QtyBuy, Int32 QtySell, Int32 useStoploss, Int32 stoplossType, double stopValue)
        {

            // Resets the pending signal and every position field for a new run. g_Table is cleared
            // and set to null, so it must be loaded again before the next bar is processed.
            // g_nowDate is set separately by setStartCurrentTime.
            if (g_Table != null)
                g_Table.Clear();
            g_Table = null;
            g_Signal = 0;

            g_PositionBT.EnterMargin = false;
            g_PositionBT.avgEntryPrice = 0;
            g_PositionBT.InputTime = DateTime.Now;
            g_PositionBT.leverageType = leverageType;      //레버리지 타입
            g_PositionBT.leverageBuy = leverageBuy;         //레버리지 배수
            g_PositionBT.leverageSell = leverageSell;         //레버리지 배수
            g_PositionBT.enterQtyType = qtyType;      //진입금액 Type(0 : BTC, 1 : % , 2: 고정 $ )
            g_PositionBT.BuyQty = QtyBuy;            //롱포지션 가격
            g_PositionBT.SellQty = QtySell;           //숏포지션 가격
            g_PositionBT.tradeFee = feeRate;       //수수료
            g_PositionBT.marginCallPrice = 0;  //청산 가격
            g_PositionBT.currentQty = 0;       //주문 통화 금액
            g_PositionBT.totalBit = startBit;       //남아 있는 코인의 양
            g_PositionBT.enterBit = 0;       //진입금액
            g_PositionBT.victoryUp = 0;         //이긴횟수
            g_PositionBT.victoryDown = 0;       //패횟수
            g_PositionBT.partProfit = 0;        //부분익절 플래그
            g_PositionBT.partProfitPrice = 0;        //부분익절 플래그
            g_PositionBT.partProfitQty = 0;        //부분익절 플래그
            g_PositionBT.partProfitRate = 0;        //부분익절 플래그
            g_PositionBT.partProfitTime = DateTime.Now; //부분익절 최소
            //손절 체크
            g_PositionBT.useStoploss = useStoploss;
            g_PositionBT.stoplossType = stoplossType;
            g_PositionBT.stoplossValue = stopValue;

        }

        private int getTrendSignalChk(int inType)
        {
            // Gives the direction on the current bar. Strategy 0 returns the integer in the Result
            // column as it stands. Strategy 1 returns 1 when wt1 crosses above wt2, -1 when it
            // crosses below, and 0 otherwise. A missing column gives 0.
            int nRtn = 0;
            int column = -1;
            int column2 = -1;


            if(inType == 0)
            {
                column = CommonFunc.DataTableColumnIndex(g_Table, "Result");
                
            }
            else if (inType == 1)
            {
                column = CommonFunc.DataTableColumnIndex(g_Table, "wt1");
                column2 = CommonFunc.DataTableColumnIndex(g_Table, "wt2");

            }


            if ((inType == 0 && column == -1) || (inType == 1 && (column == -1 || column2 == -1)))
            {
                return 0; //추세 없음
            }
            else
            {
                if (inType == 0)
                {
                    nRtn = g_Dv.Find(g_nowDate);

                    if (nRtn != -1)
                        nRtn = int.Parse(g_Dv[nRtn][column].ToString());
                }
                else
                {
                    nRtn = g_Dv.Find(g_nowDate);

                    if (nRtn != -1)
                    {
                        // Needs two bars before the current row, because the code reads nRtn - 2,
                        // and two after it. It returns 0 near the start and the end of the data.
                        if (nRtn < 2 || g_Dv.Count <= (nRtn + 2))
                            return 0;

                        double nBuff_1 = double.Parse(g_Dv[nRtn -1][column].ToString());
                        double nBuff2_1 = double.Parse(g_Dv[nRtn - 1][column2].ToString());

                        double nBuff = double.Parse(g_Dv[nRtn - 2][column].ToString());
                        double nBuff2 = double.Parse(g_Dv[nRtn - 2][column2].ToString());

                        double rBuff = double.Parse(g_Dv[nRtn][column].ToString());
                        double rBuff2 = double.Parse(g_Dv[nRtn][column2].ToString());

                        // Cross up: wt1 was at or under wt2 on the previous bar and is above it
                        // now. For example, -10 against -8 before and -5 against -7 now gives 1.
                        if (nBuff_1 <= nBuff2_1 && rBuff > rBuff2)
                        {

                            // When the lines were equal on the previous bar and wt1 was already
                            // above two bars back, wt1 only touched wt2, so no cross is reported.
                            if (nBuff_1 == nBuff2_1 && (nBuff > nBuff2 && rBuff > rBuff2))
                            {
                                nRtn = 0;
                            }
                            else
                            {
                                nRtn = 1;

                            }

                        }
                        else if (nBuff_1 >= nBuff2_1 && rBuff < rBuff2)
                        {

                            // Mirror case: equal lines on the previous bar with wt1 already below
                            // two bars back is a touch, not a cross down.
                            if (nBuff_1 == nBuff2_1 && (nBuff < nBuff2 && rBuff < rBuff2))
                            {
                                nRtn = 0;
                            }
                            else
                            {
                                nRtn = -1;
                            }

                        }
                        else
                        {
                            nRtn = 0;
                        }
                        
                    }
                }

            }

            return nRtn;
        }

        //현재 캔들의 저가 고가값 불러옴
        public static double getPriceFromLowtable2(DataTable Indt, DateTime inTime, string CandleTypeName)
        {
            // Scans Indt row by row for the first row whose first column parses to exactly inTime,
            // and returns that row's CandleTypeName value. The column index is taken from
            // g_TableLow and used on Indt. Returns 0 when the column or the row is missing.
            double rtn = 0;

            string temp = "";

            int column = CommonFunc.DataTableColumnIndex(g_TableLow, CandleTypeName);

            if (column == -1)
                return 0;


            for (int i = 0; i < Indt.Rows.Count; i++)
            {

                if (DateTime.Compare(inTime, DateTime.Parse(Indt.Rows[i][0].ToString())) == 0)
                {
                    temp = Indt.Rows[i][column].ToString();
                    break;
                }
            }
            if (temp != "")
            {
                rtn = double.Parse(temp);
            }
            return rtn;
        }
        //현재 캔들의 저가 고가값 불러옴
        private double getPriceFromLowtable(int inType, string priceType, DateTime inTime)
        {
            // inType 0 reads from g_Dv and any other value from g_DvLow, while the column index
            // always comes from g_TableLow. Returns 0 when the column or the time is not found,
            // and callers treat 0 as no price.
            double rtn = 0;

            int nRtn = 0;
            DateTime nowTime = inTime;
            int column = CommonFunc.DataTableColumnIndex(g_TableLow, priceType);

            if (column == -1)
                return 0;

            if (inType == 0)
            {
                nRtn = g_Dv.Find(nowTime);
                if (nRtn != -1)
                    rtn = double.Parse(g_Dv[nRtn][column].ToString());
            }
            else
            {
                nRtn = g_DvLow.Find(nowTime);
                if (nRtn != -1)
                    rtn = double.Parse(g_DvLow[nRtn][column].ToString());
            }

            

            return rtn;
        }

        private int getSignal()
        {

            return g_Signal;
        }
        private void setSignal(int Signal)
        {
            g_Signal = Signal;
        }
    }
}
