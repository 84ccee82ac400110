using System;
using System.Linq;
using System.Threading;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class Scratch2Tests
    {
        static void Dump(string tag, Form1 form)
        {
            Console.WriteLine("---- " + tag);
            foreach (System.Windows.Forms.ListViewItem item in form.listView3.Items) Console.WriteLine("LOG " + item.Text);
            form.listView3.Items.Clear();
            Console.WriteLine("LV2 " + string.Join("|", form.listView2.Items[0].SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(s => s.Text)));
        }

        [Fact]
        public void ScratchBitmex()
        {
            StandInServer server = TestEnv.Server;
            LiveTradeTests.TurnOnLastClosedBar(60, 3000);
            Form1 form = TestEnv.OpenForm("MarketType=0", "chkIsTestNet=1", "txtApiId=bitmex-test-key", "txtApiKey=bitmex-test-secret",
                                          "comTimeType=1Hour", "txtTelegramId=777", "chkSTProfitUse=1", "radStoplossPType=1", "txtStoplossValue=2");
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            Dump("start", form);
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);
            Dump("tick1", form);
            Console.WriteLine("SIZE " + server.Bitmex.Account.Size + " lev " + server.Bitmex.Account.Leverage + " orders " + string.Join(";", server.Bitmex.Account.Orders.Select(o => o.ToString(Newtonsoft.Json.Formatting.None))));
            TestEnv.Call(form, "button9_Click", null, EventArgs.Empty);
            form.txtStoplossValue.Text = "3";
            TestEnv.Call(form, "button9_Click", null, EventArgs.Empty);
            TestEnv.Call(form, "button10_Click", null, EventArgs.Empty);
            form.txtStProfitPrice.Text = "500";
            TestEnv.Call(form, "button10_Click", null, EventArgs.Empty);
            Dump("buttons", form);
            Console.WriteLine("SIZE " + server.Bitmex.Account.Size + " orders " + string.Join(";", server.Bitmex.Account.Orders.Select(o => o.ToString(Newtonsoft.Json.Formatting.None))));
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }

        [Fact]
        public void ScratchUpbit()
        {
            StandInServer server = TestEnv.Server;
            LiveTradeTests.TurnOnLastClosedBar(60, 3000);
            Form1 form = TestEnv.OpenForm("MarketType=2", "SignalMarket=1", "txtApiId=upbit-test-access-key", "txtApiKey=upbit-test-secret-key-0123456789",
                                          "comTimeType=1Hour", "txtTelegramId=777", "chkSTProfitUse=1", "txtStProfitPrice=500000");
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            Dump("start", form);
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);
            Dump("tick1", form);
            Console.WriteLine("KRW " + server.Upbit.Krw + " BTC " + server.Upbit.Btc + " locked " + server.Upbit.Locked);
            Prices.Curve = t => t < Prices.Now / 3600 * 3600 - 3600 + 60 ? 30000 - (Prices.Now / 3600 * 3600 - 3600 - t) * 100.0 / 3600 : 27000;
            CytaLor.GlobalConst.g_LastChkingTime = -1;
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);
            Dump("tick2", form);
            Console.WriteLine("KRW " + server.Upbit.Krw + " BTC " + server.Upbit.Btc + " locked " + server.Upbit.Locked);
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }
    }
}
