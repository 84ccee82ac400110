using System;
using System.Linq;
using System.Threading;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class LiveTradeTests : IDisposable
    {
        /// <summary>
        /// Sets the stand-in's prices to fall 100 USD a bar until one minute into the last closed
        /// bar and then jump by jump, so the trend turns on that bar; returns the bar's start.
        /// </summary>
        public static long TurnOnLastClosedBar(int minutes, double jump)
        {
            long step = minutes * 60L;
            if (step - Prices.Now % step < 30)
            {
                Thread.Sleep(31000);
            }
            long turn = Prices.Now / step * step - step;
            Prices.Curve = t => t < turn + 60 ? 30000 + (turn - t) * 100.0 / step : 30000 + jump;
            return turn;
        }

        public void Dispose()
        {
            Prices.Curve = t => 30000 + 1000 * Math.Sin(t / 36000.0);
        }

        [Fact]
        public void SignalLoopOnTestnetEntersAndPlacesStopLoss()
        {
            StandInServer server = TestEnv.Server;
            TurnOnLastClosedBar(60, 3000);
            Form1 form = TestEnv.OpenForm("MarketType=1", "chkIsTestNet=1", "txtApiId=bybit-test-key", "txtApiKey=bybit-test-secret",
                                          "comTimeType=1Hour", "txtTelegramId=777");
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);

            foreach (System.Windows.Forms.ListViewItem item in form.listView3.Items) Console.WriteLine("LOG " + item.Text);
            foreach (string m in server.TelegramMessages) Console.WriteLine("TG " + m);
            Assert.True(server.Bybit.Account.Size > 0);
            Assert.Equal(9, server.Bybit.Account.Leverage);
            Assert.Single(server.Bybit.Account.Orders.Where(o => o["stop_px"] != null));
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }
    }
}
