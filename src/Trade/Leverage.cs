/*
 * Sets and reads leverage on the futures markets. Upbit has no leverage here, so both methods
 * return early for it. setLeverage skips the exchange when the requested value already matches and
 * checks the range. It then sends the value through the Bybit or BitMex client and hands the value
 * the exchange reports back through newLeve.
 */
using CytaLor.marketApi;
using System.Windows.Forms;

namespace CytaLor.Trade
{
    /// <summary>
    /// 레버리지 설정
    /// </summary>
    internal class Leverage
    {

        /// <summary>
        /// 레버리지 변경
        /// </summary>
        /// <param name="InOldLeveValue"></param>
        /// <param name="InsettingLeve"></param>
        /// <param name="newLeve"></param>
        /// <param name="Log"></param>
        /// <returns></returns>
        public bool setLeverage(int InMarket, int InOldLeveValue, int InsettingLeve, ref int newLeve, ref string Log)
        {
            bool bRes = false;
            string OutNewLeve = "";

            if (InMarket == GlobalConst._Market_Upbit)
            {
                return true;
            }

            // No call is made when nothing changes. An old value of 100 with a request of 0 also
            // counts as unchanged, and newLeve becomes 0.
            if (InOldLeveValue == InsettingLeve || (InOldLeveValue == 100 && InsettingLeve == 0))
            {
                newLeve = InsettingLeve;
                return true;
            }
            // Requests outside 0 to 99 fail with Str.mainProcessError16 in Log. This includes the
            // -1 that getSettingLeve in mainProcess returns when neither leverage option fits.
            if (InsettingLeve < 0 || InsettingLeve >= 100)
            {
                Log = Str.mainProcessError16;
                return bRes;
            }

            if (InMarket == GlobalConst._Market_ByBit)  //Bybit
            {
                bRes = bybitApi.setLeverage(InsettingLeve.ToString(), ref OutNewLeve, ref Log);
            }
            else if (InMarket == GlobalConst._Market_BitMex)// Bitmex
            {
                bmApiControll bApi = new bmApiControll();
                bRes = bApi.setLeverage(InsettingLeve.ToString(), ref OutNewLeve, ref Log);
            }

            // newLeve changes only when the exchange returned a value. An empty reply leaves the
            // caller's value as it was, and non-numeric text makes int.Parse throw.
            if (OutNewLeve != "")
                newLeve = int.Parse(OutNewLeve);
            return bRes;
        }


        /// <summary>
        /// 레버리지 확인
        /// </summary>
        /// <returns></returns>
        public string getLeverage(int InMarket,ref string Log)
        {
            string outLeve = "";
            string curLeve = "";

            if (InMarket == GlobalConst._Market_Upbit)
            {
                return outLeve;
            }

            if (InMarket == GlobalConst._Market_ByBit) //Bybit
            {
                // Bybit's leverage is read from g_Position after its position query, while the
                // BitMex client returns it directly. A market code matching neither returns an
                // empty string.
                bybitApi.getPosition();
                curLeve = GlobalConst.g_Position.leverage.ToString();
            }
            else if (InMarket == GlobalConst._Market_BitMex)// Bitmex
            {
                bmApiControll bApi = new bmApiControll();
                curLeve = bApi.getLeverage(ref Log);
            }
            
            outLeve = curLeve;

            return outLeve;
        }
    }
}
