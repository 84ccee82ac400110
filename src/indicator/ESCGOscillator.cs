/*
 * Computes the oscillator in one forward pass over the rows, keeping the price, centre-of-gravity
 * and normalised arrays so that each row can look back over earlier rows. The table must hold
 * parseable highPrice and lowPrice columns.
 */
using System;
using System.Data;

namespace CytaLor.indicator
{
    /// <summary>
    /// Ehlers' stochastic centre-of-gravity oscillator on (high + low) / 2. Adds "v2", the
    /// oscillator scaled to -1..1, and "t", its trigger 0.96 x (previous v2 + 0.02). Typical
    /// settings: length 8, overbought/oversold 0.8.
    /// </summary>
    class ESCGOscillator
    {
        public void SetOscillator(int length, ref DataTable Indt)
        {
            int count = Indt.Rows.Count;
            int iHigh = CommonFunc.DataTableColumnIndex(Indt, "highPrice");
            int iLow = CommonFunc.DataTableColumnIndex(Indt, "lowPrice");
            double[] price = new double[count];
            double[] cg = new double[count];
            double[] v1 = new double[count];
            double v2 = 0;

            Indt.Columns.Add("v2");
            Indt.Columns.Add("t");

            for (int i = 0; i < count; i++)
            {
                price[i] = (double.Parse(Indt.Rows[i][iHigh].ToString()) + double.Parse(Indt.Rows[i][iLow].ToString())) / 2;

                // 무게중심 : 최근 봉이 가중치 1
                double num = 0, den = 0;
                // The window shrinks near the start: row 0 uses one price, row 1 uses two, and so
                // on up to length.
                for (int k = 0; k < length && i - k >= 0; k++)
                {
                    num += (1 + k) * price[i - k];
                    den += price[i - k];
                }
                // Example with length 3 and three equal prices p: num = 6p and den = 3p, so cg =
                // -2 + 2 = 0.
                cg[i] = den != 0 ? -num / den + (length + 1) / 2.0 : 0;

                double maxCg = cg[i], minCg = cg[i];
                for (int k = 1; k < length && i - k >= 0; k++)
                {
                    maxCg = Math.Max(maxCg, cg[i - k]);
                    minCg = Math.Min(minCg, cg[i - k]);
                }
                // Scales cg against its range over the last length rows; a flat range gives 0, not
                // a division by zero.
                v1[i] = maxCg != minCg ? (cg[i] - minCg) / (maxCg - minCg) : 0;

                double prevV2 = v2;
                // Weights 4-3-2-1 over 10, with rows before the start counted as 0.
                v2 = (4 * v1[i] + 3 * V(v1, i - 1) + 2 * V(v1, i - 2) + V(v1, i - 3)) / 10;
                // Maps 0..1 onto -1..1.
                v2 = 2 * (v2 - 0.5);

                Indt.Rows[i]["v2"] = Math.Round(v2, 4);
                // Uses v2 from the row before; on row 0 prevV2 is 0, so t = 0.96 × 0.02 = 0.0192.
                Indt.Rows[i]["t"] = Math.Round(0.96 * (prevV2 + 0.02), 4);
            }
        }

        private static double V(double[] values, int index)
        {
            return index >= 0 ? values[index] : 0;
        }
    }
}
