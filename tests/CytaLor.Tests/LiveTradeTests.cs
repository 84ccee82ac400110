/*
 * Runs the auto trading loop with Bybit testnet settings against the local server. StartBybit
 * writes the base settings plus any extra ones, opens the form and clicks button4 to start. Tick
 * clears GlobalConst.g_LastChkingTime before invoking timer1_Tick, so repeated ticks in one test
 * do not share the last check time. The tests cover an entry with a stop loss, a partial exit and
 * close on an opposite signal, how a short is shown, and start validation. Tests that start the
 * loop click button4 again before Close.
 */
using System;
using System.Linq;
using CytaLor.Trade;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    /// <summary>
    /// The auto trading loop on Bybit's testnet against the stand-in exchange.
    /// </summary>
    public class LiveTradeTests
    {
        private static Form1 StartBybit(params string[] settings)
        {
            // The Telegram id 777 makes the loop's notifications appear in
            // server.TelegramMessages.
            Form1 form = TestEnv.OpenForm(new[] { "MarketType=1", "chkIsTestNet=1", "txtApiId=bybit-test-key", "txtApiKey=bybit-test-secret",
                                                  "comTimeType=1Hour", "txtTelegramId=777" }.Concat(settings).ToArray());
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            return form;
        }

        private static void Tick(Form1 form)
        {
            // Without this reset, repeated ticks in one test would share the last check time.
            GlobalConst.g_LastChkingTime = -1;
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);
        }

        [Fact]
        public void SignalLoopOnTestnetEntersAndPlacesStopLoss()
        {
            StandInServer server = TestEnv.NewServer();
            TestEnv.TurnOnLastClosedBar(60, 3000);
            Form1 form = StartBybit();
            // Settings are locked while the loop runs and unlocked again once it stops.
            Assert.False(form.groupBox1.Enabled);
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);

            // 잔고 1 BTC 의 20% x 레버리지 9 만큼 롱 진입, 청산가 + 50 에 손절.
            Assert.Equal((int)(33000 * 1.0 * 9 * 0.2), server.Bybit.Account.Size);
            Assert.Equal(9, server.Bybit.Account.Leverage);
            // The stop is placed 50 above the liquidation price the server reports, and it is the
            // only open order.
            Assert.Equal(server.Bybit.Account.LiqPrice + 50, (double)server.Bybit.Account.Orders.Single()["stop_px"]);
            // The entry is logged with side and price, starting with the text of
            // mainProcessError5.
            Assert.Contains(form.listView3.Items.Cast<System.Windows.Forms.ListViewItem>(), i => i.Text.StartsWith(Str.mainProcessError5 + "-(Buy,33000"));
            Assert.Contains(server.TelegramMessages, m => m.Contains(Str.mainProcessError7));

            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            Assert.True(form.groupBox1.Enabled);
            form.Close();
        }

        [Fact]
        public void OppositeSignalClosesWhatTheOscillatorLeftAndSameBarIsNotEnteredAgain()
        {
            StandInServer server = TestEnv.NewServer();
            // 두 번째 급변까지 같은 봉 안에서 끝나도록 4분 여유를 둔다.
            TestEnv.TurnOnLastClosedBar(60, 3000, 240);
            Form1 form = StartBybit("chkStoploss=0", "radioStrategy=1", "chkWTProfitUse=1", "radStg2ProfitType=0");
            Tick(form);
            // A positive size on the server means a long was entered.
            Assert.True(server.Bybit.Account.Size > 0);

            // 같은 방향 신호 : 포지션 유지.
            double size = server.Bybit.Account.Size;
            // A second tick with the same signal leaves the size untouched.
            Tick(form);
            Assert.Equal(size, server.Bybit.Account.Size);

            // 가속 상승 : 오실레이터가 과매수로 가서 일부 익절.
            long turn = Prices.Now / 3600 * 3600 - 3600;
            // The price climbs quadratically from 33000, thirty hours before turn, to 33000 + 10 *
            // 30² = 42000 at turn.
            Prices.Curve = t => 33000 + 10 * Math.Pow(Math.Max(0, t - turn + 30 * 3600) / 3600.0, 2);
            Tick(form);
            Assert.Contains(form.listView3.Items.Cast<System.Windows.Forms.ListViewItem>(), i => i.Text.StartsWith(Str.mainProcessError11));
            // After the partial take-profit the size lies between 1 and one less than before.
            Assert.InRange(server.Bybit.Account.Size, 1, size - 1);

            // 급락 : 반대 신호로 남은 수량 정리. 같은 봉에서는 다시 진입하지 않는다.
            TestEnv.TurnOnLastClosedBar(60, -3000);
            Tick(form);
            // The opposite signal closes the rest to 0. No new short appears within this tick.
            Assert.Equal(0, server.Bybit.Account.Size);
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }

        [Fact]
        public void BybitShortShowsAsShortInRedAfterRefresh()
        {
            // 바이비트는 size 를 부호 없이, 방향을 side 로 준다.
            StandInServer server = TestEnv.NewServer();
            TestEnv.TurnOnLastClosedBar(60, -3000);
            Form1 form = StartBybit();
            Tick(form);
            // The server's account keeps a short as a negative size.
            Assert.True(server.Bybit.Account.Size < 0);

            // button6 refreshes the position list that the asserts below read.
            TestEnv.Call(form, "button6_Click", null, EventArgs.Empty);
            System.Windows.Forms.ListViewItem row = form.listView2.Items[0];
            Assert.Equal(Str.mainText3, row.SubItems[2].Text);
            Assert.Equal(System.Drawing.Color.Red, row.SubItems[2].ForeColor);
            // The quantity column shows the size without its sign.
            Assert.Equal((-server.Bybit.Account.Size).ToString(), row.SubItems[3].Text);
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }

        [Fact]
        public void StartRefusesBadInputAndLeverageOutOfRange()
        {
            TestEnv.NewServer();
            TestEnv.AnswerMessageBoxes();
            Form1 form = TestEnv.OpenForm("MarketType=1", "chkIsTestNet=1");
            // This first click has no API keys set.
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.txtApiId.Text = "bybit-test-key";
            form.txtApiKey.Text = "bybit-test-secret";
            form.comTimeType.Text = "5Min";
            form.radioEnterTime3.Checked = true;
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            // The two clicks leave exactly mainError4 and then mainError5, and the loop never
            // starts.
            Assert.Equal(new[] { Str.mainError4, Str.mainError5 }, TestEnv.MessageBoxes);
            Assert.True(form.groupBox1.Enabled);

            string log = "";
            int newLeve = -1;
            // setLeverage returns false for these arguments and logs mainProcessError16.
            Assert.False(new Leverage().setLeverage(1, 10, 100, ref newLeve, ref log));
            Assert.Equal(Str.mainProcessError16, log);
            form.Close();
        }
    }
}
