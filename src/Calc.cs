using System;

namespace CytaLor
{
    /// <summary>
    /// Order size, fee and profit arithmetic shared by live trading and the backtest. Quantities
    /// are USD contracts; a positive quantity is long, a negative one short.
    /// </summary>
    static class Calc
    {
        // 승률(%) : 이긴 횟수 / 전체 횟수
        public static double getWinRate(int victoryUp, int victoryDown)
        {
            if (victoryUp + victoryDown == 0)
            {
                return 0;
            }
            return Math.Round((double)victoryUp / (victoryUp + victoryDown) * 100, 2);
        }

        public static double getMin(double[] values)
        {
            return CommonFunc.GetMin(values);
        }

        public static double getMax(double[] values)
        {
            return CommonFunc.GetMax(values);
        }

        // 진입 수량(USD) = 가격 x 잔고(BTC) x 레버리지 x 비율
        public static double getEnterQty(double price, int leverage, double myBitQty, double rate)
        {
            return price * myBitQty * leverage * rate;
        }

        // 교차 레버리지 진입 수량(USD)
        public static double getEnterQtyCross(double price, int leverage, double myBitQty, double rate)
        {
            return price * myBitQty * leverage * rate;
        }

        // USD 수량의 BTC 가치
        public static double GetDollerToBit(double dollar, double price)
        {
            return dollar / price;
        }

        // 수수료 : feeRate 는 % 단위, 0.075 는 0.075%
        public static double geFeePrice(double amount, double feeRate)
        {
            return amount * feeRate / 100;
        }

        /// <summary>
        /// Profit in percent of the entry price, cut to two decimals; the sign of qty gives the
        /// side. Entry 10000, now 10500: long +5, short -5.
        /// </summary>
        public static double getlossprofitPer(double nowPrice, double enterPrice, double qty)
        {
            double per = 0;
            if (enterPrice == 0 || qty == 0)
            {
                return 0;
            }
            per = (nowPrice - enterPrice) / enterPrice * 100;
            if (qty < 0)
            {
                per *= -1;
            }
            return Math.Truncate(per * 100) / 100;
        }

        // value 가 basePrice 의 몇 배인지 (10000, 200 -> 0.02)
        public static double getNormalPer(double basePrice, double value)
        {
            return value / basePrice;
        }

        // 수익률(per, 0.02 = 2%)에 해당하는 가격
        public static double getPriceFromPer(double qty, double price, double per)
        {
            if (qty < 0)
            {
                return price * (1 - per);
            }
            return price * (1 + per);
        }

        // 시작 잔고 대비 수익률(%)
        public static double getTotalgainPer(double startBit, double nowBit)
        {
            return Math.Truncate((nowBit - startBit) / startBit * 100 * 100) / 100;
        }
    }
}
