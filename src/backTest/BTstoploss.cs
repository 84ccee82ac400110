/*
 * Decides whether a backtest position has hit its stop-loss. The public entry point rejects zero
 * inputs and then dispatches on stoplossType. Type 0 measures a fixed price distance from entry,
 * type 1 a percentage distance from entry, and type 2 a distance from the margin-call price. An
 * unknown type returns false.
 */
using System;

namespace CytaLor.backTest
{
    class BTstoploss
    {
        public static bool getstopLossChk(double enterPrice, double currPrice, double enterQty, double stopValue, int stoplossType, double marginCallPrice)
        {
            bool ret = false;
            if (enterPrice == 0 || currPrice == 0 || enterQty == 0 || stopValue == 0)
            {
                return ret;
            }
            if (stoplossType == 0)
            {
                ret = stoplossChkType1(enterPrice, currPrice, enterQty, stopValue);
            }
            else if (stoplossType == 1)
            {
                ret = stoplossChkType2(enterPrice, currPrice, enterQty, stopValue);
            }
            else if (stoplossType == 2)
            {
                ret = stoplossChkType3(enterPrice, currPrice, enterQty, stopValue, marginCallPrice);
            }
            return ret;
        }
        /// <summary>
        /// Long positions trigger at or below enterPrice - stopValue, and shorts at or above
        /// enterPrice + stopValue. Example: a long entered at 10000 with stop 200 triggers at 9800
        /// or lower. A price moving in the position's favour never triggers.
        /// </summary>
        private static bool stoplossChkType1(double enterPrice, double currPrice, double enterQty, double stopValue)
        {
            bool ret = false;
            if (enterPrice == 0 || currPrice == 0 || enterQty == 0 || stopValue == 0)
            {
                return ret;
            }

            if (enterQty > 0)
            {
                if (enterPrice <= currPrice) ret = false;
                else if (enterPrice - stopValue >= currPrice)
                {
                    ret = true;
                }
            }
            else if (enterQty < 0)
            {
                if (enterPrice <= currPrice)
                {
                    if (enterPrice + stopValue <= currPrice)
                    {
                        ret = true;
                    }
                }
                else ret = false;
            }
            return ret;
        }
        private static bool stoplossChkType2(double enterPrice, double currPrice, double enterQty, double stopValue)
        {
            bool ret = false;
            if (enterPrice == 0 || currPrice == 0 || enterQty == 0 || stopValue == 0)
            {
                return ret;
            }
            // stopValue arrives as a percent. Example: 2 becomes 0.02, so a long entered at 10000
            // triggers once the price falls to 9800, where |9800-10000|/10000 = 0.02.
            stopValue = stopValue / 100;
            double nsubval = Math.Abs(currPrice - enterPrice) / enterPrice;
            
            if (enterQty > 0)
            {
                if (enterPrice <= currPrice) ret = false;
                else if (nsubval >= stopValue)
                {
                    ret = true;
                }
            }
            else if (enterQty < 0)
            {
                if (enterPrice <= currPrice)
                {
                    if (nsubval >= stopValue)
                    {
                        ret = true;
                    }
                }
                else ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Triggers once the price comes within stopValue of the margin-call price from the safe
        /// side. Example: a long with margin-call price 9000 and stop 100 triggers at 9100 or
        /// lower. A zero marginCallPrice is not rejected here.
        /// </summary>
        private static bool stoplossChkType3(double enterPrice, double currPrice, double enterQty, double stopValue, double marginCallPrice)
        {
            bool ret = false;
            if (enterPrice == 0 || currPrice == 0 || enterQty == 0 || stopValue == 0)
            {
                return ret;
            }
            if (enterQty > 0)
            {
                if (marginCallPrice + stopValue >= currPrice)
                {
                    ret = true;
                }
            }
            else if (enterQty < 0)
            {
                if (marginCallPrice - stopValue <= currPrice)
                {
                    ret = true;
                }
            }
            return ret;
        }
    }
}
