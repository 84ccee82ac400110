/*
 * Checks the backtest's arithmetic on hand-built data: each test writes the static state of
 * backTestControll (g_Table, g_Dv, g_PositionBT and the current time) directly, then calls one
 * routine of backTestControll, profit or BTCalc and compares what it returns or leaves behind with
 * values worked by hand.
 */
using System;
using System.Data;
using CytaLor.backTest;
using Xunit;

namespace CytaLor.Tests
{
    /// <summary>
    /// The worked examples of the backtest's comments, computed through Calc by the code that
    /// uses it.
    /// </summary>
    public class CalcRuleTests
    {
        private static readonly DateTime Bar1 = new DateTime(2026, 10, 1, 10, 0, 0);

        // 10:00 봉 (시가 10000, 고가 10300, 저가 9700) 과 11:00 봉.
        private static void LoadBars()
        {
            DataTable dt = TestEnv.CandleTable();
            dt.Rows.Add(Bar1, "10000", "10000", "10300", "9700");
            dt.Rows.Add(Bar1.AddHours(1), "10000", "10000", "10000", "10000");
            // g_Table and g_TableLow share one table, and g_Dv orders its rows by DateTime.
            backTestControll.g_Table = dt;
            backTestControll.g_TableLow = dt;
            backTestControll.g_Dv = new DataView(dt, "", "DateTime", DataViewRowState.CurrentRows);
            DateTime now = Bar1.AddHours(1);
            // Sets the current time to the 11:00 bar, after the 10:00 bar whose range of 9700 to
            // 10300 holds every stop and target used below.
            backTestControll.setStartCurrentTime("1Hour", ref now);
        }

        // setInitBackTest 가 g_Table 을 비우므로 LoadBars 보다 먼저 부른다.
        private static backTestControll.MYPOSITIONBACKTEST Position(double qty, int stoplossType, double stopValue)
        {
            backTestControll.setInitBackTest(2, 0.075, 0, 10, 10, 1, 25, 25, 1, stoplossType, stopValue);
            backTestControll.MYPOSITIONBACKTEST position = backTestControll.g_PositionBT;
            position.EnterMargin = true;
            position.avgEntryPrice = 10000;
            position.currentQty = qty;
            position.enterBit = 0.1;
            position.InputTime = Bar1;
            return position;
        }

        /// <summary>
        /// Long 1000 at 10000 with a stop of 200 or of 2 stops at 9800; short with 2 stops at
        /// 10200. Either way 2 % of enterBit 0.1 is 0.002, leaving 1.998 of the stake 2, which is
        /// the −0.1 % total.
        /// </summary>
        [Theory]
        [InlineData(1000, 0, 200, "9800")]
        [InlineData(1000, 1, 2, "9800")]
        [InlineData(-1000, 1, 2, "10200")]
        public void StopLossIsBookedAtTwoPercentOfTheStake(double qty, int stoplossType, double stopValue, string stopPrice)
        {
            Form1 form = TestEnv.OpenForm();
            form.txtBtStartBit.Text = "2";
            backTestControll.g_PositionBT = Position(qty, stoplossType, stopValue);
            LoadBars();

            int ret = new backTestControll(form).EnterProcess(0, Bar1, Bar1.AddDays(1), "1Hour", 7, 0);

            Assert.Equal(2, ret);
            var row = form.listView1.Items[0].SubItems;
            Assert.Equal(new[] { "stoploss", stopPrice, "-2", "1.998" }, new[] { row[1].Text, row[3].Text, row[4].Text, row[5].Text });
            Assert.Equal(1.998, backTestControll.g_PositionBT.totalBit, 6);
            Assert.Equal("-0.1 %", form.lblTotalgainPer.Text);
            Assert.Equal("1", form.lblVictoryDown.Text);
            form.Close();
        }

