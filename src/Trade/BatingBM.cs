using CytaLor.marketApi;

namespace CytaLor.Trade
{
    /// <summary>
    /// 진입 - 비트맥스 : market order in the signal's direction.
    /// </summary>
    internal class BatingBM
    {
        private static string _OrderText = "Bating";
        private int _stDirection; //(  1:up,-1:down, 0:홀드 )

        public BatingBM(int signal)
        {
            _stDirection = signal;
        }

        /// <summary>
        /// Returns 1 with "(side,price,qty)" in errorLog, or 0 with the exchange reply.
        /// </summary>
        public int SetBating(int InQty, int refailtryCnt, ref string errorLog)
        {
            string responseStr = "";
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

            bmApiControll bmApi = new bmApiControll();
            for (int i = 0; i < refailtryCnt; i++)
            {
                // BitMEX 오류는 따옴표를 뺀 응답의 "error:" 로 찾는다.
                responseStr = bmApi.MarketOrders(side, InQty.ToString(), _OrderText).Replace("\"", "");
                if (responseStr.IndexOf("error:") == -1)
                {
                    errorLog = "(" + side + "," + CommonFunc.getLogPrice("price", responseStr) + "," + Str.BTEnterQty + ":" + CommonFunc.getLogPrice("orderQty", responseStr) + ")";
                    return 1;
                }
                CommonFunc.Delay(1200);
            }
            errorLog = responseStr;
            return 0;
        }
    }
}
