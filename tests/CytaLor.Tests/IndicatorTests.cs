/*
 * Checks the indicator math on synthetic candle tables that have the same columns DataSort reads.
 * SuperTrend is checked for where it turns on a fall followed by a spike and a drop. WaveTrend and
 * the ESCG oscillator are checked for their columns, averages, cross point and ranges on a
 * V-shaped series. DataSort is checked for parsing a Bybit candle reply and for regrouping hourly
 * rows into 4Hour and Upbit 12Hour bars.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace CytaLor.Tests
{
    public class IndicatorTests
    {
        // DataSort.InputDataTable 과 같은 열의 캔들 표. prices 는 봉의 중간 가격.
        private static DataTable Candles(double[] prices, bool falling)
        {
            DataTable dt = TestEnv.CandleTable();
            for (int i = 0; i < prices.Length; i++)
            {
                // A falling bar opens at p + 25 and closes at p - 25; a rising bar is the reverse.
                // Every bar also gets high p + 50 and low p - 50, a range of 100.
                double p = prices[i], d = falling ? 25 : -25;
                // Rows are one hour apart, and the prices are stored as strings, as in the parsed
                // tables.
                dt.Rows.Add(new DateTime(2026, 10, 1).AddHours(i), (p + d).ToString(), (p - d).ToString(), (p + 50).ToString(), (p - 50).ToString());
            }
            return dt;
        }

        [Fact]
        public void SuperTrendTurnsWhereThePriceBreaksTheBand()
        {
            // 30 봉 하락, 30 번째 봉에서 급등, 41 번째 봉에서 급락.
            double[] prices = Enumerable.Range(0, 50).Select(i => i < 30 ? 30000 - 100.0 * i : i < 41 ? 29000 : 26500).ToArray();
            DataTable dt = Candles(prices, true);

            DataSort ds = new DataSort();
            ds.InpuAtrData(ref dt);
            ds.SetAtrValue(ref dt, 7);
            // SuperTrend reads the ATR columns, so the two DataSort calls must run first.
            new indicator.superTrend(2).getSuperTrend(ref dt);

            Assert.Equal("Result", dt.Columns[12].ColumnName);
            // Rows 0 to 6 are the warm-up and hold 0 in column 5.
            Assert.Equal("0", dt.Rows[6][5].ToString());
            // During the steady fall each previous close is p + 75, so |low - previous close| =
            // |(p - 50) - (p + 75)| = 125. That exceeds the bar range of 100, making 125 the value
            // from row 7 on.
            Assert.Equal(125.0, double.Parse(dt.Rows[7][5].ToString()));
            int[] ups = Enumerable.Range(0, 50).Where(i => dt.Rows[i][12].ToString() == "1").ToArray();
            int[] downs = Enumerable.Range(0, 50).Where(i => dt.Rows[i][12].ToString() == "-1").ToArray();
            Assert.Equal(new[] { 30 }, ups);
            // The trend is first set down on row 7, the first row after the warm-up. The only up
            // turn is the spike at row 30, and the drop at row 41 turns it down again.
            Assert.Equal(new[] { 7, 41 }, downs);
        }

        [Fact]
        public void WaveTrendAndOscillatorFillTheColumnsTheSignalReads()
        {
            // V 자 : 60 봉 하락 (마지막 4 봉은 더 가파르게) 후 40 봉 상승.
            double[] prices = Enumerable.Range(0, 100).Select(i => i < 60 ? 36000 - 100.0 * i - (i > 55 ? 200.0 * (i - 55) : 0) : 30000 + 150.0 * (i - 60)).ToArray();
            DataTable wt = Candles(prices, false);
            // A copy gives both indicators identical input while keeping their columns in separate
            // tables.
            DataTable osc = wt.Copy();

            new indicator.Wt().SetWaveTrend(ref wt, 10, 21);
            new indicator.ESCGOscillator().SetOscillator(8, ref osc);

            Assert.Equal(11, CommonFunc.DataTableColumnIndex(wt, "wt1"));
            Assert.Equal(12, CommonFunc.DataTableColumnIndex(wt, "wt2"));
            double[] wt1 = wt.Rows.Cast<DataRow>().Select(r => double.Parse(r["wt1"].ToString())).ToArray();
            double[] wt2 = wt.Rows.Cast<DataRow>().Select(r => double.Parse(r["wt2"].ToString())).ToArray();
            // wt2 is the four-bar average of wt1, rounded to 2 decimals.
            Assert.Equal(Math.Round((wt1[96] + wt1[97] + wt1[98] + wt1[99]) / 4, 2), wt2[99], 6);
            // The first upward cross of wt1 over wt2 from row 31 on must come after the bottom,
            // between rows 60 and 70.
            int cross = Enumerable.Range(31, 69).First(i => wt1[i - 1] <= wt2[i - 1] && wt1[i] > wt2[i]);
            Assert.InRange(cross, 60, 70);
            Assert.True(wt1[50] < 0 && wt1[99] > 0);
            // 100 씩 꾸준한 하락 : 평균 편차는 450 근처, wt1 은 -66.67 근처. 준비 구간의 0 은 계산에 들어가지 않는다.
            Assert.InRange(double.Parse(wt.Rows[11]["d"].ToString()), 400, 500);
            Assert.InRange(wt1[22], -70, -64);
            // No row's ci may be infinite, warm-up rows included.
            Assert.All(wt.Rows.Cast<DataRow>(), r => Assert.False(double.IsInfinity(double.Parse(r["ci"].ToString()))));

            double[] v2 = osc.Rows.Cast<DataRow>().Select(r => double.Parse(r["v2"].ToString())).ToArray();
            Assert.All(v2, v => Assert.InRange(v, -1, 1));
            // t on the last row is built from the previous row's v2: 0.96 * (v2[98] + 0.02),
            // rounded to 4 places.
            Assert.Equal(Math.Round(0.96 * (v2[98] + 0.02), 4), double.Parse(osc.Rows[99]["t"].ToString()), 6);
            // v2 must be above 0.5 in the rise (row 65) and below -0.5 in the fall (row 55).
            Assert.True(v2[65] > 0.5 && v2[55] < -0.5);
        }

        [Fact]
        public void CandleTextIsReadAndRegroupedFromTheFirstWholeCandle()
        {
            DataSort ds = new DataSort();
            DataTable read = TestEnv.CandleTable();
            Assert.Equal(1, ds.InputDataTable("bybit", "{\"result\":[{\"id\":1,\"start_at\":1790000000,\"open\":100,\"high\":110,\"low\":90,\"close\":105,\"volume\":1}]}", ref read));
            // Prices are stored as strings, so the close reads back as "105".
            Assert.Equal("105", read.Rows[0]["closePrice"]);

            // 4시간 봉은 01, 05, 09 시에, 업비트 12시간 봉은 09, 21 시에 시작한다.
            Func<int, int, DataTable> hours = (first, count) =>
            {
                DataTable dt = TestEnv.CandleTable();
                for (int i = 0; i < count; i++)
                {
                    // Row i opens at 100 + i, closes at 101 + i, has high 102 + i and low 99 + i.
                    dt.Rows.Add(new DateTime(2026, 10, 1, first, 0, 0).AddHours(i), (100 + i).ToString(), (101 + i).ToString(), (102 + i).ToString(), (99 + i).ToString());
                }
                return dt;
            };
            DataTable whole = ds.InputLowDataReSet2("4Hour", hours(1, 9));
            Assert.Equal(new[] { 1, 5, 9 }, whole.Rows.Cast<DataRow>().Select(r => ((DateTime)r[0]).Hour));
            // The first 4Hour bar is built from the 01 to 04 rows. It takes the first open (100),
            // the close of row 3 (104), the high 102 + 3 = 105 and the low 99.
            Assert.Equal(new object[] { "100", "104", "105", "99" }, whole.Rows[0].ItemArray.Skip(1));
            // Starting at 03, the 03 and 04 rows come before the first 4Hour start and are
            // dropped, so bars begin at 05.
            Assert.Equal(new[] { 5, 9 }, ds.InputLowDataReSet2("4Hour", hours(3, 7)).Rows.Cast<DataRow>().Select(r => ((DateTime)r[0]).Hour));
            // Hours 02 to 04 contain no 4Hour start, yet the result still holds one row.
            Assert.Equal(1, ds.InputLowDataReSet2("4Hour", hours(2, 3)).Rows.Count);
            // Thirteen hourly rows from 09 to 21 give Upbit 12Hour bars at 09 and 21.
            Assert.Equal(new[] { 9, 21 }, ds.InputLowDataReSet2Upbit("12Hour", hours(9, 13)).Rows.Cast<DataRow>().Select(r => ((DateTime)r[0]).Hour));
        }
    }
}
