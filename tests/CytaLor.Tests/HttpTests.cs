/*
 * Fetches candles through the form for each market from the local server and checks the table that
 * WtProcess2 fills. The checks cover the row count for a four-day window, bar start times, open
 * prices compared with Prices.Candle scaled by the market's rate, the indicator columns and the
 * chart points. A window lying in the future returns 0. The Telegram test button is also checked,
 * both without and with a chat id.
 */
using System;
using System.Data;
using System.Linq;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class HttpTests
    {
        [Theory]
        [InlineData(0, "4Hour", 1)]
        [InlineData(1, "1Hour", 1)]
        [InlineData(2, "12Hour", 1300)]
        public void CandlesOfEachShopFillTheTableForTheWindow(int market, string timeType, double rate)
        {
            TestEnv.NewServer();
            Form1 form = TestEnv.OpenForm("MarketType=" + market, "comTimeType=" + timeType, "radioStrategy=1");
            DateTime start = new DateTime(2026, 10, 1);
            DataTable wt = null, osc = null, low = null;

            // A return of 1 means the four-day window was fetched and wt, osc and low were filled.
            Assert.Equal(1, form.WtProcess2(1, start, start.AddDays(4), start, ref wt, ref osc, ref low));

            int minutes = CommonFunc.GetTimeTypeMinutes(timeType);
            // With a four-day window, 1Hour expects 96 rows and accepts 94 to 97; 4Hour expects 24
            // and accepts 22 to 25; 12Hour expects 8 and accepts 6 to 9.
            Assert.InRange(wt.Rows.Count, 4 * 1440 / minutes - 2, 4 * 1440 / minutes + 1);
            foreach (DataRow row in wt.Rows)
            {
                DateTime time = (DateTime)row["DateTime"];
                // Bars start on a 09:00 grid. For 4Hour, hour 1 gives (60 + 1440 - 540) % 240 = 0,
                // so bars fall at 01, 05, 09 and so on. For 12Hour they fall at 09 and 21.
                Assert.Equal(0, (time.Hour * 60 + 24 * 60 - 9 * 60) % minutes);
                double open = Prices.Candle(new DateTimeOffset(time).ToUnixTimeSeconds(), minutes, Prices.Now)[0] * rate;
                // The tolerance is 0.5 USD, or 1000 for KRW prices.
                Assert.Equal(open, double.Parse(row["openPrice"].ToString()), rate == 1 ? 0.5 : 1000);
            }
            Assert.NotNull(wt.Columns["wt2"]);
            Assert.NotNull(osc.Columns["v2"]);
            Assert.Equal(wt.Rows.Count, form.chart1.Series[0].Points.Count);

            // A window starting two days from now returns 0.
            Assert.Equal(0, form.WtProcess2(1, DateTime.Now.AddDays(2), DateTime.Now.AddDays(3), start, ref wt, ref osc, ref low));
            form.Close();
        }

        [Fact]
        public void TelegramTestMessageReachesTheChat()
        {
            StandInServer server = TestEnv.NewServer();
            TestEnv.AnswerMessageBoxes();
            Form1 form = TestEnv.OpenForm();
            TestEnv.Call(form, "button11_Click", null, EventArgs.Empty);
            // With no chat id, the button shows only mainError18 and sends nothing.
            Assert.Equal(new[] { Str.mainError18 }, TestEnv.MessageBoxes);
            Assert.Empty(server.TelegramMessages);

            form.txtTelegramId.Text = "4242";
            TestEnv.Call(form, "button11_Click", null, EventArgs.Empty);
            // Once an id is set, exactly one message goes to that chat and begins with the fixed
            // test text.
            Assert.StartsWith("[Telegram] chat 4242: " + Str.TgMsg1 + ". \nCytaLor" + Str.TgMsg2, server.TelegramMessages.Single());
            form.Close();
        }
    }
}
