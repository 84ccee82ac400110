using System;
using System.Linq;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class Scratch3Tests
    {
        [Theory]
        [InlineData(0, "1Hour", "bitmex")]
        [InlineData(1, "4Hour", "bitmex")]
        [InlineData(0, "4Hour", "bybit")]
        [InlineData(1, "1Hour", "upbit")]
        public void ScratchBacktest(int strategy, string timeType, string market)
        {
            StandInServer server = TestEnv.Server;
            Prices.Curve = t => 30000 + 3000 * Math.Sin(t / 200000.0) + 500 * Math.Sin(t / 20000.0);
            int m = market == "bitmex" ? 0 : market == "bybit" ? 1 : 2;
            Form1 form = TestEnv.OpenForm("MarketType=" + m, "comTimeType=" + timeType, "radioStrategy=" + strategy, "chkSTProfitUse=1", "chkWTProfitUse=1", "radStoplossPType=1", "txtStoplossValue=2");
            form.txtSTime.Text = "2026-10-01";
            form.txtETime.Text = "2026-10-20";
            TestEnv.AnswerMessageBoxes();
            TestEnv.Call(form, "button2_Click", null, EventArgs.Empty);
            DateTime end = DateTime.Now.AddSeconds(120);
            while (TestEnv.MessageBoxes.Count == 0 && DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(1); }
            Console.WriteLine("MSG " + string.Join("/", TestEnv.MessageBoxes) + " items " + form.listView1.Items.Count + " bal " + form.lblCurrbit.Text + " gain " + form.lblTotalgainPer.Text + " W " + form.lblVictoryUp.Text + " L " + form.lblVictoryDown.Text + " prog " + form.progressBar1.Value + "/" + form.progressBar1.Maximum);
            foreach (System.Windows.Forms.ListViewItem it in form.listView1.Items.Cast<System.Windows.Forms.ListViewItem>().Take(8))
                Console.WriteLine("ROW " + string.Join("|", it.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(s => s.Text)));
            form.Close();
        }
    }
}
