/*
 * Walks the candle rows in order, carrying the previous close, both trailing bands and the trend
 * from one row to the next. Each row gets its bands, trailing bands, trend and turn signal. The
 * added columns are written by position 6 to 12, so the table must hold exactly six columns before
 * the call, with the ATR in column 5.
 */
using System;
using System.Data;

namespace CytaLor.indicator
{
    /// <summary>
    /// SuperTrend on a candle table whose column 5 holds the ATR (DataSort.SetAtrValue). The bands
    /// are (high + low) / 2 -/+ factor x ATR; "Result" (column 12) is 1 on the bar where the
    /// trend turns up, -1 where it turns down and 0 otherwise.
    /// </summary>
    class superTrend
    {
        private int _factor;

        public superTrend(int factor)
        {
            _factor = factor;
        }

        public void getSuperTrend(ref DataTable Indt)
        {
            int iHigh = CommonFunc.DataTableColumnIndex(Indt, "highPrice");
            int iLow = CommonFunc.DataTableColumnIndex(Indt, "lowPrice");
            int iClose = CommonFunc.DataTableColumnIndex(Indt, "closePrice");

            // 6 ~ 12 컬럼
            Indt.Columns.Add("hl2");
            Indt.Columns.Add("up");
            Indt.Columns.Add("dn");
            Indt.Columns.Add("TrendUp");
            Indt.Columns.Add("TrendDown");
            Indt.Columns.Add("Trend");
            Indt.Columns.Add("Result");

            double prevClose = 0, prevTrendUp = 0, prevTrendDown = 0;
            // Starting at 1 means the first row's trend is up.
            int prevTrend = 1;
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                double high = double.Parse(Indt.Rows[i][iHigh].ToString());
                double low = double.Parse(Indt.Rows[i][iLow].ToString());
                double close = double.Parse(Indt.Rows[i][iClose].ToString());
                // The ATR is read by position, not by name.
                double atr = double.Parse(Indt.Rows[i][5].ToString());
                double hl2 = (high + low) / 2;
                double up = hl2 - _factor * atr;
                double dn = hl2 + _factor * atr;
                double trendUp = up;
                double trendDown = dn;
                int trend = prevTrend;
                int result = 0;

                // ATR 이 없는 초기 봉은 추세를 판단하지 않는다.
                if (i > 0 && atr != 0)
                {
                    // The lower band only ratchets up while the previous close stayed above it.
                    // Example: up 100, previous TrendUp 105, previous close 110 gives 105.
                    trendUp = prevClose > prevTrendUp ? Math.Max(up, prevTrendUp) : up;
                    trendDown = prevClose < prevTrendDown ? Math.Min(dn, prevTrendDown) : dn;
                    // A close above the previous upper band turns the trend up, and a close below
                    // the previous lower band turns it down. Otherwise the trend carries over.
                    if (close > prevTrendDown)
                    {
                        trend = 1;
                    }
                    else if (close < prevTrendUp)
                    {
                        trend = -1;
                    }
                    // Result is nonzero only on the row where the trend flips.
                    if (trend != prevTrend)
                    {
                        result = trend;
                    }
                }

                // Only the stored values are rounded; the unrounded ones carry to the next row.
                Indt.Rows[i][6] = Math.Round(hl2, 2);
                Indt.Rows[i][7] = Math.Round(up, 2);
                Indt.Rows[i][8] = Math.Round(dn, 2);
                Indt.Rows[i][9] = Math.Round(trendUp, 2);
                Indt.Rows[i][10] = Math.Round(trendDown, 2);
                Indt.Rows[i][11] = trend;
                Indt.Rows[i][12] = result;

                // These carry forward even from rows skipped for a zero ATR.
                prevClose = close;
                prevTrendUp = trendUp;
                prevTrendDown = trendDown;
                prevTrend = trend;
            }
        }
    }
}