        [Fact]
        public void WaveTrendCrossNeedsTwoEarlierBars()
        {
            Form1 form = TestEnv.OpenForm("chkStoploss=0");
            backTestControll.setInitBackTest(2, 0.075, 0, 10, 10, 1, 25, 25, 0, 0, 0);
            // wt1 가 2 번째 봉에서 wt2 를 위로 넘는다.
            DataTable dt = TestEnv.CandleTable();
            dt.Columns.Add("wt1");
            dt.Columns.Add("wt2");
            // wt2 is 0 throughout, so wt1 goes from below it to above it between −10 and 10.
            double[] wt1 = { -20, -10, 10, 20, 30 };
            for (int i = 0; i < wt1.Length; i++)
            {
                dt.Rows.Add(Bar1.AddHours(i), "10000", "10000", "10000", "10000", wt1[i].ToString(), "0");
            }
            backTestControll.g_Table = dt;
            backTestControll.g_Dv = new DataView(dt, "", "DateTime", DataViewRowState.CurrentRows);
            backTestControll bt = new backTestControll(form);

            DateTime now = Bar1;
            backTestControll.setStartCurrentTime("1Hour", ref now);
            // At 10:00 the result is 0; at 12:00, with the bars of −20 and −10 behind the 10, it
            // is 1.
            Assert.Equal(0, bt.EnterProcess(1, Bar1, Bar1.AddDays(1), "1Hour", 7, 0));
            now = Bar1.AddHours(2);
            backTestControll.setStartCurrentTime("1Hour", ref now);
            Assert.Equal(1, bt.EnterProcess(1, Bar1, Bar1.AddDays(1), "1Hour", 7, 0));
            form.Close();
        }

        [Fact]
        public void PartialProfitClosesItsShareAtTheTarget()
        {
            backTestControll.g_PositionBT = Position(1000, 0, 0);
            LoadBars();

            // The target 200 above entry 10000 is 10200, or 2 %, reached by the 10300 high; 30 %
            // of 1000 closes, leaving 700 and enterBit 0.07, and the closed 0.03 at 2 % adds
            // 0.0006 to 2.
            int ret = profit.StProfitState(ref backTestControll.g_PositionBT, "1Hour", backTestControll.g_Table, Bar1.AddHours(1), 200, 30);

            backTestControll.MYPOSITIONBACKTEST position = backTestControll.g_PositionBT;
            Assert.Equal(1, ret);
            Assert.Equal(700, position.currentQty);
            Assert.Equal(2.0, position.partProfitRate);
            Assert.Equal(10200, position.partProfitPrice);
            Assert.Equal(2.0006, position.totalBit, 6);
            Assert.Equal(0.07, position.enterBit, 6);
            // A second call on the same bar returns 0, so the share is taken only once.
            Assert.Equal(0, profit.StProfitState(ref position, "1Hour", backTestControll.g_Table, Bar1.AddHours(1), 200, 30));
        }

        [Fact]
        public void EntrySizeAndMarginCallFollowTheLeverage()
        {
            // Side does not change the size; a last argument of 1 cuts 25000 to a tenth, and with
            // the seventh argument 0 the eighth, 40, comes back as the size.
            Assert.Equal(25000, BTCalc.BtEnterQtyUSD(10000, 1, "Buy", 10, 5, 1, 25, 50, 0));
            Assert.Equal(25000, BTCalc.BtEnterQtyUSD(10000, 1, "Sell", 10, 5, 1, 25, 50, 0));
            Assert.Equal(2500, BTCalc.BtEnterQtyUSD(10000, 1, "Buy", 10, 5, 1, 25, 50, 1));
            Assert.Equal(40, BTCalc.BtEnterQtyUSD(10000, 1, "Buy", 10, 5, 0, 40, 50, 0));
            // The margin-call price lies 868 below 10000 for a long of 100 but 1049 above it for a
            // short, not the same distance.
            Assert.Equal(9132, BTCalc.getMarginCallPrice(0, 10000, 100, 10, 1));
            Assert.Equal(11049, BTCalc.getMarginCallPrice(0, 10000, -100, 10, 1));
        }
    }
}
