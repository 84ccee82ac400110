using System;
using System.Linq;
using System.Threading;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class ScratchTests
    {
        static void Dump(Form1 form, StandInServer server)
        {
            foreach (System.Windows.Forms.ListViewItem item in form.listView3.Items) Console.WriteLine("LOG " + item.Text);
            server.TelegramMessages.Clear();
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 0)]
        [InlineData(1, 1)]
        public void ScratchBybit(int strategy, int profitType)
        {
            StandInServer server = TestEnv.Server;
            server.Bybit.Account.Size = 0; server.Bybit.Account.Orders.Clear();
            LiveTradeTests.TurnOnLastClosedBar(60, 3000);
            Form1 form = TestEnv.OpenForm("MarketType=1", "chkIsTestNet=1", "txtApiId=bybit-test-key", "txtApiKey=bybit-test-secret",
                                          "comTimeType=1Hour", "txtTelegramId=777", "radioStrategy=" + strategy, "chkSTProfitUse=1", "chkWTProfitUse=1", "radStg2ProfitType=" + profitType, "radStoplossPType=0");
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);
            Dump(form, server);
            Console.WriteLine("SIZE " + server.Bybit.Account.Size + " orders " + server.Bybit.Account.Orders.Count + " lv2 " + string.Join("|", form.listView2.Items[0].SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(s => s.Text)));
            // opposite
            LiveTradeTests.TurnOnLastClosedBar(60, -3000);
            Prices.Curve = BuildDown();
            CytaLor.GlobalConst.g_LastChkingTime = -1;
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);
            Dump(form, server);
            Console.WriteLine("SIZE " + server.Bybit.Account.Size + " orders " + server.Bybit.Account.Orders.Count + " wallet " + server.Bybit.Account.Wallet);
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }

        static Func<long, double> BuildDown()
        {
            long step = 3600;
            long turn = Prices.Now / step * step - step;
            return t => t < turn + 60 ? 30000 - (turn - t) * 100.0 / step : 27000;
        }
    }
}
