/*
 * Adds WaveTrend oscillator columns to a candle table in place: ap = (high + low + close) / 3, esa
 * = EMA of ap over ChLen, d = EMA of |ap - esa| over ChLen, ci = (ap - esa) / (0.015 × d), tci =
 * EMA of ci over AvgLen, wt1 = tci, and wt2 = 4-bar SMA of wt1. SetWaveTrend runs the steps in
 * that order because each reads the columns the one before wrote. Columns added by name hold
 * strings, so each step parses its inputs back, and cells are written by TYPE index, so every new
 * column must land at its TYPE position.
 */
using System;
using System.Data;

namespace CytaLor.indicator
{
    class Wt
    {
        /// <summary>
        /// Every call adds new columns, so a second call on the same table throws on the duplicate
        /// column names.
        /// </summary>
        public void SetWaveTrend( ref DataTable Indt, int ChLen, int AvgLen)
        {
                setAp(ref Indt);
                setesa(ref Indt, ChLen);
                setD(ref Indt, ChLen);
                setCi(ref Indt);
                setTci(ref Indt, AvgLen);
                setWt(ref Indt);

        }

        private void setAp(ref DataTable Indt)
        {
            double temp = 0;


            Indt.Columns.Add("ap");

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                // For example, high 105, low 95 and close 101 give 100.3333…, which is cut to
                // 100.3333 and stored as 100.3.
                temp = (double.Parse(Indt.Rows[i][(int)TYPE.high].ToString()) + double.Parse(Indt.Rows[i][(int)TYPE.low].ToString()) + double.Parse(Indt.Rows[i][(int)TYPE.close].ToString()))/ 3;
                temp = Math.Truncate(temp * 10000) / 10000;
                temp = Math.Round(temp,1);
                Indt.Rows[i][(int)TYPE.ap] = temp;
            }
        }
        private void setesa(ref DataTable Indt, int n1)
        {
            double temp2 = 0;
            Indt.Columns.Add("esa");


            var price = new double[Indt.Rows.Count];

            int column = CommonFunc.DataTableColumnIndex(Indt, "ap");
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                price[i] = double.Parse(Indt.Rows[i][column].ToString());
            }
            var initBuffer = GetEmaCalculate(price, n1);
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                // Rows 0 to n1 inclusive are warm-up and set to 0, which is n1 + 1 rows; with n1 =
                // 10, rows 0 to 10 are 0.
                if(i<= n1)
                    Indt.Rows[i][(int)TYPE.esa] = 0;
                else
                {
                    temp2 = Math.Truncate(initBuffer[i] * 10000) / 10000;
                    temp2 = Math.Round(temp2, 1);
                    Indt.Rows[i][(int)TYPE.esa] = temp2;
                }
                
            }
        }
        /// <summary>
        /// Mean deviation: an EMA of |ap - esa| over n1 bars, written to "d". esa is 0 in its
        /// warm-up rows 0..n1, so dabs is 0 there and the average starts after them.
        /// </summary>
        private void setD(ref DataTable Indt, int n1)
        {
            double temp = 0;


            Indt.Columns.Add("dabs");
            Indt.Columns.Add("d");

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                temp = i <= n1 ? 0 : Math.Abs(double.Parse(Indt.Rows[i][(int)TYPE.ap].ToString()) - double.Parse(Indt.Rows[i][(int)TYPE.esa].ToString()));
                temp = Math.Truncate(temp * 10000) / 10000;
                temp = Math.Round(temp, 1);
                Indt.Rows[i][(int)TYPE.dabs] = temp;
            }


            var price = new double[Indt.Rows.Count];

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                temp = double.Parse(Indt.Rows[i][(int)TYPE.dabs].ToString());
                temp = Math.Truncate(temp * 10000) / 10000;
                // dabs is read back and rounded to two decimals before it is averaged.
                temp = Math.Round(temp, 2);
                price[i] = temp;
            }
            var initBuffer = GetEmaCalculate(price, n1);
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                if (i <= n1)
                    Indt.Rows[i][(int)TYPE.d] = 0;
                else
                {
                    initBuffer[i] = Math.Truncate(initBuffer[i] * 10000) / 10000;
                    temp = Math.Round(initBuffer[i], 1);
                    Indt.Rows[i][(int)TYPE.d] = temp;
                }
            }
        }
        /// <summary>
        /// ci = (ap - esa) / (0.015 * d). Where d is 0, as in every warm-up row, ci is 0.
        /// </summary>
        void setCi(ref DataTable Indt)
        {
            double temp = 0;
            
            Indt.Columns.Add("ci");
            

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                double d = double.Parse(Indt.Rows[i][(int)TYPE.d].ToString());
                temp = d == 0 ? 0 : (double.Parse(Indt.Rows[i][(int)TYPE.ap].ToString()) - double.Parse(Indt.Rows[i][(int)TYPE.esa].ToString())) / (d * 0.015);
                temp = Math.Truncate(temp * 10000) / 10000;
                temp = Math.Round(temp, 2);
                Indt.Rows[i][(int)TYPE.ci] = temp;
            }
        }

        private void setTci(ref DataTable Indt, int n1)
        {
            double temp = 0;

            Indt.Columns.Add("tci");

            var price = new double[Indt.Rows.Count];

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                temp = double.Parse(Indt.Rows[i][(int)TYPE.ci].ToString());
                // ci is rounded to two decimals before the EMA.
                temp = Math.Round(temp * 100) / 100;
                temp = Math.Truncate(temp * 10000) / 10000;
                temp = Math.Round(temp, 2);
                price[i] = temp;

            }
            // Rows 0 to AvgLen are zeroed here, even though ci itself is already 0 on rows 0 to
            // ChLen.
            var initBuffer = GetEmaCalculate(price, n1);
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                if (i <= n1)
                    Indt.Rows[i][(int)TYPE.tci] = 0;
                else
                {
                    temp = Math.Round(initBuffer[i], 2);
                    Indt.Rows[i][(int)TYPE.tci] = temp;
                }
            }
        }
        private void setWt(ref DataTable Indt)
        {
            double temp = 0;


            Indt.Columns.Add("wt1");
            Indt.Columns.Add("wt2");

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                temp = double.Parse(Indt.Rows[i][(int)TYPE.tci].ToString());
                // wt1 is tci unchanged, so the cross test in the backtest compares tci with its
                // own 4-bar average.
                Indt.Rows[i][(int)TYPE.wt1] = temp;
            }

            var price = new double[Indt.Rows.Count];

            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                price[i] = double.Parse(Indt.Rows[i][(int)TYPE.wt1].ToString());
            }
            var initBuffer = GetSmaCalculate(price);
            for (int i = 0; i < Indt.Rows.Count; i++)
            {
                // Only wt2 is rounded here, to two decimals; wt1 keeps tci's rounding.
                temp = Math.Round(initBuffer[i], 2);
                Indt.Rows[i][(int)TYPE.wt2] = temp;
            }
        }

        /// <summary>
        /// Standard EMA with multiplier 2 / (period + 1), cut to six decimals. Example: period 10
        /// gives 0.181818. Leading zeros are the warm-up rows of an earlier step: they stay 0, and
        /// the seed is the first value after them, so that output equals it. An empty array
        /// throws on price[0].
        /// </summary>
        public static double[] GetEmaCalculate(double[] price, int period)
        {
            var buffer = new double[price.Length];

            int start = 0;
            // The scan stops at the last index, so an array of all zeros seeds from its last
            // element and every output is 0.
            while (start < price.Length - 1 && price[start] == 0)
            {
                start++;
            }
            var currentEMA = price[start];
            var multiplier = 2.0 / (1 + period);

            multiplier = Math.Truncate(multiplier * 1000000) / 1000000;
            for (var i = start; i < price.Length; i++)
            {

                currentEMA += multiplier * (price[i] - currentEMA);
                // A NaN, for example from a NaN input, resets the average to 0, and the later rows
                // build up again from there.
                if (Double.IsNaN(currentEMA))
                {
                    currentEMA = 0;
                }
                buffer[i] = currentEMA;
            }

            return buffer;
        }

        public static double[] GetSmaCalculate(double[] price)
        {
            // Fixed 4-bar window: rows 0 to 2 stay 0, and the values 1, 2, 3 and 6 give 3 at row
            // 3. An empty array throws on price[0].
            int period = 4;
            var buffer = new double[price.Length];

            var currentSma = price[0];

            for (var i = 0; i < price.Length; i++)
            {
                if (i < (period - 1))
                {
                    buffer[i] = 0;
                }
                
                else
                {
                    currentSma = (price[i - 3] + price[i - 2] + price[i - 1] + price[i])/4;
                    
                    buffer[i] = currentSma;
                }
            }

            return buffer;
        }
    }
}
