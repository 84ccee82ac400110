// Stand-in for TA-Lib's .NET Core class (TicTacTec.TA.Library), which no registry here serves.
// It holds only the two members DataSort calls, computed as TA-Lib does: outReal[0] belongs to
// input index outBegIdx, and outNBElement values are written.
namespace TicTacTec.TA.Library
{
    public class Core
    {
        public enum RetCode
        {
            Success,
            BadParam
        }

        /// <summary>
        /// Wilder's average true range: the first value, at index optInTimePeriod, is the mean of
        /// the true ranges of bars 1..period; each later one is (prev * (period - 1) + TR) / period.
        /// </summary>
        public static RetCode Atr(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            if (optInTimePeriod < 1 || endIdx < startIdx)
            {
                return RetCode.BadParam;
            }
            int first = System.Math.Max(startIdx, optInTimePeriod);
            if (first > endIdx)
            {
                return RetCode.Success;
            }
            double atr = 0;
            for (int i = 1; i <= endIdx; i++)
            {
                double tr = System.Math.Max(inHigh[i] - inLow[i], System.Math.Max(System.Math.Abs(inHigh[i] - inClose[i - 1]), System.Math.Abs(inLow[i] - inClose[i - 1])));
                if (i <= optInTimePeriod)
                {
                    atr += tr / optInTimePeriod;
                }
                else
                {
                    atr = (atr * (optInTimePeriod - 1) + tr) / optInTimePeriod;
                }
                if (i >= first)
                {
                    outReal[outNBElement++] = atr;
                }
            }
            outBegIdx = first;
            return RetCode.Success;
        }

        /// <summary>
        /// Simple moving average: outReal[k] is the mean of the period inputs ending at index
        /// outBegIdx + k, with outBegIdx at least optInTimePeriod - 1.
        /// </summary>
        public static RetCode Sma(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            if (optInTimePeriod < 1 || endIdx < startIdx)
            {
                return RetCode.BadParam;
            }
            int first = System.Math.Max(startIdx, optInTimePeriod - 1);
            double sum = 0;
            for (int i = 0; i <= endIdx; i++)
            {
                sum += inReal[i];
                if (i >= optInTimePeriod)
                {
                    sum -= inReal[i - optInTimePeriod];
                }
                if (i >= first)
                {
                    outReal[outNBElement++] = sum / optInTimePeriod;
                }
            }
            outBegIdx = first;
            return RetCode.Success;
        }
    }
}
