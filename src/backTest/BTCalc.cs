/*
 * Backtest helpers that turn order settings into a contract quantity and compute
 * liquidation-related prices. Leverage type 0 selects the isolated formulas; any other value
 * selects the cross formulas, which use the wallet coin balance. BtEnterQtyUSD sizes an entry
 * either directly or from a percentage of the balance through Calc. getMarginCallPrice derives the
 * margin-call price, calling getBankruptcyPrice first in the cross case. Positive quantities mean
 * long, negative mean short, and a zero quantity yields 0.
 */
using System;

namespace CytaLor.backTest
{
    class BTCalc
    {
        /// <summary>
        /// With InQtyType 0 the buy or sell quantity is returned as given. Otherwise it is a
        /// percentage, divided by 100 and passed to Calc together with the price and balance, and
        /// the result is cut to a whole number of contracts. enterType must be non-null and exactly
        /// "Buy" or "Sell"; any other string gives 0.
        /// </summary>
        public static double BtEnterQtyUSD(double currbitPrice, double myBitQty, string enterType,
                                           int InBuyLeverage, int InSellLeverage,
                                           int InQtyType, double InBuyQty, double InSellQty, int InleveType)
        {
            double ret = 0;
            if (InQtyType == 0)
            {
                if (enterType.Equals("Buy"))
                {
                    ret = InBuyQty;
                }
                else if (enterType.Equals("Sell"))
                {
                    ret = InSellQty;
                }
            }
            else
            {
                if (enterType.Equals("Buy"))
                {                    
                    if (InleveType == 0)
                    {
                        ret = (int)Calc.getEnterQty(currbitPrice, InBuyLeverage, myBitQty, InBuyQty / 100);
                    }
                    else
                    {
                        // In cross mode leverage is fixed at 1 whatever InBuyLeverage or
                        // InSellLeverage holds.
                        ret = (int)Calc.getEnterQtyCross(currbitPrice, 1, myBitQty, InBuyQty / 100);
                    }
                    
                }
                else if (enterType.Equals("Sell"))
                {
                    if (InleveType == 0)
                    {
                        ret = (int)Calc.getEnterQty(currbitPrice, InSellLeverage, myBitQty, InSellQty / 100);
                    }
                    else
                    {
                        ret = (int)Calc.getEnterQtyCross(currbitPrice, 1, myBitQty, InSellQty / 100);
                    }
                }
                else
                {
                    ret = 0;
                }
            }
            return ret;

        }

        /// <summary>
        /// In isolated mode this is a pure leverage ratio of the entry price. In cross mode the
        /// wallet balance widens the distance, and 1.00075 or 0.99925 adjust the result by a fee
        /// factor. A zero quantity leaves the result at 0.
        /// </summary>
        private static double getBankruptcyPrice(int leveType, double enterPrice, double enterQty, int leveValue, double totalbitCnt)
        {
            double ret = 0;
            double totalQty = 0;
            if (leveType == 0)
            {
                if (enterQty > 0)
                {
                    // Example: entry 10000 at leverage 10 gives 10000*10/11 = 9090.909, truncated
                    // below to 9090.90. A short at the same values gives 10000*10/9 = 11111.11.
                    ret = enterPrice * (leveValue / (leveValue + 1.0));
                }
                else if (enterQty < 0)
                {
                    ret = enterPrice * (leveValue / (leveValue - 1.0));
                }
            }
            else
            {
                if (enterQty > 0)
                {
                    ret = 1.00075 * enterQty / ((enterQty / enterPrice) + (totalbitCnt - 0));
                }
                else if (enterQty < 0)
                {
                    totalQty = enterQty * -1;
                    ret = 0.99925 * totalQty / ((totalQty / enterPrice) - (totalbitCnt - 0));
                }
            }
            // Truncates toward zero to two decimals, without rounding.
            ret = Math.Truncate(ret * 100) / 100;
            return ret;
        }
        /// <summary>
        /// The result is cast to int at the end, so fractions are dropped toward zero.
        /// </summary>
        public static double getMarginCallPrice(int leveType, double enterPrice, double enterQty, int leveValue, double totalbitCnt)
        {
            double retValue = 0;
            double MCPrice = 0;
            double MCrate = 0.005;
            double PosWalletMarginE = 0;

            if (leveType == 0)
            {
                if (enterQty > 0)
                {
                    // The margin-call rate grows with leverage. Example: entry 10000 at leverage
                    // 10 gives a rate of 0.05 and 10000*10/10.95 = 9132.42, returned as 9132. A
                    // short gives 10000*10/9.05 = 11049.72, returned as 11049.
                    MCrate = 0.005 * leveValue;
                    retValue = enterPrice * leveValue / (leveValue + 1.0 - MCrate);
                }
                else if (enterQty < 0)
                {
                    MCrate = 0.005 * leveValue;
                    retValue = enterPrice * leveValue / (leveValue - 1.0 + MCrate);
                }
            }
            else
            {                
                if (enterQty > 0)
                {
                    // The bankruptcy price is needed first because the fee term below divides by
                    // it.
                    MCPrice = getBankruptcyPrice(1, enterPrice, enterQty, leveValue, totalbitCnt);
                    //$walletBalance - abs($quantity) * 0.005 / $entryPrice - abs($quantity) * 0.00075 / $bankruptcyPrice)
                    PosWalletMarginE = totalbitCnt - (enterQty / enterPrice) * 0.005 - ((enterQty * 0.00075) / MCPrice);
                    //abs($quantity) / ($posWalletMarginE + abs($quantity) / $entryPrice)
                    retValue = ((enterQty) / (PosWalletMarginE + ((enterQty) / enterPrice)));
                    
                }
                else if (enterQty < 0)
                {
                    double absQty = enterQty * -1;
                    // The signed quantity is passed on purpose; getBankruptcyPrice makes it
                    // positive itself for shorts.
                    MCPrice = getBankruptcyPrice(1, enterPrice, enterQty, leveValue, totalbitCnt);
                    //$walletBalance - abs($quantity) * 0.005 / $entryPrice - abs($quantity) * 0.00075 / $bankruptcyPrice)
                    PosWalletMarginE = totalbitCnt - (absQty / enterPrice) * 0.005 - ((absQty * 0.00075) / MCPrice);
                    //abs($quantity) / ($posWalletMarginE - abs($quantity) / $entryPrice)
                    retValue = ((absQty) / (PosWalletMarginE - ((absQty) / enterPrice))) * -1;
                }
            }
            return (int)retValue;

        }

    }
}
