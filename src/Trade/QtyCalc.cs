/*
 * Turns order settings into an order size, either passing a typed amount through or sizing it as a
 * percentage of holdings. EnterQtyUpbit works in KRW and, for a nonzero side, divides by the live
 * Upbit price to get a coin volume. BtEnterQtyUSD fetches the chosen market's live price and hands
 * percentage sizing to Calc. Each price comes from a new WinHttp object, and 0 comes back whenever
 * inputs match no case or the price is 0.
 */
using System;
using System.Windows.Forms;

namespace CytaLor.Trade
{
    class QtyCalc
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////
        // 업비트 주문수량 계산 - KRW원화
        //  [입력 : QtySide : Buy, Sell], [InQtyType : 0(1화면수량), 1(비중%)], myWallet, InBuyQty
        //  0(1화면수량) : 수량이 바로 입력됨
        //  1(비중%) : 보유원화에서에서 비중
        ///////////////////////////////////////////////////////////////////////////////////////////////
        public double EnterQtyUpbit(int QtySide, double InQtyType, double myWallet, double InBuyQty)
        {
            double rtnQty = 0;
            double fPrice = 0;


            //주문수량 구하기
            if (QtySide == 0)
            {
                // Side 0 yields a KRW amount, not a coin volume. InQtyType is a double, so only
                // exactly 0 or 1 picks a branch; any other value returns 0.
                if (InQtyType == 0)
                {
                    // An amount above the wallet is refused with 0 rather than capped to the
                    // balance.
                    if (InBuyQty > myWallet)
                    {
                        return 0;
                    }

                    // The next step cuts the amount to whole thousands, e.g. 25,600 becomes
                    // 25,000; anything under 1,000 becomes 0.
                    rtnQty = InBuyQty;

                    //천원미만 절삭처리
                    rtnQty = Math.Truncate(rtnQty / 1000) * 1000;
                }
                else if (InQtyType == 1)
                {
                    // Example: a wallet of 1,234,567 at 30 gives 370,370 after the int cast, then
                    // 370,000.
                    rtnQty = (int)(myWallet * (InBuyQty / 100));

                    //천원미만 절삭처리
                    rtnQty = Math.Truncate(rtnQty / 1000) * 1000;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                WinHttp whObj = new WinHttp();
                // The price is truncated to whole units of 10,000 KRW, e.g. 52,345,678 becomes
                // 5,234, so volumes are computed against 52,340,000.
                fPrice = (int)((int)whObj.GetPriceUP() / 10000.0);

                // A failed price request, or a price under 10,000 KRW, leaves 0: no volume.
                if (fPrice == 0)
                {
                    return 0;
                }

                // Any nonzero side lands here. An InQtyType other than 0 or 1 leaves the result 0.
                if (InQtyType == 0)
                {
                    if (InBuyQty > myWallet)
                    {
                        return 0;
                    }

                    // Example: 1,000,000 KRW at fPrice 5,234 gives 0.0191058…, which the next line
                    // cuts to four decimals, 0.0191.
                    rtnQty = InBuyQty / fPrice / 10000;
                    rtnQty = Math.Truncate(rtnQty * 10000) / 10000;
                }
                else if (InQtyType == 1)
                {
                    // Example: a wallet of 1,000,000 at 50 with fPrice 5,234 gives 0.009553…, cut
                    // to 0.0095.
                    rtnQty = (myWallet * (InBuyQty / 100) / fPrice) / 10000;
                    rtnQty = Math.Truncate(rtnQty * 10000) / 10000;
                }
            }

            return rtnQty;
        }


        ///////////////////////////////////////////////////////////////////////////////////////////////
        // 비트멕스 주문수량 계산 - USD달러
        //  [입력 : enterType : Buy, Sell], [InQtyType : 0(1화면수량), 1(비중%)], myBitQty, Leverage
        //  0(1화면수량) : 수량이 바로 입력됨
        //  1(비중%) : 보유수량에서 비중
        ///////////////////////////////////////////////////////////////////////////////////////////////
        public double BtEnterQtyUSD(int InMarket, double myBitQty, string enterType, int InBuyLeverage, int InSellLeverage, int InQtyType, double InBuyQty, double InSellQty, int InleveType)
        {
            double rtnQty = 0;
            double fPrice = 0;



            //주문수량 구하기
            if (InQtyType == 0)
            {
                // The typed quantity is returned with no price request and no rounding. Any
                // enterType other than the exact, case-sensitive "Buy" or "Sell" returns 0.
                if (enterType.Equals("Buy"))
                {
                    rtnQty = InBuyQty;
                }
                else if (enterType.Equals("Sell"))
                {
                    rtnQty = InSellQty;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                // Any nonzero InQtyType takes this path. A market other than the three handled
                // leaves fPrice at 0, so the method returns 0.
                WinHttp whObj = new WinHttp();

                //---------------------------------------------------------------------
                // Bitmax
                //---------------------------------------------------------------------
                if (InMarket == GlobalConst._Market_BitMex)
                {
                    fPrice = (int)whObj.GetPriceBM(GlobalConst.g_IsTestNet);
                }
                //---------------------------------------------------------------------
                // BybitAPI
                //---------------------------------------------------------------------
                else if (InMarket == GlobalConst._Market_ByBit)
                {
                    fPrice = (int)whObj.GetPriceBY(GlobalConst.g_IsTestNet);
                }
                //---------------------------------------------------------------------
                // Upbit
                //---------------------------------------------------------------------
                else if (InMarket == GlobalConst._Market_Upbit)
                {
                    fPrice = (int)whObj.GetPriceUP();
                }


                if (fPrice == 0)
                {
                    return 0;
                }


                //주문수량
                if (enterType.Equals("Buy"))
                {
                    // InleveType 0 passes the side's leverage and the percentage as a fraction (30
                    // becomes 0.3). Any other value uses the cross variant with a fixed 100 and
                    // the percentage over 10,000 (30 becomes 0.003). The int cast truncates Calc's
                    // result.
                    if (InleveType == 0)
                    {
                        rtnQty = (int)Calc.getEnterQty(fPrice, InBuyLeverage, myBitQty, InBuyQty / 100);
                    }
                    else
                    {
                        rtnQty = (int)Calc.getEnterQtyCross(fPrice, 100, myBitQty, InBuyQty / 10000);
                    }
                }
                else if (enterType.Equals("Sell"))
                {
                    if (InleveType == 0)
                    {
                        rtnQty = (int)Calc.getEnterQty(fPrice, InSellLeverage, myBitQty, InSellQty / 100);
                    }
                    else
                    {
                        rtnQty = (int)Calc.getEnterQtyCross(fPrice, 100, myBitQty, InSellQty / 10000);
                    }
                }
                else
                {
                    rtnQty = 0;
                }
            }


            return rtnQty;
        }
    }
}
