/*
 * Places a market order on Bybit for the side given by the constructor's signal and turns the
 * reply into a short log entry. SetBating retries bybitApi.setOrder up to refailtryCnt times, then
 * reads price and qty out of whatever setOrder left in errorLog.
 */
using CytaLor.marketApi;

namespace CytaLor.Trade
{
    /// <summary>
    /// 진입 - 바이비트 : market order in the signal's direction.
    /// </summary>
    internal class BatingBY
    {
        private int _stDirection; //(  1:up,-1:down, 0:홀드 )

        public BatingBY(int signal)
        {
            _stDirection = signal;
        }

        /// <summary>
        /// Returns 1 with "(side,price,qty)" in errorLog, or 0 with the exchange reply.
        /// </summary>
        public int SetBating(int InQty, int refailtryCnt, ref string errorLog)
        {
            // If refailtryCnt is zero or negative the loop never runs, so this stays false and 0
            // is returned with errorLog untouched.
            bool bResult = false;
            // Any direction other than 1, including -1, gives a sell.
            string side = _stDirection == 1 ? GlobalConst._S_Buy : GlobalConst._S_Sell;

            if (_stDirection == 0)
            {
                return 1;
            }
            if (InQty == 0)
            {
                errorLog = Str.mainProcessError1;
                return 0;
            }

            for (int i = 0; i < refailtryCnt; i++)
            {
                bResult = bybitApi.setOrder(side, InQty.ToString(), ref errorLog);
                if (bResult)
                    break;
                // The 1.2 s pause also follows the last failed try, just before 0 is returned.
                CommonFunc.Delay(1200);
            }
            if (bResult == false)
            {
                return 0;
            }
            // errorLog is overwritten here, so the raw reply is only kept on failure.
            errorLog = "(" + side + "," + CommonFunc.getLogPrice("price", errorLog) + "," + Str.BTEnterQty + ":" + CommonFunc.getLogPrice("qty", errorLog) + ")";
            return 1;
        }
    }
}
