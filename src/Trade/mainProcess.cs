/*
 * Runs one trading cycle for the market selected on Form1. It fetches indicator tables through the
 * form's SuperTrend or WT process and reads the last rows as a buy, sell or no signal.
 * EnterProcess acts on the held position: it may take oscillator partial profit and closes the
 * position when the signal opposes its side. noEnterProcess opens a new position: it sizes the
 * order from the balance, sets leverage, enters, then places stop-loss and partial profit orders.
 * Both share state through GlobalConst: g_Position, g_PositionEnterInfo, g_LastBatingTime and the
 * two delayed-signal slots kept by enterCloseAfter and enterCloseAfter2.
 */
using CytaLor.marketApi;
using System;

namespace CytaLor.Trade
{
    /// <summary>
    /// 메인 프로세스
    /// </summary>
    internal class mainProcess
    {
        /// <summary>
        /// The form supplies every setting (radio buttons, checkboxes, text boxes), the indicator
        /// processes and the log and message output. Each setting is read at the time of the call.
        /// </summary>
        private Form1 _frm;

        public mainProcess(Form1 frm)
        {
            _frm = frm;
            
        }

        /// <summary>
        /// Returns 0 when the cycle stops early and 2 once the clear steps have run. The clear
        /// results affect only the log messages, and only on Upbit.
        /// </summary>
        public int EnterProcess(int stgType, string inTimeType, int inIndiLenght, int addTime)
        {
            System.DateTime startDt, endDt;
            int signal = 0;
            int nRes = 0;
            int nMarket = 0;
            string responseStr = "";
            System.Data.DataTable outDt = null;
            System.Data.DataTable outDtLow = null;
            System.Data.DataTable outDtOsci = null;

            // Defaults to now; getSignalChk overwrites it with the time in the table's last row.
            System.DateTime OutSignnalTime = System.DateTime.Now;

            // With the delayed option on, the first delayed-signal slot is cleared at the start of
            // each call and again by the enterCloseAfter call below. On this path only the second
            // slot carries a pending signal from one call to the next.
            if (_frm.radioEnterTime3.Checked)
            {
                GlobalConst.g_afterEnterStru.setFlag = false;
                GlobalConst.g_afterEnterStru.RunTime = System.DateTime.Now;
                GlobalConst.g_afterEnterStru.Signal = 0;
            }


            // -1 means no market radio button is checked, and the cycle ends.
            nMarket = getMarket();
            if (nMarket == -1)
                return 0;

            startDt = CommonFunc.getStartEndDate(0, inTimeType, inIndiLenght, System.DateTime.Now, System.DateTime.Now);
            endDt = System.DateTime.Now;

            // stgType 0 runs SuperTrend and fills outDt and outDtLow. Any other value runs WT,
            // which also fills outDtOsci for the oscillator check below. A 0 result ends the
            // cycle.
            if (stgType == 0) //superTrend
            {
                nRes = _frm.StProcess(0, startDt, endDt, startDt, ref outDt, ref outDtLow);
            }
            else //WT
            {
                nRes = _frm.WtProcess(0, startDt, endDt, startDt, ref outDt, ref outDtOsci, ref outDtLow);
            }

            if (nRes == 0)
                return nRes;

            // Oscillator partial profit runs only for strategy 2 with profit use and profit type
            // 1. getOsciSignalChk compares the current oscillator with the value saved at entry. A
            // nonzero result sells part of the position with 3 tries and logs the outcome either
            // way. Entry info is then saved again with 100, which makes getOsciSignalChk return 0
            // until the next entry stores a real value.
            if (_frm.radioStrategy2.Checked && _frm.chkWTProfitUse.Checked && _frm.radStg2ProfitType1.Checked)
            {
                nRes = getOsciSignalChk(outDtOsci);

                if (nRes != 0)
                {
                    profit pp = new profit(_frm);
                    string retMsg = "";

                    if (nMarket == GlobalConst._Market_BitMex)
                    {
                        nRes = pp.setPartProfitOsciBM(3, ref retMsg);
                    }
                    else if (nMarket == GlobalConst._Market_ByBit)
                    {
                        nRes = pp.setPartProfitOsciBY(3, ref retMsg);
                    }
                    else if (nMarket == GlobalConst._Market_Upbit)
                    {
                        nRes = pp.setPartProfitOsciUP(3, ref retMsg);
                    }

                    if (nRes == 0)
                    {
                        _frm.InputListView3(Str.mainProcessError10 + "-" + retMsg);
                        _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError10 + "-" + retMsg);
                    }
                    else
                    {
                        _frm.InputListView3(Str.mainProcessError11 + "-" + retMsg);
                        _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError11 + "-" + retMsg);
                    }
                    // The position is read again after the partial close, so a later close
                    // sells what is left and not the size before it.
                    setPosiInfoSave(nMarket, 100);
                }
            }


