/*
 * Runs the exchange clients against the local StandInServer that TestEnv.NewServer starts and
 * points WINHTTP_REDIRECT at. The first test covers a BitMEX entry made through the form's start
 * button and one timer pass, followed by a stop-loss change through button9. The second covers a
 * rejected BitMEX signature. The third covers an Upbit KRW buy followed by clearing the holding.
 * Each test calls NewServer first, so it starts with a fresh server and a fresh price curve.
 */
using System;
using System.Linq;
using CytaLor.marketApi;
using CytaLor.Trade;
using Exchange;
using Xunit;

namespace CytaLor.Tests
{
    public class ExchangeClientTests
    {
        [Fact]
        public void BitmexEntersThroughTheLoopAndButton9ReplacesTheStop()
        {
            StandInServer server = TestEnv.NewServer();
            // After the turn the curve sits at 30000 + 3000, so every price asserted below is
            // 33000.
            TestEnv.TurnOnLastClosedBar(60, 3000);
            // Each "key=value" pair is written to the UserInfo section of Setting.INI before the
            // form opens. With a stop-loss value of 2, the stop lands 2% below the entry: 33000 *
            // 0.98 = 32340.
            Form1 form = TestEnv.OpenForm("MarketType=0", "chkIsTestNet=1", "txtApiId=bitmex-test-key", "txtApiKey=bitmex-test-secret",
                                          "comTimeType=1Hour", "radStoplossPType=1", "txtStoplossValue=2");
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            // The timer handler is invoked directly to run one pass of the loop, which makes the
            // entry.
            TestEnv.Call(form, "timer1_Tick", null, EventArgs.Empty);

            // The position size is 33000 * 9 * 0.2 = 59400. The 0.2 matches the default txtBuyQty
            // of 20 checked in FormTests.
            Assert.Equal((int)(33000 * 9 * 0.2), server.Bitmex.Account.Size);
            Assert.Equal(9, server.Bitmex.Account.Leverage);
            // Single() also asserts that exactly one order is open after the entry.
            Assert.Equal(33000 * 0.98, (double)server.Bitmex.Account.Orders.Single()["stopPx"]);

            // 실행 중 : 첫 번째는 잠금 해제, 두 번째에 적용.
            TestEnv.Call(form, "button9_Click", null, EventArgs.Empty);
            form.txtStoplossValue.Text = "3";
            TestEnv.Call(form, "button9_Click", null, EventArgs.Empty);
            // Raising the value to 3 gives 33000 * 0.97 = 32010. Single() shows that the old stop
            // was replaced, not joined by a second order.
            Assert.Equal(33000 * 0.97, (double)server.Bitmex.Account.Orders.Single()["stopPx"]);
            Assert.False(form.groupBox9.Enabled);
            // The second click on button4 stops the loop before Close.
            TestEnv.Call(form, "button4_Click", null, EventArgs.Empty);
            form.Close();
        }

        [Fact]
        public void BitmexRejectsAWrongKeyWithItsError()
        {
            TestEnv.NewServer();
            new bitMexApi().setApiKey(1, "bitmex-test-key", "wrong-secret", 5000);
            string log = "";
            // SetBating returns 0 on failure and appends the server's error body to log.
            Assert.Equal(0, new BatingBM(1).SetBating(100, 1, ref log));
            Assert.Contains("error:{message:Signature not valid.", log);
        }

        [Fact]
        public void UpbitBuysForKrwAndSellsTheHolding()
        {
            StandInServer server = TestEnv.NewServer();
            // A flat curve keeps every Upbit price at 30000 * 1300 = 39,000,000 KRW, the same rate
            // 1300 used for market 2 in HttpTests.
            Prices.Curve = t => 30000;
            upbitApi.setApiKey("upbit-test-access-key", "upbit-test-secret-key-0123456789");
            string log = "";

            // The 1,000,000 KRW order buys 1,000,000 / 39,000,000 = 0.025641025..., which is
            // logged rounded to 8 places as 0.02564103.
            Assert.Equal(1, new BatingUP(1).SetBating(1000000, 5, ref log));
            Assert.Equal("(Buy,39,000,000, " + Str.BTEnterQty + ":0.02564103)", log);
            Assert.Equal(0.02564103, server.Upbit.Btc);

            string krw = "";
            // getPosition fills GlobalConst.g_Position, which the clear step below reads, so it
            // must run first.
            upbitApi.getPosition(ref krw);
            Assert.Equal(GlobalConst._S_Buy, GlobalConst.g_Position.Side);
            Assert.Equal(1, new BatingClear(GlobalConst._Market_Upbit).SetClearPosition(-1, 3, ref log));
            Assert.Equal("(Sell,39000000,0.02564103)", log);
            Assert.Equal(0, server.Upbit.Btc);
            // The account starts at 10,000,000 KRW. The buy costs 1,000,000 plus a 0.05% fee,
            // 1,000,500 in all. The sale brings 0.02564103 * 39,000,000 * 0.9995 ≈ 999,500,
            // leaving 9,999,000.
            Assert.Equal(10000000 - 1000500 + Math.Round(0.02564103 * 39000000 * 0.9995), server.Upbit.Krw);
        }
    }
}
