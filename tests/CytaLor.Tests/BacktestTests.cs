using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CytaLor.backTest;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class BacktestTests
    {
        /// <summary>
        /// Pumps events until a message box is recorded or 120 seconds pass; on timeout it returns
        /// quietly and the assertions below fail instead.
        /// </summary>
        private static void RunUntilMessage()
        {
            DateTime end = DateTime.Now.AddSeconds(120);
            while (TestEnv.MessageBoxes.Count == 0 && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
        }

        [Fact]
        public void BacktestEntersOnTheBarAfterTheTurnAndSavesItsResult()
        {
            TestEnv.NewServer();
            // 10-02 00:00 (KST) 까지 시간당 50 하락, 이후 상승.
            long bottom = new DateTimeOffset(new DateTime(2026, 10, 2)).ToUnixTimeSeconds();
            // At bottom the price is 30000 and each hour away adds 50, so it is 30050 one hour
            // either side.
            Prices.Curve = t => 30000 + Math.Abs(t - bottom) * 50.0 / 3600;
            TestEnv.AnswerMessageBoxes();
            Form1 form = TestEnv.OpenForm("comTimeType=1Hour", "chkStoploss=0");
            form.txtSTime.Text = "2026-10-01";
            form.txtETime.Text = "2026-10-03";

            TestEnv.Call(form, "button2_Click", null, EventArgs.Empty);
            TestEnv.Call(form, "button12_Click", null, EventArgs.Empty);
            DateTime clock = backTestControll.getStartCurrentTime();
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            // The clock not moving while events are pumped shows the run stands still after the
            // first button12 click; the second click lets it go on to the finish message.
            Assert.Equal(clock, backTestControll.getStartCurrentTime());
            TestEnv.Call(form, "button12_Click", null, EventArgs.Empty);
            RunUntilMessage();

            Assert.Equal(new[] { Str.BTFinish }, TestEnv.MessageBoxes);
            Assert.Equal(form.progressBar1.Maximum, form.progressBar1.Value);
            ListViewItem entry = form.listView1.Items.Cast<ListViewItem>().Single();
            DateTime entryTime = DateTime.Parse(entry.SubItems[7].Text.TrimEnd('Z'));
            Assert.Equal("Buy", entry.SubItems[1].Text);
            Assert.InRange(entryTime, new DateTime(2026, 10, 2, 1, 0, 0), new DateTime(2026, 10, 2, 8, 0, 0));
            // Rounded to the nearest 0.5: an open of 30050.3 gives 60100.6, then 60101, then
            // 30050.5.
            double open = Math.Round(Prices.Candle(new DateTimeOffset(entryTime).ToUnixTimeSeconds(), 60, Prices.Now)[0] * 2) / 2;
            Assert.Equal(open.ToString(), entry.SubItems[3].Text);
            // With open 30050.5, qty is 54090 (30050.5 × 1.8, truncated), the fee is 54090 /
            // 30050.5 × 0.075 % ≈ 0.00135, and 0.99865 is cut to four places as 0.9986.
            int qty = (int)(open * 1 * 9 * 0.2);
            Assert.Equal(qty.ToString(), entry.SubItems[2].Text);
            Assert.Equal((Math.Truncate((1 - qty / open * 0.075 / 100) * 10000) / 10000).ToString(), entry.SubItems[5].Text);

            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(desktop);
            DateTime before = DateTime.Now.AddSeconds(-1);
            TestEnv.Call(form, "button3_Click", null, EventArgs.Empty);
            // Only a file written since one second before the click counts; Single fails if none
            // or more than one match.
            FileInfo saved = new DirectoryInfo(desktop).GetFiles("CytaLor_(*).csv").Single(f => f.LastWriteTime >= before);
            string csv = File.ReadAllText(saved.FullName);
            Assert.Contains("\t" + Str.Term + "\t2026-10-01\t2026-10-03\t1Hour", csv);
            Assert.Contains("BTC\tBuy\t" + qty, csv);
            saved.Delete();

            form.listView1.Items.Clear();
            TestEnv.Call(form, "button3_Click", null, EventArgs.Empty);
            // With the list emptied, saving gives the no-item message instead of a file.
            Assert.Equal(Str.BTNoItemMsg, TestEnv.MessageBoxes.Last());
            form.Close();
        }
    }
}