            signal = getSignalChk(stgType, outDt, outDtLow, ref OutSignnalTime);

            // With the delayed option on and a timeframe from 1Hour to 1Day, the raw signal is not
            // used directly. The first slot is cleared and the signal is stored in the second
            // slot, due addTime hours after the signal time. The cycle goes on only when a stored
            // signal has come due, and that signal replaces signal. On other timeframes the signal
            // is used at once, and 0 stops the cycle.
            if (_frm.radioEnterTime3.Checked && (inTimeType == "1Hour" || inTimeType == "4Hour" || inTimeType == "12Hour" || inTimeType == "1Day"))
            {
                enterCloseAfter(inTimeType, addTime, signal, false, OutSignnalTime);
                nRes = enterCloseAfter2(inTimeType, addTime, signal, true, OutSignnalTime);
                if (nRes == 0)
                {
                    return 0;
                }

                signal = nRes;
            }
            else if (signal == 0)
            {
                return 0;
            }

            // A signal in the direction already held needs no action.
            if (signal == 1 && GlobalConst.g_Position.Side.Equals(GlobalConst._S_Buy))
            {
                return 0;
            }
            if (signal == -1 && GlobalConst.g_Position.Side.Equals(GlobalConst._S_Sell))
            {
                return 0;
            }

            // An opposing signal closes the position here. Open orders are cancelled first and
            // that result is not checked. After a one-second pause the position is closed at
            // market with 3 tries.
            BatingClear bsClear = new BatingClear(nMarket);
            bsClear.SetClearOrders(3, ref responseStr);
            CommonFunc.Delay(1000);
            nRes = bsClear.SetClearPosition(signal, 3, ref responseStr);
            // Only Upbit reports the close result. Every market returns 2 once this point is
            // reached.
            if(nMarket == GlobalConst._Market_Upbit)
            {
                if (nRes == 0)
                {
                    _frm.InputListView3(Str.mainProcessError12 + "-" + responseStr);
                    _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError12 + "-" + responseStr);
                }
                else if (nRes == 1)
                {
                    _frm.InputListView3(Str.mainProcessError13 + "-" + responseStr);
                    _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError13 + "-" + responseStr);
                }
            }
            return 2;
        }

        /// <summary>
        /// Returns -1 when the computed quantity is 0 and 0 when the cycle stops or a step fails.
        /// Otherwise it returns the last nRes: from the entry, or from stop-loss or partial profit
        /// when those ran.
        /// </summary>
        public int noEnterProcess(int stgType, string inTimeType, int inIndiLenght, int addTime)
        {
            System.DateTime startDt, endDt;
            int nRes = 0;
            int signal = 0;
            System.Data.DataTable outDt = null;
            System.Data.DataTable outDtLow = null;
            System.Data.DataTable outDtOsci = null;

            int tMarketType = -1;
            int nenterType = 0;
            int nQtyType = 0;
            string responseStr = "";
            string _newSide = "";
            double doubleOrderQty = 0;
            double btcBalance = 0;
            int tlvgSettingByMarket = 0;
            int newLeve = -1;

            // Defaults to now and is overwritten from the table. After a successful entry it is
            // also the value stored as g_LastBatingTime.
            System.DateTime enterTime = System.DateTime.Now;

            tMarketType = getMarket();
            if (tMarketType == -1)
                return 0;

            startDt = CommonFunc.getStartEndDate(0, inTimeType, inIndiLenght, System.DateTime.Now, System.DateTime.Now);
            endDt = System.DateTime.Now;

            if (stgType == 0) //superTrend
            {
                nRes = _frm.StProcess(0, startDt, endDt, startDt, ref outDt, ref outDtLow);
            }
            else //WT
            {
                nRes = _frm.WtProcess(0, startDt, endDt, startDt, ref outDt, ref outDtOsci, ref outDtLow);
            }

            if (nRes == 0)
                return nRes;

            signal = getSignalChk(stgType, outDt, outDtLow, ref enterTime);
            // In delayed mode the two slots swap roles compared with EnterProcess: the second slot
            // is cleared and the first is read or filled. When enterCloseAfter2 fires in
            // EnterProcess, it copies its signal into the first slot with a RunTime already past.
            // The next call here then returns that signal at once.
            if (_frm.radioEnterTime3.Checked)
            {
                if (inTimeType == "1Hour" || inTimeType == "4Hour" || inTimeType == "12Hour" || inTimeType == "1Day")
                {
                    enterCloseAfter2(inTimeType, addTime, signal, false, enterTime);
                    nRes = enterCloseAfter(inTimeType, addTime, signal, true, enterTime);
                    if (nRes == 0)
                    {
                        return 0;
                    }

                    signal = nRes;
                }
            }

            BatingClear bsClear = new BatingClear(tMarketType);
            // This prevents a second entry on the same bar. When the signal time equals the time
            // saved at the last entry, open orders are still cancelled but nothing new is entered.
            // The comparison is on the DateTime.ToString text, so it depends on the same culture
            // format both times.
            if (GlobalConst.g_LastBatingTime != "" && GlobalConst.g_LastBatingTime == enterTime.ToString())
            {
                bsClear.SetClearOrders(3, ref responseStr);
                return 0;
            }

            // Upbit entries are buy only, so a sell signal stops here.
            if (tMarketType == GlobalConst._Market_Upbit && signal == -1)
            {
                return 0;
            }
            if (signal == 0)
            {
                return 0;
            }

            bsClear.SetClearOrders(3, ref responseStr);
            CommonFunc.Delay(1000);
            // Each market is read for its balance after a position query. BitMex uses
            // GetMyWalletBM, Bybit the available figure from getWallet, and Upbit the getPosition
            // text. double.Parse throws if the text is not a number.
            if (tMarketType == GlobalConst._Market_BitMex) //Bitmex
            {
                bmApiControll bkApi = new bmApiControll();
                CommonFunc.Delay(500);
                bkApi.GetMyPosition();
                CommonFunc.Delay(500);
                btcBalance = bkApi.GetMyWalletBM();
            }
            else if (tMarketType == GlobalConst._Market_ByBit) //Bybit
            {
                bybitApi.getPosition();
                CommonFunc.Delay(500);
                string ableBalance = "";
                string totalBalance = "";
                bybitApi.getWallet(ref ableBalance,ref totalBalance);
                btcBalance = double.Parse(ableBalance);
            }
            else if (tMarketType == GlobalConst._Market_Upbit)////Upbit
            {
                string responStr = "";
                double value = 0;
                
                upbitApi.getPosition(ref responStr);
                // Truncates to two decimals, so 12345.678 becomes 12345.67.
                value = Math.Truncate(double.Parse(responStr) * 100) / 100;
                responStr = value.ToString();
                btcBalance = double.Parse(responStr);
            }
            CommonFunc.Delay(500);

            if (_frm.radQtyType1.Checked)  //계약수
            {
                nQtyType = 0;
            }
            else  //%
            {
                nQtyType = 1;
            }

            if (signal == 1)  //buy
            {
                _newSide = GlobalConst._S_Buy;
            }
            else if (signal == -1)  // sell
            {
                _newSide = GlobalConst._S_Sell;
            }

            if (_frm.radlvgType1.Checked)
            {
                nenterType = 0;
            }
            else
            {
                nenterType = 1;
            }

            // Sizing uses btcBalance from the step above. Upbit sizing gets only the buy amount. A
            // result of 0 stops with -1 before leverage or any order is touched.
            QtyCalc qc = new QtyCalc();

            if (tMarketType == GlobalConst._Market_Upbit)
            {
                doubleOrderQty = qc.EnterQtyUpbit(0, nQtyType, btcBalance, double.Parse(_frm.txtBuyQty.Text));
            }
            else
            {
                doubleOrderQty = qc.BtEnterQtyUSD(tMarketType, btcBalance, _newSide, int.Parse(_frm.txtLeverageBuy.Text), int.Parse(_frm.txtLeverageSell.Text), nQtyType, double.Parse(_frm.txtBuyQty.Text), double.Parse(_frm.txtSellQty.Text), nenterType);
            }

            if (doubleOrderQty == 0)
            {
                _frm.InputListView3(Str.mainProcessError1);
                _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError1);
                return -1;
            }

            // getSettingLeve gives 0 for radlvgType2 and the side's text box value for
            // radlvgType1. g_Position.leverage goes in as the old value, so an unchanged setting
            // skips the exchange call. The result is stored back only off Upbit, where setLeverage
            // leaves newLeve at -1.
            tlvgSettingByMarket = getSettingLeve(_newSide);
            Leverage leve = new Leverage();


            if (!leve.setLeverage(tMarketType, GlobalConst.g_Position.leverage, tlvgSettingByMarket, ref newLeve, ref responseStr))
            {
                _frm.InputListView3(Str.mainProcessError2 + "-" + responseStr);
                _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError2 + "-" + responseStr);
                return 0;
            }
            if (tMarketType != GlobalConst._Market_Upbit)
            {
                GlobalConst.g_Position.leverage = newLeve;
            }
            CommonFunc.Delay(500);

            // The balance message is in KRW with thousands separators on Upbit and in BTC
            // otherwise.
            if (_frm.radMarket3.Checked)
            {
                _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError3 + "-(" + string.Format("{0:#,##0}", btcBalance) + Str.KRW + ")");
            }
            else
            {
                _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError3 + "-(" + btcBalance.ToString() + "BTC)");
            }

            // The entry class is picked from the radio buttons directly, and getMarket reads the
            // same buttons. The quantity is cast to int, so any fraction is dropped before the
            // order; entries get 5 tries.
            if (_frm.radMarket1.Checked)  //bitmex
            {
                BatingBM bBm = new BatingBM(signal);
                nRes = bBm.SetBating((int)doubleOrderQty, 5, ref responseStr);
            }
            else if (_frm.radMarket2.Checked)//bybit
            {
                BatingBY bBy = new BatingBY(signal);
                nRes = bBy.SetBating((int)doubleOrderQty, 5, ref responseStr);
            }
            else if (_frm.radMarket3.Checked)//upbit
            {
                BatingUP bUp = new BatingUP(signal);
                nRes = bUp.SetBating((int)doubleOrderQty, 5, ref responseStr);
            }

            // A failed entry returns before stop-loss, partial profit and the last-entry time are
            // written. The same-bar check will therefore not block a retry on the next cycle.
            if (nRes == 0)
            {
                _frm.InputListView3(Str.mainProcessError4 + "-" + responseStr);
                _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError4 + "-" + responseStr);
                return 0;
            }

            // 100 is saved when oscillator profit is off, and getOsciSignalChk treats values of
            // 100 or more as off. Otherwise the WT table's last v2 value is saved as the
            // oscillator at entry.
            double OsciValue = 100;
            if (_frm.radioStrategy2.Checked && _frm.chkWTProfitUse.Checked && _frm.radStg2ProfitType1.Checked)
            {
                OsciValue = getOsciValue(outDtOsci);
            }
            setPosiInfoSave(tMarketType, OsciValue);
            _frm.InputListView3(Str.mainProcessError5 + "-" + responseStr);
            _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError5 + "-" + responseStr);
            CommonFunc.Delay(1200);

            // Stop-loss is placed only on BitMex and Bybit, after the position is read again. The
            // three price-type radio buttons map to 0, 1 and 2, with 0 if none is checked. The
            // result changes only the log message.
            if (_frm.chkStoploss.Checked) //손절 설정
            {
                if (tMarketType == GlobalConst._Market_BitMex || tMarketType == GlobalConst._Market_ByBit)
                {
                    if (tMarketType == GlobalConst._Market_BitMex)
                    {
                        bmApiControll Bm = new bmApiControll();
                        Bm.GetMyPosition();
                        CommonFunc.Delay(1000);
                    }
                    else if (tMarketType == GlobalConst._Market_ByBit)
                    {
                        bybitApi.getPosition();
                        CommonFunc.Delay(1000);
                    }

                    int typeValue = 0;
                    if (_frm.radStoplossPType1.Checked)
                    {
                        typeValue = 0;
                    }
                    else if (_frm.radStoplossPType2.Checked)
                    {
                        typeValue = 1;
                    }
                    else if (_frm.radStoplossPType3.Checked)
                    {
                        typeValue = 2;
                    }

                    StopLoss sl = new StopLoss();
                    if (tMarketType == GlobalConst._Market_BitMex)
                    {
                        nRes = sl.SetStopLossBM(typeValue, double.Parse(_frm.txtStoplossValue.Text), 5, ref responseStr);
                    }
                    else if (tMarketType == GlobalConst._Market_ByBit)
                    {
                        nRes = sl.SetStopLossBY(typeValue, double.Parse(_frm.txtStoplossValue.Text), 5, ref responseStr);
                    }

                    if(nRes == 0)
                    {
                        _frm.InputListView3(Str.mainProcessError6 + "-" + responseStr);
                        _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError6 + "-" + responseStr);
                    }
                    else
                    {
                        _frm.InputListView3(Str.mainProcessError7 + "-" + responseStr);
                        _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError7 + "-" + responseStr);
                    }
                    CommonFunc.Delay(1200);
                }
            }

            // Partial profit orders run for strategy 1 with profit use, or strategy 2 with profit
            // type 2. Type 1 uses the oscillator path in EnterProcess instead. Each market reads
            // its position again before the orders are placed.
            if ((_frm.radioStrategy1.Checked && _frm.chkSTProfitUse.Checked) || (_frm.radioStrategy2.Checked && _frm.chkWTProfitUse.Checked && _frm.radStg2ProfitType2.Checked))
            {
                if (tMarketType == GlobalConst._Market_BitMex) //Bitmex
                {
                    bmApiControll Bm = new bmApiControll();
                    Bm.GetMyPosition();
                    CommonFunc.Delay(1000);
                    profit pp = new profit(_frm);
                    nRes = pp.setPartProfitBM(5, ref responseStr);
                }
                else if (tMarketType == GlobalConst._Market_ByBit) //Bybit
                {
                    bybitApi.getPosition();
                    CommonFunc.Delay(1000);
                    profit pp = new profit(_frm);
                    nRes = pp.setPartProfitBY(5, ref responseStr);
                }
                else if (tMarketType == GlobalConst._Market_Upbit) //Upbit
                {
                    string responStr = "";
                    upbitApi.getPosition(ref responStr);

                    profit pp = new profit(_frm);
                    nRes = pp.setPartProfitUP(5, ref responseStr);

                }
                if (nRes == 0)
                {
                    _frm.InputListView3(Str.mainProcessError8 + "-" + responseStr);
                    _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError8 + "-" + responseStr);
                }
                else
                {
                    _frm.InputListView3(Str.mainProcessError9 + "-" + responseStr);
                    _frm.SendMessageTg(_frm.txtTgBotname.Text, Str.mainProcessError9 + "-" + responseStr);
                }
            }

            /**************  txt log file save ************************/
            GlobalConst.g_LastBatingTime = enterTime.ToString();
            // Reached only after a successful entry. The saved signal time is what the same-bar
            // check compares against on later calls, including after a restart if the file is
            // loaded.
            FileClass.SaveLastBatingFile(GlobalConst.g_LastBatingTime);
            return nRes;
        }

        /// <summary>
        /// First delayed-signal slot. inFlag false only clears it. With inFlag true, a pending slot
        /// returns its stored signal and clears itself once now reaches RunTime, and returns 0
        /// before that. New signals are ignored while a signal is pending. With nothing pending, a
        /// nonzero Signal is stored with RunTime set to signalTime plus afterTime hours less 30
        /// seconds, and 0 is returned. For example, a 1 at 09:00 with afterTime 4 fires from
        /// 12:59:30.
        /// </summary>
        private int enterCloseAfter(string inTimeType, int afterTime, int Signal, bool inFlag, System.DateTime signalTime)
        {
            int newSignal = 0;
            System.DateTime curtime = System.DateTime.Now;
            if (inFlag == false)
            {
                GlobalConst.g_afterEnterStru.setFlag = false;
                GlobalConst.g_afterEnterStru.RunTime = System.DateTime.Now;
                GlobalConst.g_afterEnterStru.Signal = 0;
                return 0;
            }

            if (GlobalConst.g_afterEnterStru.setFlag == true)
            {
                if (System.DateTime.Compare(curtime, GlobalConst.g_afterEnterStru.RunTime) >= 0)  //curtime >= RunTime
                {
                    newSignal = GlobalConst.g_afterEnterStru.Signal;
                    GlobalConst.g_afterEnterStru.setFlag = false;
                    GlobalConst.g_afterEnterStru.RunTime = System.DateTime.Now;
                    GlobalConst.g_afterEnterStru.Signal = 0;
                    return newSignal;
                }
                else
                {
                    return 0;
                }
            }

            if (Signal == 0)
            {
                GlobalConst.g_afterEnterStru.setFlag = false;
                GlobalConst.g_afterEnterStru.RunTime = System.DateTime.Now;
                GlobalConst.g_afterEnterStru.Signal = 0;
                return 0;
            }

            GlobalConst.g_afterEnterStru.setFlag = true;
            GlobalConst.g_afterEnterStru.RunTime = signalTime.AddHours(afterTime);
            GlobalConst.g_afterEnterStru.RunTime = GlobalConst.g_afterEnterStru.RunTime.AddSeconds(-30d);
            GlobalConst.g_afterEnterStru.Signal = Signal;
            return 0;
        }

        /// <summary>
        /// Same logic on the second slot, with one added step when it fires. It copies its RunTime
        /// and signal into the first slot as pending. Because that RunTime is already past, a later
        /// enterCloseAfter call with inFlag true returns the signal at once.
        /// </summary>
        private int enterCloseAfter2(string inTimeType, int afterTime, int Signal, bool inFlag, System.DateTime signalTime)
        {
            int newSignal = 0;
            System.DateTime curtime = System.DateTime.Now;
            if (inFlag == false)
            {
                GlobalConst.g_afterEnterStru2.setFlag = false;
                GlobalConst.g_afterEnterStru2.RunTime = System.DateTime.Now;
                GlobalConst.g_afterEnterStru2.Signal = 0;
                return 0;
            }

            if (GlobalConst.g_afterEnterStru2.setFlag == true)
            {
                if (System.DateTime.Compare(curtime, GlobalConst.g_afterEnterStru2.RunTime) >= 0)  //curtime >= RunTime
                {
                    GlobalConst.g_afterEnterStru.setFlag = true;
                    GlobalConst.g_afterEnterStru.RunTime = GlobalConst.g_afterEnterStru2.RunTime;
                    GlobalConst.g_afterEnterStru.Signal = GlobalConst.g_afterEnterStru2.Signal;

                    newSignal = GlobalConst.g_afterEnterStru2.Signal;
                    GlobalConst.g_afterEnterStru2.setFlag = false;
                    GlobalConst.g_afterEnterStru2.RunTime = System.DateTime.Now;
                    GlobalConst.g_afterEnterStru2.Signal = 0;
                    return newSignal;
                }
                else
                {
                    return 0;
                }
            }

            if (Signal == 0)
            {
                GlobalConst.g_afterEnterStru2.setFlag = false;
                GlobalConst.g_afterEnterStru2.RunTime = System.DateTime.Now;
                GlobalConst.g_afterEnterStru2.Signal = 0;
                return 0;
            }

            GlobalConst.g_afterEnterStru2.setFlag = true;
            GlobalConst.g_afterEnterStru2.RunTime = signalTime.AddHours(afterTime);
            GlobalConst.g_afterEnterStru2.RunTime = GlobalConst.g_afterEnterStru2.RunTime.AddSeconds(-30d);
            GlobalConst.g_afterEnterStru2.Signal = Signal;
            return 0;
        }

        /// <summary>
        /// Queries the market's position, then copies g_Position's quantity and average entry price
        /// into g_PositionEnterInfo with the given oscillator value, and has the form save them. An
        /// InOsci of 100 turns the oscillator profit check off.
        /// </summary>
        private void setPosiInfoSave(int marketType, double InOsci)
        {
            string tLog = "";

            if (marketType == GlobalConst._Market_BitMex) //Bitmex
            {
                bmApiControll Bm = new bmApiControll();
                Bm.GetMyPosition();
                CommonFunc.Delay(1000);
            }
            else if (marketType == GlobalConst._Market_ByBit) //Bybit
            {
                bybitApi.getPosition();
                CommonFunc.Delay(1000);
            }
            else if (marketType == GlobalConst._Market_Upbit) //Upbit
            {

                upbitApi.getPosition(ref tLog);

                CommonFunc.Delay(1000);
            }
            GlobalConst.g_PositionEnterInfo.osciValue = InOsci;
            GlobalConst.g_PositionEnterInfo.currentQty = GlobalConst.g_Position.currentQty;
            GlobalConst.g_PositionEnterInfo.avgEntryPrice = GlobalConst.g_Position.avgEntryPrice;
            _frm.SetUserConfigPo();

        }
        /// <summary>
        /// Under radlvgType1, a side that is neither the Buy nor the Sell constant returns -1, and
        /// setLeverage rejects that.
        /// </summary>
        private int getSettingLeve(string InSide)
        {
            int retLe = -1;
            if (_frm.radlvgType2.Checked)
            {
                retLe = 0;
            }
            else if (_frm.radlvgType1.Checked)
            {
                if (InSide.Equals(GlobalConst._S_Buy))
                {
                    retLe = int.Parse(_frm.txtLeverageBuy.Text);
                }
                else if (InSide.Equals(GlobalConst._S_Sell))
                {
                    retLe = int.Parse(_frm.txtLeverageSell.Text);
                }
            }
            return retLe;
        }

        private int getMarket()
        {
            int nMarket = -1;

            if (_frm.radMarket1.Checked)
            {
                nMarket = GlobalConst._Market_BitMex;
            }
            else if (_frm.radMarket2.Checked)
            {
                nMarket = GlobalConst._Market_ByBit;
            }
            else if (_frm.radMarket3.Checked)
            {
                nMarket = GlobalConst._Market_Upbit;
            }
            else
            {
                nMarket = -1;
            }
            return nMarket;
        }

        /// <summary>
        /// Returns the last row's v2 value, or 100 when the t or v2 column is missing, which
        /// callers read as off. An empty table throws when the last row is read.
        /// </summary>
        private double getOsciValue(System.Data.DataTable Indt)
        {
            int indx = 0;
            int indxSig = 0;


            indx = CommonFunc.DataTableColumnIndex(Indt, "t");
            indxSig = CommonFunc.DataTableColumnIndex(Indt, "v2");
            if (indx == -1 || indxSig == -1)
                return 100;

            double.Parse(Indt.Rows[Indt.Rows.Count - 1][indx].ToString());  //시그널

            return double.Parse(Indt.Rows[Indt.Rows.Count - 1][indxSig].ToString());
        }

        /// <summary>
        /// Returns 1 when the oscillator has swung far enough from its value at entry, using the
        /// limit L from txtOciObOs. An entry inside ±L fires when the current value reaches an
        /// absolute L. An entry at or below -L fires when the current value is L or more, and an
        /// entry at or above L fires when it is -L or less. With L 60, an entry of -70 and a
        /// current 65 give 1. An entry value of 100 or more returns 0.
        /// </summary>
        private int getOsciSignalChk(System.Data.DataTable dtOsci)
        {
            int nRes = 0;
            int OsciType = -1;  // 0: Neutral, 1: OverSale, 2: OverBuy

            double tOsciValue = 0;
            double prevBfvalue = 0;
            double prevBfAbsValue = 0;

            // A negative limit in the text box is used as its absolute value.
            double inLimitOsciResValue = Math.Abs(double.Parse(_frm.txtOciObOs.Text));

            if (GlobalConst.g_PositionEnterInfo.osciValue >= 100)
            {
                return 0;
            }

            tOsciValue = getOsciValue(dtOsci);
            prevBfvalue = GlobalConst.g_PositionEnterInfo.osciValue;
            prevBfAbsValue = Math.Abs(prevBfvalue);

            // An absolute value is never below -L, so this test reduces to |entry| < L.
            if ((inLimitOsciResValue * -1) < prevBfAbsValue && prevBfAbsValue < inLimitOsciResValue)
            {
                OsciType = 0;      //inLimitOsciResValue < osc < inLimitOsciValue
            }
            else if (prevBfvalue <= (inLimitOsciResValue * -1))
            {
                OsciType = 1;      //osc < -inLimitOsciResValue
            }
            else if (prevBfvalue >= inLimitOsciResValue)
            {
                OsciType = 2;      //inLimitOsciValue < osc
            }

            if (OsciType == -1)
            {
                return nRes;
            }
            if (OsciType == 0)  //inLimitOsciResValue < 진입전 osc < inLimitOsciValue
            {
                if (Math.Abs(tOsciValue) >= inLimitOsciResValue)
                {
                    nRes = 1;
                }
            }
            else if (OsciType == 1)  // 진입전 osc < -inLimitOsciResValue
            {
                if (tOsciValue >= inLimitOsciResValue)
                {
                    nRes = 1;
                }
            }
            else if (OsciType == 2)  // inLimitOsciResValue < 진입전 osc
            {
                if (tOsciValue <= (inLimitOsciResValue * -1))
                {
                    nRes = 1;
                }
            }

            return nRes;
        }

        /// <summary>
        /// Returns 1 for buy, −1 for sell, 0 for none. SuperTrend reads the result from the
        /// second-to-last row. WT requires wt1 to cross above wt2 after the third-to-last row and
        /// stay above through the last two rows, or the reverse for a sell. The signal time comes
        /// from column 0 of the last row and is only set when a WT signal fires. Tables with fewer
        /// than 3 rows throw.
        /// </summary>
        private int getSignalChk(int stgType, System.Data.DataTable dt, System.Data.DataTable dtLow, ref System.DateTime OutSignnalTime)
        {
            int nRes = 0;
            int indx = -1;
            int indx2 = -1;

            if (stgType == 0)
            {
                indx = CommonFunc.DataTableColumnIndex(dt, "Result");
            }
            else if (stgType == 1)
            {
                indx = CommonFunc.DataTableColumnIndex(dt, "wt1");
                indx2 = CommonFunc.DataTableColumnIndex(dt, "wt2");
            }

            // A missing column returns 0 and leaves OutSignnalTime unchanged.
            if((stgType == 0 && indx == -1) || (stgType == 1 && (indx == -1 || indx2 == -1)) )
            {
                return nRes;
            }
            //superTrend
            if (stgType == 0)
            {
                // The Result cell is parsed as an int and returned as is. The signal time is set
                // whatever that value is.
                nRes = int.Parse(dt.Rows[dt.Rows.Count - 2][indx].ToString());
                OutSignnalTime = System.DateTime.Parse(dt.Rows[dt.Rows.Count - 1][0].ToString());
            }
            else
            {
                //WT
                double value3 = double.Parse(dt.Rows[dt.Rows.Count - 3][indx].ToString());
                double value4 = double.Parse(dt.Rows[dt.Rows.Count - 3][indx2].ToString());
                double cValue = double.Parse(dt.Rows[dt.Rows.Count - 2][indx].ToString());
                double cValue2 = double.Parse(dt.Rows[dt.Rows.Count - 2][indx2].ToString());
                double value = double.Parse(dt.Rows[dt.Rows.Count - 1][indx].ToString());
                double value2 = double.Parse(dt.Rows[dt.Rows.Count - 1][indx2].ToString());

                // Example: wt1/wt2 of 1/2, 3/2 and 4/2 over the last three rows give 1. Equal
                // values on the oldest row still count as the start of a cross.
                if (value3 <= value4 && cValue > cValue2 && value > value2)
                {
                    OutSignnalTime = System.DateTime.Parse(dt.Rows[dt.Rows.Count - 1][0].ToString());
                    nRes = 1;
                }
                else if (value3 >= value4 && cValue < cValue2 && value < value2)
                {
                    OutSignnalTime = System.DateTime.Parse(dt.Rows[dt.Rows.Count - 1][0].ToString());
                    nRes = -1;
                }
            }

            return nRes;
        }
    }
}
