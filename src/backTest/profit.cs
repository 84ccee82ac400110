/*
 * Applies a single partial take-profit to a backtest position passed by ref and reports 1 when it
 * fires, 0 otherwise. StProfitState and WTProfitState2 fire when a candle's high or low reaches a
 * fixed price distance from the average entry. WTProfitState instead fires on an oscillator
 * crossing checked by getOcsilaterChk and exits at the candle's open price. All three share the
 * same settlement steps: they close a percentage of contracts, credit profit to totalBit, shrink
 * enterBit and currentQty, record the partial-profit fields, and set partProfit to 1. That flag
 * blocks any further partial take until other code clears it.
 */
using System;
using System.Data;

namespace CytaLor.backTest
{
    class profit
    {
        /// <summary>
        /// Returns 1 and mutates position when the target price was reached, and 0 with position
        /// untouched otherwise. A long needs candle high &gt;= avgEntryPrice + InprofitPrice; a
        /// short needs candle low &lt;= avgEntryPrice - InprofitPrice.
        /// </summary>
        public static int StProfitState(ref backTestControll.MYPOSITIONBACKTEST position, string InTimeType, DataTable InDt,
                                                                     DateTime inNow, double InprofitPrice, double InprofitQty)
        {
            int nret = 0;
            double InprofitqtyPer = 0;
            double price = 0, pl = 0, n = 0, nrem = 0;
            // InprofitQty is a percent of current contracts; 30 becomes 0.3.
            InprofitqtyPer = InprofitQty / 100;
            int nprofitqty = 0;
            DateTime dtimechkstart = inNow;
            // The candle is looked up one timeframe before inNow, but only once inNow is later
            // than the global g_PositionBT.InputTime, not the passed position's. On the entry bar,
            // or with an unrecognised timeframe string, the lookup uses inNow itself.
            if (DateTime.Compare(inNow, backTestControll.g_PositionBT.InputTime) == 1)
            {
                if (InTimeType == "1Min")
                {
                    dtimechkstart = dtimechkstart.AddMinutes(-1);
                }
                else if (InTimeType == "5Min")
                {
                    dtimechkstart = dtimechkstart.AddMinutes(-5);
                }
                else if (InTimeType == "1Hour")
                {
                    dtimechkstart = dtimechkstart.AddHours(-1);
                }
                else if (InTimeType == "4Hour")
                {
                    dtimechkstart = dtimechkstart.AddHours(-4);
                }
                else if (InTimeType == "12Hour")
                {
                    dtimechkstart = dtimechkstart.AddHours(-12);
                }
                else if (InTimeType == "1Day")
                {
                    dtimechkstart = dtimechkstart.AddDays(-1);
                }
            }

            if (position.currentQty > 0 && position.partProfit == 0)
            {
                price = backTestControll.getPriceFromLowtable2(InDt, dtimechkstart, "highPrice");
                if (position.avgEntryPrice + InprofitPrice <= price)
                {
                    nret = 1;
                }
                else
                {
                    return 0;
                }
                // The int cast drops fractions. Example: 1000 contracts at 0.3 closes 300, and 5
                // contracts at 0.3 closes 1.
                nprofitqty = (int)(InprofitqtyPer * position.currentQty);
                // The profit percent is computed at the target price, not at the candle high, so
                // overshoot beyond the target is not credited.
                pl = Calc.getlossprofitPer(position.avgEntryPrice + InprofitPrice, position.avgEntryPrice, nprofitqty);
                // The same percentage of the entered coin amount is released. Its gain is pl
                // percent of it, plus 0.00025 times the closed contracts' coin value
                // nprofitqty/avgEntryPrice.
                nrem = position.enterBit * InprofitqtyPer;
                n = nrem * (pl / 100);
                n = n + (nprofitqty / position.avgEntryPrice) * 0.00025;
                position.totalBit = position.totalBit + n;
                // totalBit is truncated toward zero to four decimals after each credit.
                position.totalBit = Math.Truncate(position.totalBit * 10000) / 10000;
                position.enterBit = position.enterBit - nrem;
                position.currentQty = position.currentQty - nprofitqty;
                position.partProfitQty = nprofitqty;
                position.partProfitRate = pl;
                position.partProfitPrice = position.avgEntryPrice + InprofitPrice;
                position.partProfitTime = inNow;
                // Setting the flag makes every later call skip both branches and return 0.
                position.partProfit = 1;
            }
            else if (position.currentQty < 0 && position.partProfit == 0)
            {
                price = backTestControll.getPriceFromLowtable2(InDt, dtimechkstart, "lowPrice");
                if (position.avgEntryPrice - InprofitPrice >= price)
                {
                    nret = 1;
                }
                else
                {
                    return 0;
                }
                // currentQty is negative here, so the percentage is taken of its magnitude, and
                // the negated quantity is passed to getlossprofitPer to mark the short side.
                nprofitqty = (int)(InprofitqtyPer * Math.Abs(position.currentQty));
                pl = Calc.getlossprofitPer(position.avgEntryPrice - InprofitPrice, position.avgEntryPrice, nprofitqty * -1);
                nrem = position.enterBit * InprofitqtyPer;
                n = nrem * (pl / 100);
                n = n + (nprofitqty / position.avgEntryPrice) * 0.00025;
                position.totalBit = position.totalBit + n;
                position.totalBit = Math.Truncate(position.totalBit * 10000) / 10000;
                position.enterBit = position.enterBit - nrem;
                // Adding moves a negative quantity toward zero, and partProfitQty is stored
                // negative to keep the short sign.
                position.currentQty = position.currentQty + nprofitqty;
                position.partProfitQty = nprofitqty * -1;
                position.partProfitRate = pl;
                position.partProfitPrice = position.avgEntryPrice - InprofitPrice;
                position.partProfitTime = inNow;
                position.partProfit = 1;
            }
            return nret;
        }
        /// <summary>
        /// Requires an open position with no partial take yet and an oscillator signal. Price
        /// target checks are not used; the exit price is the open price of the candle at inNow.
        /// </summary>
        public static int WTProfitState(ref backTestControll.MYPOSITIONBACKTEST position, DataTable InDt, DataTable InOsciDt,
                                                                  DateTime inNow, double InprofitPrice, double InprofitQty, double ObOs)
        {
            int nret = 0;
            double InprofitqtyPer = 0;
            double price = 0, pl = 0, n = 0, nrem = 0;
            InprofitqtyPer = InprofitQty / 100;

            int nprofitqty = 0;

            if (position.partProfit != 0) return 0;
            if (position.currentQty == 0) return 0;
            // getOcsilaterChk compares the current oscillator against the value stored in
            // position.partOsciFast, so that field must have been set before this runs.
            if (getOcsilaterChk(ref position, InDt, InOsciDt, inNow, ObOs) == false) 
            {
                return 0;
            }           
            if (position.currentQty > 0 && position.partProfit == 0)
            {
                price = backTestControll.getPriceFromLowtable2(InDt, inNow, "openPrice");
                // Settlement follows the same arithmetic as StProfitState, except pl is measured
                // at the candle open price.
                nprofitqty = (int)(InprofitqtyPer * position.currentQty);
                pl = Calc.getlossprofitPer(price, position.avgEntryPrice, nprofitqty);
                nrem = position.enterBit * InprofitqtyPer;
                n = nrem * (pl / 100);
                n = n + (nprofitqty / position.avgEntryPrice) * 0.00025;
                position.totalBit = position.totalBit + n;
                position.totalBit = Math.Truncate(position.totalBit * 10000) / 10000;
                position.enterBit = position.enterBit - nrem;
                position.currentQty = position.currentQty - nprofitqty;
                position.partProfitQty = nprofitqty;
                position.partProfitRate = pl;
                position.partProfitPrice = price;
                position.partProfitTime = inNow;
                position.partProfit = 1;
                // Clears the stored oscillator value after the take.
                position.partOsciFast = 0;
                nret = 1;
            }
            else if (position.currentQty < 0 && position.partProfit == 0)
            {
                price = backTestControll.getPriceFromLowtable2(InDt, inNow, "openPrice");
                nprofitqty = (int)(InprofitqtyPer * Math.Abs(position.currentQty));
                pl = Calc.getlossprofitPer(price, position.avgEntryPrice, nprofitqty * -1);
                nrem = position.enterBit * InprofitqtyPer;
                n = nrem * (pl / 100);
                n = n + (nprofitqty / position.avgEntryPrice) * 0.00025;
                position.totalBit = position.totalBit + n;
                position.totalBit = Math.Truncate(position.totalBit * 10000) / 10000;
                position.enterBit = position.enterBit - nrem;
                position.currentQty = position.currentQty + nprofitqty;
                position.partProfitQty = nprofitqty * -1;
                position.partProfitRate = pl;
                position.partProfitPrice = price;
                position.partProfitTime = inNow;
                position.partProfit = 1;
                position.partOsciFast = 0;
                nret = 1;
            }
            return nret;
        }
        /// <summary>
        /// Same candle look-back and target-price settlement as StProfitState. It adds early
        /// returns of 0 when a partial take already happened or the position is flat.
        /// </summary>
        public static int WTProfitState2(ref backTestControll.MYPOSITIONBACKTEST position, string InTimeType,DataTable InDt, DataTable InOsciDt,
                                                                 DateTime inNow, double InprofitPrice, double InprofitQty, double ObOs)
        {
            int nret = 0;
            double InprofitqtyPer = 0;
            double price = 0, pl = 0, n = 0, nrem = 0;
            InprofitqtyPer = InprofitQty / 100;

            int nprofitqty = 0;

            DateTime dtimechkstart = inNow;
            if (position.partProfit != 0) return 0;
            if (position.currentQty == 0) return 0;
            

            if (DateTime.Compare(inNow, backTestControll.g_PositionBT.InputTime) == 1)
            {
                if (InTimeType == "1Min")
                {
                    dtimechkstart = dtimechkstart.AddMinutes(-1);
                }
                else if (InTimeType == "5Min")
                {
                    dtimechkstart = dtimechkstart.AddMinutes(-5);
                }
                else if (InTimeType == "1Hour")
                {
                    dtimechkstart = dtimechkstart.AddHours(-1);
                }
                else if (InTimeType == "4Hour")
                {
                    dtimechkstart = dtimechkstart.AddHours(-4);
                }
                else if (InTimeType == "12Hour")
                {
                    dtimechkstart = dtimechkstart.AddHours(-12);
                }
                else if (InTimeType == "1Day")
                {
                    dtimechkstart = dtimechkstart.AddDays(-1);
                }
            }
            if (position.currentQty > 0 && position.partProfit == 0)
            {
                price = backTestControll.getPriceFromLowtable2(InDt, dtimechkstart, "highPrice");
                if (position.avgEntryPrice + InprofitPrice <= price)
                {
                    nret = 1;
                }
                else
                {
                    return 0;
                }
                nprofitqty = (int)(InprofitqtyPer * position.currentQty);
                pl = Calc.getlossprofitPer(position.avgEntryPrice + InprofitPrice, position.avgEntryPrice, nprofitqty);
                nrem = position.enterBit * InprofitqtyPer;
                n = nrem * (pl / 100);
                n = n + (nprofitqty / position.avgEntryPrice) * 0.00025;
                position.totalBit = position.totalBit + n;
                position.totalBit = Math.Truncate(position.totalBit * 10000) / 10000;
                position.enterBit = position.enterBit - nrem;
                position.currentQty = position.currentQty - nprofitqty;
                position.partProfitQty = nprofitqty;
                position.partProfitRate = pl;
                position.partProfitPrice = position.avgEntryPrice + InprofitPrice;
                position.partProfitTime = inNow;
                position.partProfit = 1;
            }
            else if (position.currentQty < 0 && position.partProfit == 0)
            {
                price = backTestControll.getPriceFromLowtable2(InDt, dtimechkstart, "lowPrice");
                if (position.avgEntryPrice - InprofitPrice >= price)
                {
                    nret = 1;
                }
                else
                {
                    return 0;
                }
                nprofitqty = (int)(InprofitqtyPer * Math.Abs(position.currentQty));
                pl = Calc.getlossprofitPer(position.avgEntryPrice - InprofitPrice, position.avgEntryPrice, nprofitqty * -1);
                nrem = position.enterBit * InprofitqtyPer;
                n = nrem * (pl / 100);
                n = n + (nprofitqty / position.avgEntryPrice) * 0.00025;
                position.totalBit = position.totalBit + n;
                position.totalBit = Math.Truncate(position.totalBit * 10000) / 10000;
                position.enterBit = position.enterBit - nrem;
                position.currentQty = position.currentQty + nprofitqty;
                position.partProfitQty = nprofitqty * -1;
                position.partProfitRate = pl;
                position.partProfitPrice = position.avgEntryPrice - InprofitPrice;
                position.partProfitTime = inNow;
                position.partProfit = 1;
            }
            return nret;
        }
        /// <summary>
        /// Classifies the stored oscillator value into a zone and reports whether the current value
        /// has crossed to the opposing threshold. Zone 0 is inside (-ObOs, ObOs), zone 1 is at or
        /// below -ObOs, and zone 2 is at or above ObOs. Example with ObOs 60: a stored -70 puts the
        /// position in zone 1, and a current value of 65 returns true.
        /// </summary>
        private static bool getOcsilaterChk(ref backTestControll.MYPOSITIONBACKTEST position, DataTable InDt, DataTable InOsciDt, DateTime inNow, double ObOs)
        {
            bool bret = false;
            int nposLong = -1;
            double getCurrenOsci = 0, getenterTimeOsci = 0, enterFastv2 = 0, nabsenterFastv2 = 0, nabsObOs;
            nabsObOs = Math.Abs(ObOs);
            getCurrenOsci = getOcsilaterValue(InOsciDt, inNow);
            getenterTimeOsci = position.partOsciFast;

            enterFastv2 = getenterTimeOsci;
            nabsenterFastv2 = Math.Abs(enterFastv2);

            if ((-1 * ObOs < nabsenterFastv2) && (nabsenterFastv2 < ObOs))
            {
                nposLong = 0;
            }
            else if (enterFastv2 <= (-1 * ObOs))
            {
                nposLong = 1;
            }
            else if (enterFastv2 >= (ObOs))
            {
                nposLong = 2;
            }
            // A stored value matching no zone returns false.
            if (nposLong == -1) return bret;

            if (nposLong == 0)
            {
                // From the neutral zone, reaching either threshold counts.
                if (Math.Abs(getCurrenOsci) >= nabsObOs)
                {
                    bret = true;
                }
            }
            else if (nposLong == 1)
            {
                if (getCurrenOsci >= ObOs)
                {
                    bret = true;
                }
            }
            else if (nposLong == 2)
            {
                if (getCurrenOsci <= (-1 * ObOs))
                {
                    bret = true;
                }
            }

            return bret;

        }
        /// <summary>
        /// Scans rows in order and returns column v2 of the first row whose column 0 parses to
        /// exactly dinTime. It returns 0 when the t or v2 column is absent or no row matches. A
        /// cell that fails to parse throws.
        /// </summary>
        public static double getOcsilaterValue(DataTable Indt, DateTime dinTime)
        {
            double nret = 0;
            int nIdx = -1;
            int nvIdx = -1;
            double dRet = 0;
            nIdx = CommonFunc.DataTableColumnIndex(Indt, "t");
            nvIdx = CommonFunc.DataTableColumnIndex(Indt, "v2");
            if (nIdx == -1 || nvIdx == -1)
            {
                return 0;
            }
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                if (DateTime.Compare(dinTime, DateTime.Parse(Indt.Rows[i][0].ToString())) == 0)
                {
                    nret = double.Parse(Indt.Rows[i][nIdx].ToString());
                    dRet = double.Parse(Indt.Rows[i][nvIdx].ToString());
                    break;
                }
            }

            return dRet;
        }
    }
}
