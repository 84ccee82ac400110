/*
 * Main window of a trading tool. It loads and saves settings, validates the form and passes
 * decrypted API keys to the exchange client picked by the market radio buttons. It also lets the
 * user place or replace stop-loss and take-profit orders by hand. Live trading runs on timer1,
 * which refreshes the position in each allowed time slot and hands the trade decision to
 * Trade.mainProcess, while timer3 sends a periodic Telegram message as long as timer1 runs. timer2
 * steps a backtest one bar per tick through backTestControll and g_bt. timer1 and timer3 switch
 * themselves off on entry and back on only while Timer1RunFlag is still 1; timer2 does the same
 * with Timer2RunFlag, except that it re-arms at once while paused.
 */
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using CytaLor.backTest;

namespace CytaLor
{
    public partial class Form1 : Form
    {
        // 프로그램 추천인 계정 (구매 확인용). 실제 값은 배포 시 넣는다.
        private const string REFERRER_ACCOUNT = "REFERRER_ACCOUNT_ID";
        // 텔레그램 봇 토큰. 실제 값은 배포 시 넣는다.
        private const string TELEGRAM_BOT_TOKEN = "TELEGRAM_BOT_TOKEN";

        /// <summary>
        /// Live-trading run flag. button4 sets it and Form1_FormClosing clears it. timer1_Tick and
        /// timer3_Tick read it to decide whether to re-arm, and button9/button10 read it to decide
        /// whether their group boxes act as an edit/apply toggle.
        /// </summary>
        int Timer1RunFlag = 0;          // 1 : 오토 트레이딩 실행중
        /// <summary>
        /// Backtest run flag. button2 sets it to 1 just before starting timer2. timer2_Tick re-arms
        /// only while it is 1, and button12 ignores clicks while it is 0.
        /// </summary>
        int Timer2RunFlag = 0;          // 1 : 백테스트 실행중
        /// <summary>
        /// Toggled by button12. While true, timer2_Tick re-arms itself without processing a bar, so
        /// the backtest's current time does not move.
        /// </summary>
        bool backTestPause = false;     // 백테스트 일시정지
        /// <summary>
        /// Created in Form1_Load with this form passed in. timer2_Tick calls its EnterProcess or
        /// noEnterProcess once per bar, while the bar data and time cursor sit in static members of
        /// backTestControll.
        /// </summary>
        backTestControll g_bt;

        /// <summary>
        /// Reads comLanguage from Setting.INI in the startup folder. Only the exact text "English"
        /// selects English; any other value, including a missing entry, selects Korean.
        /// </summary>
        public Form1()
        {
            // 언어 선택은 프로그램을 다시 열 때 반영된다.
            if (CommonFunc.GetIniValue("UserInfo", "comLanguage", Application.StartupPath + "\\Setting.INI") == "English")
            {
                Str.Culture = new CultureInfo("en");
            }
            else
            {
                Str.Culture = new CultureInfo("ko-KR");
            }
            // The culture is set before the controls are built, so strings that the designer code
            // takes from Str already use the chosen language.
            InitializeComponent();
        }

        /// <summary>
        /// Startup order: saved settings are read first, then the list views and texts are set up
        /// and the second settings set is read. The last betting time is loaded into
        /// GlobalConst.g_LastBatingTime, and g_bt is created last.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            GetUserConfig();
            InitListView();
            SetTextLanguage();
            GetUserConfigPo();
            // g_LastBatingTime is a global, so any trading code that reads it sees the value
            // loaded here from file.
            GlobalConst.g_LastBatingTime = FileClass.ReadLastBatingFile();
            g_bt = new backTestControll(this);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing both flags makes any timer tick still pending return or stop re-arming, so
            // no order logic runs after the window closes; the settings are then written back.
            Timer1RunFlag = 0;
            Timer2RunFlag = 0;
            SetUserConfig();
        }

        // 오토 트레이딩 시작/중지.
        private void button4_Click(object sender, EventArgs e)
        {
            // Second press while running: both live timers stop and the form is unlocked.
            // Validation and saving are skipped on this path.
            if (Timer1RunFlag == 1)
            {
                Timer1RunFlag = 0;
                timer1.Enabled = false;
                timer3.Enabled = false;
                button4.BackColor = Color.Gainsboro;
                EnableFrame(true);
                return;
            }

            // Validation runs only when starting. The first failed rule shows its message and
            // nothing is started.
            if (InvaildChkForm() == false)
            {
                return;
            }
            // Settings are saved before the balance refresh so the stored file matches what the
            // timers will read from the form.
            SetUserConfig();
            // 정보 갱신이 API 키를 클라이언트에 넘기고 지갑, 포지션을 보여준다.
            button6_Click(sender, e);

            // -1 : timer1_Tick 의 첫 호출 표시.
            GlobalConst.g_LastChkingTime = -1;
            // The flag is set before the timer starts, because timer1_Tick returns at once when it
            // sees 0.
            Timer1RunFlag = 1;
            timer1.Enabled = true;
            // The heartbeat timer starts only when its checkbox is ticked. g_TGRunTime is seeded
            // with the start time so that the first message goes out one chosen interval later.
            if (chkTgAlermUse.Checked == true)
            {
                GlobalConst.g_TGRunTime = DateTime.Now;
                timer3.Enabled = true;
            }
            button4.BackColor = Color.Tomato;
            // Locks the settings controls so they cannot change while timer1 reads them on every
            // tick.
            EnableFrame(false);
        }

        // 선택한 거래소 클라이언트에 API 키 전달.
        private void SetMarketApiKey()
        {
            // g_IsTestNet is a global, so timer1_Tick's referrer check and the exchange clients
            // see the same value as the checkbox. It is 1 when the checkbox is ticked and 0
            // otherwise.
            GlobalConst.g_IsTestNet = chkIsTestNet.Checked ? 1 : 0;
            // Exactly one market branch runs. If no market radio is checked, no client receives
            // keys. getApiKey returns the decrypted text when the field holds ciphertext and the
            // raw text otherwise.
            if (radMarket1.Checked == true)
            {
                marketApi.bitMexApi bitMex = new marketApi.bitMexApi();
                bitMex.setApiKey(GlobalConst.g_IsTestNet, getApiKey(0), getApiKey(1), 5000);
            }
            else if (radMarket2.Checked == true)
            {
                // Upbit's setApiKey takes no test-network flag, unlike the other two.
                marketApi.bybitApi.setApiKey(GlobalConst.g_IsTestNet, getApiKey(0), getApiKey(1));
            }
            else if (radMarket3.Checked == true)
            {
                marketApi.upbitApi.setApiKey(getApiKey(0), getApiKey(1));
            }
        }

        // 정보 갱신 : 지갑과 포지션.
        private void button6_Click(object sender, EventArgs e)
        {
            // ableBalance is filled by the Bybit wallet call or, for Upbit, by the position call
            // with the KRW balance.
            string ableBalance = "";
            string totalBalance = "";

            // Keys are pushed to the client before any wallet or position request in this method.
            SetMarketApiKey();
            if (radMarket1.Checked == true)
            {
                marketApi.bmApiControll bmApi = new marketApi.bmApiControll();
                // Row 0 of listView2 holds the account summary: its first column gets the balance,
                // and SubItems[3] is passed to the position methods as the quantity text.
                listView2.Items[0].Text = bmApi.GetMyWalletBM().ToString();
                gainMyPosiontBM(listView2.Items[0].SubItems[3].Text);
            }
            else if (radMarket2.Checked == true)
            {
                if (marketApi.bybitApi.getWallet(ref ableBalance, ref totalBalance))
                {
                    listView2.Items[0].Text = ableBalance;
                }
                // The position is fetched even when the wallet call failed; in that case the
                // balance cell keeps its old text.
                gainMyPositionBY(listView2.Items[0].SubItems[3].Text);
            }
            else if (radMarket3.Checked == true)
            {
                // For Upbit the balance is shown only when the position call did not return -1.
                if (gainMyPositionUP(listView2.Items[0].SubItems[3].Text, ref ableBalance) != -1)
                {
                    // Formats with thousands separators and no decimals; for example "1234567.8"
                    // is shown as "1,234,568".
                    listView2.Items[0].Text = string.Format("{0:#,##0}", double.Parse(ableBalance));
                }
            }
        }

        // 1분 주기 확인.
        private bool RunTimeChk(string inTimeType)
        {
            // Returns true once a full minute has passed since GlobalConst.g_1MinTime, and
            // InputTime resets that mark. For example, with the mark at 10:00:20 this is true from
            // 10:01:20. Any type other than "1Min" returns false.
            if (inTimeType == "1Min")
            {
                // Compare >= 0 means the exact boundary instant also counts as due.
                return DateTime.Compare(DateTime.Now, GlobalConst.g_1MinTime.AddMinutes(1)) >= 0;
            }
            return false;
        }

        /// <summary>
        /// Stamps the current time so that RunTimeChk waits another minute from now; other type
        /// strings change nothing.
        /// </summary>
        private void InputTime(string inTimeType)
        {
            if (inTimeType == "1Min")
            {
                GlobalConst.g_1MinTime = DateTime.Now;
            }
        }

        // 바이비트 포지션 조회. 반환값은 gainMyPosiontBM 과 같다.
        private int gainMyPositionBY(string InQty)
        {
            // Returns -1 when the Bybit position request fails, otherwise whatever
            // SetPositionListView returns for the quantity text.
            if (marketApi.bybitApi.getPosition() == false)
            {
                return -1;
            }
            return SetPositionListView(InQty);
        }

        // 업비트 보유 현황 조회. lastPos 에 원화 잔고.
        private int gainMyPositionUP(string InQty, ref string lastPos)
        {
            // lastPos is filled by upbitApi.getPosition; button6 shows it as the KRW balance. A
            // failed request returns -1 and leaves the list view as it was.
            if (marketApi.upbitApi.getPosition(ref lastPos) == false)
            {
                return -1;
            }
            return SetPositionListView(InQty);
        }

        /// <summary>
        /// Purchase check: the account must have been opened with the program's referrer.
        /// </summary>
        private bool ReferrerAccountChk(string inMarket)
        {
            // Fetches the referrer of the connected account. The BitMEX path takes it from
            // bmApiControll; the Bybit path returns false at once if the permission/referrer
            // request fails. Any other market string leaves referrer empty.
            string referrer = "";
            string permision = "";

            if (inMarket == "bitmex")
            {
                marketApi.bmApiControll bmApi = new marketApi.bmApiControll();
                referrer = bmApi.GetReferrerAccount();
            }
            else if (inMarket == "bybit")
            {
                if (marketApi.bybitApi.getPermisionAndReferrer(ref permision, ref referrer) == false)
                {
                    return false;
                }
            }
            // True only for a non-empty referrer equal to REFERRER_ACCOUNT. timer1_Tick ends the
            // process when this returns false.
            return referrer != "" && referrer == REFERRER_ACCOUNT;
        }

        /// <summary>
        /// Sends msg to the chat in txtTelegramId. button11 hands its text URL-encoded, so the
        /// text is decoded first and then encoded once as a whole.
        /// </summary>
        public void SendMessageTg(string botName, string msg)
        {
            // No chat id means no request at all; the caller gets no indication.
            if (txtTelegramId.Text == "")
            {
                return;
            }
            // Decoding first and then encoding once lets both encoded and plain callers work, as
            // long as plain text contains no '+' or '%xx' sequences, which UrlDecode would turn
            // into spaces or other characters.
            string text = HttpUtility.UrlDecode(msg);
            if (botName != "")
            {
                text = "[" + botName + "] " + text;
            }
            WinHttp winHttp = new WinHttp();
            // Sends a plain GET to the Telegram Bot API. The chat id is appended unencoded and
            // only the message text is URL-encoded.
            winHttp.WinHttp_getGET("https://api.telegram.org/bot" + TELEGRAM_BOT_TOKEN + "/sendMessage?chat_id=" + txtTelegramId.Text + "&text=" + HttpUtility.UrlEncode(text));
        }

        // 로그 삭제
        private void button8_Click(object sender, EventArgs e)
        {
            listView3.Items.Clear();
        }

        // 언어 저장. 다음 실행 때 반영.
        private void comLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saved on every change of the combo box; the constructor reads it only on the next
            // start.
            CommonFunc.SetIniValue("UserInfo", "comLanguage", comLanguage.Text, Application.StartupPath + "\\Setting.INI");
        }

        private void radioStrategy1_CheckedChanged(object sender, EventArgs e)
        {
            // The two strategy parameter groups are mutually exclusive: strategy 1 enables
            // groupBox4 and disables groupBox5, and strategy 2 the reverse.
            groupBox4.Enabled = radioStrategy1.Checked;
            groupBox5.Enabled = !radioStrategy1.Checked;
        }

        private void radioEnterTime1_CheckedChanged(object sender, EventArgs e)
        {
            // The interval box is used only for time-based entry (radioEnterTime1 unchecked).
            // timer1_Tick and timer2_Tick then parse it as setEType.
            txtEnTimeInterval.Enabled = !radioEnterTime1.Checked;
        }

        // 비트맥스는 자체 신호만 사용. 업비트는 원화 단위.
        private void radMarket_CheckedChanged(object sender, EventArgs e)
        {
            // With BitMEX selected, radSignal2 cannot be chosen.
            radSignal2.Enabled = !radMarket1.Checked;
            // Upbit quantities are in won (Str.KRW); the other markets use USD for all four unit
            // labels.
            string unit = radMarket3.Checked ? Str.KRW : "USD";
            lblQtyType1.Text = unit;
            lblQtyType2.Text = unit;
            label33.Text = unit;
            label15.Text = unit;
        }

        // 백테스트 시작/중지.
        private void button2_Click(object sender, EventArgs e)
        {
            // Same button starts and stops the backtest. On start it loads candle data, primes
            // backTestControll and starts timer2, which then advances one bar per tick.
            DataTable outDt = null;
            DataTable outDtLow = null;
            DataTable outDtOsci = null;
            int nRes = 0;
            int stoplossType = 0;

            if (Timer2RunFlag == 1)
            {
                BackTestStop();
                return;
            }

            // Stop-loss type codes: 0 for the first radio (also when none is checked), 1 for the
            // second and 2 for the third. button9 uses the same mapping for inType.
            if (radStoplossPType2.Checked == true)
            {
                stoplossType = 1;
            }
            else if (radStoplossPType3.Checked == true)
            {
                stoplossType = 2;
            }

            // 종료 시각은 timer2_Tick 과 같이 구한다. 지표 계산용으로 시작일 이전 봉부터 받는다.
            DateTime sTime = DateTime.Parse(txtSTime.Text);
            // The end date is extended to 23:59 and passed through getEndCurrentTime, the same way
            // timer2_Tick computes lastBarTime, so the finish check there matches the range loaded
            // here.
            DateTime eTime = backTestControll.getEndCurrentTime(comTimeType.Text, DateTime.Parse(txtETime.Text).AddHours(23).AddMinutes(59));
            // fetchTime comes from getStartEndDate with period txtPd, so data is requested from
            // before sTime and indicators have history at the first tested bar.
            DateTime fetchTime = CommonFunc.getStartEndDate(0, comTimeType.Text, int.Parse(txtPd.Text), sTime, sTime);

            listView1.Items.Clear();
            SetInfoDisplay(txtBtStartBit.Text, "0 %", "0", "0");
            // Argument codes: leverage type 0 is isolated (radlvgType1) and 1 is cross; quantity
            // type 0 is fixed (radQtyType1) and 1 is percent; stop-loss on is 1. gettxtBuyQty
            // strips the thousands separators before parsing.
            backTestControll.setInitBackTest(double.Parse(txtBtStartBit.Text), double.Parse(txtBtFee.Text), radlvgType1.Checked ? 0 : 1,
                                             int.Parse(txtLeverageBuy.Text), int.Parse(txtLeverageSell.Text), radQtyType1.Checked ? 0 : 1,
                                             gettxtBuyQty(), int.Parse(txtSellQty.Text), chkStoploss.Checked ? 1 : 0, stoplossType, double.Parse(txtStoplossValue.Text));

            // Red button marks a running backtest; the language box stays locked until the
            // backtest ends.
            button2.BackColor = Color.Tomato;
            comLanguage.Enabled = false;
            if (radioStrategy1.Checked == true)
            {
                nRes = StProcess2(1, fetchTime, eTime, sTime, ref outDt, ref outDtLow);
            }
            else
            {
                nRes = WtProcess2(1, fetchTime, eTime, sTime, ref outDt, ref outDtOsci, ref outDtLow);
            }
            // A zero result from the strategy loader or an empty main table aborts before any
            // static table is replaced.
            if (nRes == 0 || outDt.Rows.Count == 0)
            {
                BackTestStop();
                MessageBox.Show(Str.BTBacktestError1);
                return;
            }

            // The loaded tables go into backTestControll's static fields, where g_bt reads them
            // during timer2 ticks. g_TableOsci stays null for strategy 1.
            backTestControll.g_Table = outDt;
            backTestControll.g_TableLow = outDtLow;
            backTestControll.g_TableOsci = outDtOsci;
            // Both views are sorted on the DateTime column, so the backtest code can look rows up
            // by bar time.
            backTestControll.g_Dv = new DataView(outDt, "", "DateTime", DataViewRowState.CurrentRows);
            backTestControll.g_DvLow = new DataView(outDtLow, "", "DateTime", DataViewRowState.CurrentRows);
            // sTime is passed by ref and may be moved to a bar boundary; the progress range below
            // uses the value after this call.
            backTestControll.setStartCurrentTime(comTimeType.Text, ref sTime);

            progressBar1.Minimum = 0;
            // Maximum is the number of bars in range. For example, 2880 minutes at 60 minutes per
            // bar gives 48. Math.Max keeps it at 1 when the range is shorter than one bar.
            progressBar1.Maximum = Math.Max(1, (int)((eTime - sTime).TotalMinutes / CommonFunc.GetTimeTypeMinutes(comTimeType.Text)));
            progressBar1.Step = 1;
            progressBar1.Value = 0;

            // The pause flag is cleared so that a pause left over from an earlier run does not
            // freeze the new one.
            backTestPause = false;
            button12.Enabled = true;
            Timer2RunFlag = 1;
            timer2.Enabled = true;
        }

        // 백테스트 일시정지/재개.
        private void button12_Click(object sender, EventArgs e)
        {
            // Pausing means nothing when no backtest is running.
            if (Timer2RunFlag == 0)
            {
                return;
            }
            backTestPause = !backTestPause;
            // While paused the button shows the start text, and while running the pause text.
            button12.Text = backTestPause ? Str.Start : Str.BTPause;
        }

        /// <summary>
        /// Writes the balance, total gain and win/loss counts to the result labels; button2 resets
        /// them to the starting balance, "0 %" and 0/0.
        /// </summary>
        public void SetInfoDisplay(string balance, string gainPer, string victoryUp, string victoryDown)
        {
            lblCurrbit.Text = balance;
            lblTotalgainPer.Text = gainPer;
            lblVictoryUp.Text = victoryUp;
            lblVictoryDown.Text = victoryDown;
        }

        // 백테스트 설정값 (엑셀 저장용)
        private string getUserConfigSaveFile()
        {
            // Builds the settings summary written above the backtest trades in the export. Each
            // line is tab-separated and starts with a tab, so values begin in the second column.
            // Market falls back to "Upbit" when neither of the first two radios is checked.
            string market = radMarket1.Checked ? "BitMEX" : (radMarket2.Checked ? "Bybit" : "Upbit");
            string strategy = radioStrategy1.Checked ? Str.Strategy1 + "\t" + txtFactor.Text + "\t" + txtPd.Text
                                                     : Str.Strategy2 + "\t" + txtWTCl.Text + "\t" + txtWTAl.Text + "\t" + txtOciLen.Text + "\t" + txtOciObOs.Text;
            // The strategy line has 2 values for strategy 1 (factor, period) and 4 for strategy 2.
            // The partial-profit line shows "-" when the active strategy's profit option is off.
            string[] lines = {
                "\t" + Str.market + "\t" + market,
                "\t" + Str.Term + "\t" + txtSTime.Text + "\t" + txtETime.Text + "\t" + comTimeType.Text,
                "\t" + strategy,
                "\t" + Str.Qtysetting + "\t" + (radQtyType1.Checked ? Str.Fix : Str.Percent) + "\t" + txtBuyQty.Text + "\t" + txtSellQty.Text,
                "\t" + Str.LeverageSetting + "\t" + (radlvgType1.Checked ? Str.LeveIoslation : Str.LeveIosCross) + "\t" + txtLeverageBuy.Text + "\t" + txtLeverageSell.Text,
                "\t" + Str.StoplossSetting + "\t" + (chkStoploss.Checked ? txtStoplossValue.Text : "-"),
                "\t" + Str.PartialProfitSetting + "\t" + (radioStrategy1.Checked ? (chkSTProfitUse.Checked ? txtStProfitPrice.Text + "\t" + txtStProfitQty.Text : "-")
                                                                                : (chkWTProfitUse.Checked ? txtProfitPrice.Text + "\t" + txtProfitQty.Text : "-")),
                "\t" + Str.Fee + "\t" + txtBtFee.Text
            };
            // Lines are joined with CRLF. button3 passes the result as the first argument of
            // saveCSVFile.
            return string.Join("\r\n", lines);
        }

        // 손절 설정 적용.
        private void button9_Click(object sender, EventArgs e)
        {
            // 오토라이트 실행중인경우.
            if (Timer1RunFlag == 1)
            {
                // 비활성 되어있는경우.
                if (groupBox9.Enabled == false)
                {
                    // While auto trading runs, groupBox9 works as a two-step toggle. A click while
                    // it is disabled only re-enables it for editing; the next click applies the
                    // settings and disables it again.
                    InputListView3(Str.mainInfo3);
                    groupBox9.Enabled = true;
                    return;
                }
            }

            // Upbit gets only a log message here and no stop order. During live trading the box is
            // locked again.
            if (radMarket3.Checked == true)
            {
                InputListView3(Str.mainInfo4);
                if (Timer1RunFlag == 1)
                {
                    groupBox9.Enabled = false;
                }
                return;
            }

            // 손절 주문 취소/재주문 로직 변경(사용자 UI 넣고..) 2021-12-27
            if (chkStoploss.Checked == true)
            {
                if (radStoplossPType1.Checked == true)
                {
                    InputListView3(Str.mainInfo5 + "=" + txtStoplossValue.Text);
                }
                else if (radStoplossPType2.Checked == true)
                {
                    InputListView3(Str.mainInfo6 + "=" + txtStoplossValue.Text);
                }
                else if (radStoplossPType3.Checked == true)
                {
                    InputListView3(Str.mainInfo7 + "=" + txtStoplossValue.Text);
                }
            }
            else
            {
                InputListView3(Str.mainInfo8);
            }

            // inReturn and inMsg receive the result of the stop-loss placement below and are
            // logged at the end.
            int inReturn = 0;
            string inMsg = "";

            marketApi.bmApiControll bmAPIClass = null;
            GlobalConst.MYORDERLIST myOrderRow = new GlobalConst.MYORDERLIST();

            List<GlobalConst.MYORDERLIST> List_MyOrder = new List<GlobalConst.MYORDERLIST>();
            // BitMEX lists all open orders and Bybit lists only stop orders. With Upbit this point
            // is never reached. bmAPIClass is created only for BitMEX, and the BitMEX cancel calls
            // below reuse it.
            if (radMarket1.Checked == true)
            {
                bmAPIClass = new marketApi.bmApiControll();
                bmAPIClass.GetMyOrderList(ref List_MyOrder);
            }
            else if (radMarket2.Checked == true)
            {
                marketApi.bybitApi.getStopOrders(ref List_MyOrder);
            }

            // An empty order list ends the method here, before any stop order is placed, whether
            // or not stop-loss is checked.
            if (List_MyOrder.Count == 0)
            {
                if (Timer1RunFlag == 1)
                {
                    groupBox9.Enabled = false;
                }
                return;
            }

            // Takes the first order that has a trigger price (stopPx non-zero) as the existing
            // stop line. If none has one, myOrderRow stays as newly constructed, which the checks
            // below treat as no order when OrderID is empty or null.
            for (int i = 0; i < List_MyOrder.Count; i++)
            {
                if (List_MyOrder[i].stopPx != 0)
                {   // 손절라인이 있는경우.
                    myOrderRow = List_MyOrder[i];
                    break;
                }
            }

            // Stop-loss off and no stop order found: there is nothing to cancel.
            if (chkStoploss.Checked == false)
            {
                if (myOrderRow.OrderID == "" || myOrderRow.OrderID == null)
                {
                    if (Timer1RunFlag == 1)
                    {
                        groupBox9.Enabled = false;
                    }
                    return;
                }
            }

            // 기존 주문있고 체크 해제한경우 주문 캔슬 처리.
            if (chkStoploss.Checked == false && myOrderRow.OrderID != "")
            {
                // Stop-loss off with an existing stop order: the order is cancelled and no new one
                // is placed.
                if (radMarket1.Checked == true)
                {
                    bmAPIClass.OrderCancel(myOrderRow.OrderID);
                }
                else if (radMarket2.Checked == true)
                {
                    marketApi.bybitApi.setStopOrdersCancel(myOrderRow.OrderID, ref inMsg);
                }

                if (Timer1RunFlag == 1)
                {
                    groupBox9.Enabled = false;
                }
                return;
            }

            // 손절 체크함.
            if (chkStoploss.Checked == true)
            {
                // 손절 라인이 존재하는경우.
                if (myOrderRow.OrderID != "" && myOrderRow.OrderID != null)
                {
                    // 기존 셋업되어있는 손절라인 취소 처리.
                    if (radMarket1.Checked == true)
                    {
                        bmAPIClass.OrderCancel(myOrderRow.OrderID);
                    }
                    else if (radMarket2.Checked == true)
                    {
                        marketApi.bybitApi.setStopOrdersCancel(myOrderRow.OrderID, ref inMsg);
                    }

                    // Waits 1.5 s between the cancel and the position refresh below.
                    CommonFunc.Delay(1500);
                }

                if (radMarket1.Checked == true)
                {
                    marketApi.bmApiControll bmClass = new marketApi.bmApiControll();
                    // The position is fetched again right before the new stop order is built,
                    // followed by a 1 s wait.
                    bmClass.GetMyPosition();
                    CommonFunc.Delay(1000);
                }
                else if (radMarket2.Checked == true)
                {
                    marketApi.bybitApi.getPosition();
                    CommonFunc.Delay(1000);
                }

                // Same 0/1/2 type codes as in button2_Click.
                int inType = 0;

                if (radStoplossPType1.Checked == true)
                {
                    inType = 0;
                }
                else if (radStoplossPType2.Checked == true)
                {
                    inType = 1;
                }
                else if (radStoplossPType3.Checked == true)
                {
                    inType = 2;
                }

                Trade.StopLoss sl = new Trade.StopLoss();
                if (radMarket1.Checked == true)
                {
                    // The third argument, 3, is passed unchanged to SetStopLossBM/BY; the stop
                    // value comes from txtStoplossValue as a double.
                    inReturn = sl.SetStopLossBM(inType, double.Parse(txtStoplossValue.Text), 3, ref inMsg);
                }
                else if (radMarket2.Checked == true)
                {
                    inReturn = sl.SetStopLossBY(inType, double.Parse(txtStoplossValue.Text), 3, ref inMsg);
                }


                // A return of 0 is logged together with inMsg from the stop-loss call; any other
                // value logs mainInfo10.
                if (inReturn == 0)
                {
                    InputListView3(Str.mainInfo9 + "-" + inMsg);
                }
                else
                {
                    InputListView3(Str.mainInfo10);
                }

                // After applying during live trading the box is locked again, so the next click
                // only re-enables it.
                if (Timer1RunFlag == 1)
                {
                    groupBox9.Enabled = false;
                }

            }
        }

        /// <summary>
        /// Keeps the buy quantity formatted with thousands separators as the user types, for
        /// example "12345" becomes "12,345".
        /// </summary>
        private void txtBuyQty_TextChanged(object sender, EventArgs e)
        {
            if (txtBuyQty.Text == "")
            {
                return;
            }

            // Existing separators are removed before re-parsing; otherwise "12,345" would not
            // convert.
            string getStr = txtBuyQty.Text.Replace(",", "");

            // The "#,##0" format drops decimals by rounding, so "12.7" becomes "13". gettxtBuyQty
            // can therefore parse the result as an int once the commas are removed.
            txtBuyQty.Text = string.Format("{0:#,##0}", Convert.ToDouble(getStr));
            // Setting Text moves the caret to the start; these two lines put it back at the end so
            // typing continues naturally.
            this.txtBuyQty.SelectionStart = this.txtBuyQty.TextLength;
            this.txtBuyQty.SelectionLength = 0;
        }

        /// <summary>
        /// Sends a test message to the entered chat id so the Telegram setup can be checked.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            if (txtTelegramId.Text == "")
            {
                MessageBox.Show(Str.mainError18);
                return;
            }

            // Message text: the first string, the bot name joined to the second string, then the
            // third string, separated by newlines.
            string strMsg = Str.TgMsg1 + ". \n" + txtTgBotname.Text + Str.TgMsg2 + " \n";
            strMsg += Str.TgMsg3;

            // 2021-12-28 추가.
            strMsg = HttpUtility.UrlEncode(strMsg);

            // The text is URL-encoded here and SendMessageTg decodes it before encoding once. The
            // bot name is empty, so no "[name]" prefix is added.
            SendMessageTg("", strMsg);
        }

        /// <summary>
        /// Exports the on-screen log (message and time columns) to a CSV file through FileClass.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Log");
            dt.Columns.Add("inputTime");

            // Row order follows listView3 as shown. Column 0 of each item is the message and
            // column 1 is the input time.
            for (int i = 0; i < listView3.Items.Count; i++)
            {
                string[] strs = { listView3.Items[i].SubItems[0].Text, listView3.Items[i].SubItems[1].Text };
                dt.Rows.Add(strs);
            }

            // Language index 0 passes flag 0 to the CSV writer and any other index passes 1;
            // button3 uses the same rule.
            if (comLanguage.SelectedIndex == 0)
            {
                FileClass.saveLogCSVFile(dt, 0);
            }
            else
            {
                FileClass.saveLogCSVFile(dt, 1);
            }

            MessageBox.Show(Str.BTSavedesktop);
        }

        /// <summary>
        /// Encrypts the API id and key in place and stores the ciphertext in Setting.INI, after the
        /// user confirms.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Str.mainInfo1, "Info", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            // If the id already decrypts to non-empty text it is treated as already encrypted, and
            // nothing is changed, so a second click does not encrypt twice.
            string plainText = CommonFunc.AESDecrypt256(txtApiId.Text, "YOUR_AES_KEY_16B");
            if (plainText != "")
            {
                MessageBox.Show(Str.mainInfo2);
                return;
            }

            // Both fields are encrypted with the same key that getApiKey uses to decrypt, so later
            // trading calls still get the plain values.
            plainText = CommonFunc.AESEncrypt256(txtApiId.Text, "YOUR_AES_KEY_16B");
            txtApiId.Text = plainText;

            plainText = CommonFunc.AESEncrypt256(txtApiKey.Text, "YOUR_AES_KEY_16B");
            txtApiKey.Text = plainText;

            // Only the two key entries are written here; other settings are saved by
            // SetUserConfig.
            CommonFunc.SetIniValue("UserInfo", "txtApiId", txtApiId.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtApiKey", txtApiKey.Text, Application.StartupPath + "\\Setting.INI");
        }

        /// <summary>
        /// Exports the backtest trade list together with the settings summary and the result
        /// figures. With an empty list it only shows a message.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (listView1.Items.Count == 0)
            {
                MessageBox.Show(Str.BTNoItemMsg);
                return;
            }

            DataTable dt = new DataTable();

            dt.Columns.Add("coin");
            dt.Columns.Add("position");
            dt.Columns.Add("qty");
            dt.Columns.Add("price");
            dt.Columns.Add("gainPer");
            dt.Columns.Add("remain");
            dt.Columns.Add("levereage");
            dt.Columns.Add("inputtime");

            // Copies the eight columns of each listView1 row in the order of the columns added
            // above.
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                string[] strs = { listView1.Items[i].SubItems[0].Text, listView1.Items[i].SubItems[1].Text,
                                  listView1.Items[i].SubItems[2].Text, listView1.Items[i].SubItems[3].Text,
                                  listView1.Items[i].SubItems[4].Text, listView1.Items[i].SubItems[5].Text,
                                  listView1.Items[i].SubItems[6].Text, listView1.Items[i].SubItems[7].Text};
                dt.Rows.Add(strs);
            }

            // Despite the variable name, this is the settings summary text from
            // getUserConfigSaveFile.
            string fileName = getUserConfigSaveFile();

            // The win/loss text uses Korean words for language index 0 and English words
            // otherwise, for example "3WIN/2LOSE".
            string strWinningRate = "";
            if (comLanguage.SelectedIndex == 0)
            {
                strWinningRate = lblVictoryUp.Text + "승/" + lblVictoryDown.Text + "패";
            }
            else
            {
                strWinningRate = lblVictoryUp.Text + "WIN/" + lblVictoryDown.Text + "LOSE";
            }
            // The win rate is computed from the same label counts shown in the text and appended
            // with a "%" sign.
            double winRate = Calc.getWinRate(int.Parse(lblVictoryUp.Text), int.Parse(lblVictoryDown.Text));

            if (comLanguage.SelectedIndex == 0)
            {
                FileClass.saveCSVFile(fileName, dt, lblTotalgainPer.Text, strWinningRate, txtBtStartBit.Text, lblCurrbit.Text, winRate.ToString() + "%", 0);
            }
            else
            {
                FileClass.saveCSVFile(fileName, dt, lblTotalgainPer.Text, strWinningRate, txtBtStartBit.Text, lblCurrbit.Text, winRate.ToString() + "%", 1);
            }


            MessageBox.Show(Str.BTSavedesktop);
        }

        // 2021-12-31 마켓 지정.
        private int getMarket()
        {
            // Maps the checked market radio to its GlobalConst market code, or -1 when none is
            // checked; timer1_Tick passes the result to Trade.BatingClear.
            int setMarket = -1;
            if (radMarket1.Checked == true)
                setMarket = GlobalConst._Market_BitMex;
            else if (radMarket2.Checked == true)
                setMarket = GlobalConst._Market_ByBit;
            else if (radMarket3.Checked == true)
                setMarket = GlobalConst._Market_Upbit;
            else
                setMarket = -1;

            return setMarket;
        }


        // 시그널 확인 타이머
        private void timer1_Tick(object sender, EventArgs e)
        {
            // setS is the strategy index (0 or 1) and setEType is 0 for bar-count entry or the
            // hour interval. setRunFlag becomes 1 when this tick falls in a slot where the signal
            // logic should run.
            int setS = 0;   // 전략 번호
            int setEType = 0;   // 0 : 10분 기준, 1 : 시간 단위입력.
            int setRunFlag = 0;

            string gOrderID = "";

            // The timer is off while the tick works, since the delays and requests below take
            // seconds; each exit further down re-arms it only if Timer1RunFlag is still 1.
            timer1.Enabled = false;

            // Trading was stopped: the timer is left off.
            if (Timer1RunFlag == 0)
            {
                return;
            }

            // 추천인 체크가 안된 경우 2021-11-19
            if (GlobalConst.g_Isreff == false)
            {
                // The referrer check runs only for BitMEX or Bybit on the main network. On the
                // test network or with Upbit, g_Isreff stays false and the check is skipped on
                // every tick.
                if (radMarket1.Checked == true || radMarket2.Checked == true)
                {
                    // 테스트 네트워크인경우 체크 생략.
                    if (chkIsTestNet.Checked == false)
                    {
                        if (radMarket1.Checked == true)
                        {
                            marketApi.bitMexApi bitMex = new marketApi.bitMexApi();
                            bitMex.setApiKey(GlobalConst.g_IsTestNet, getApiKey(0), getApiKey(1), 5000);

                            // 비트맥스 추천인 체크 로직.
                            if (ReferrerAccountChk("bitmex") == false)
                            {
                                // A failed referrer check ends the whole process at once; no
                                // settings are saved and no message is shown.
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                        }
                        else if (radMarket2.Checked == true)
                        {
                            marketApi.bybitApi.setApiKey(GlobalConst.g_IsTestNet, getApiKey(0), getApiKey(1));
                            if (ReferrerAccountChk("bybit") == false)
                            {
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                        }

                        // After a passed check the flag stays true, so the referrer is requested
                        // once per run.
                        GlobalConst.g_Isreff = true;
                    }
                }
            }

            // With neither strategy radio checked, setS keeps its default 0.
            if (radioStrategy1.Checked == true)
            {
                setS = 0;
            }
            else if (radioStrategy2.Checked == true)
            {
                setS = 1;
            }

            // Entry timing: 0 means counted in bars; otherwise the hour interval typed by the
            // user, which InvaildChkForm has bounded.
            if (radioEnterTime1.Checked == true)    // 봉갯수 단위 입력.
            {
                setEType = 0;
            }
            else    // 시간단위 입력.
            {
                setEType = int.Parse(txtEnTimeInterval.Text);
            }

            // 1분마다 호출
            if (RunTimeChk("1Min") == true)
            {
                // Housekeeping runs once per minute, timed by RunTimeChk/InputTime, independent of
                // the signal slot below. Upbit gets no position refresh on this path.
                if (radMarket1.Checked == true)
                {
                    gainMyPosiontBM(listView2.Items[0].SubItems[3].Text);
                }
                else if (radMarket2.Checked == true)
                {
                    gainMyPositionBY(listView2.Items[0].SubItems[3].Text);
                }

                CommonFunc.Delay(1200);

                // With no open position, leftover orders are cleared through BatingClear for the
                // current market.
                if (GlobalConst.g_Position.EnterMargin == false)    // 포지션이 없는경우.
                {
                    // getMarket returns -1 when no market radio is checked; that value is passed
                    // on unchanged. The 3 passed to SetClearOrders is forwarded as it stands.
                    Trade.BatingClear batingClear = new Trade.BatingClear(getMarket());
                    batingClear.SetClearOrders(3, ref gOrderID);
                    CommonFunc.Delay(1000);
                }

                // 1분 타이머 호출 카운터 계산하기
                InputTime("1Min");
            }

            // For 1Min bars the signal runs once per minute, in the window after second 3 (second
            // 7 for Upbit) and before second 50.
            if (comTimeType.Text == "1Min")
            {
                TimeSpan ScanStartTime = System.DateTime.Now.TimeOfDay;

                // 업비트는 정각 이후 7초, 그 외는 3초.
                TimeSpan ScanEndTime;
                if (radMarket3.Checked == true)
                {
                    // The window's start and end are built from the current hour and minute, so
                    // they are compared with the current time of day within the same minute.
                    ScanEndTime = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 7);    // 정각 이후 7초 .
                }
                else
                {
                    ScanEndTime = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 3);    // 정각 이후 3초 .
                }

                // Worked case: at 10:15:30 with g_LastChkingTime 14 the signal runs and 15 is
                // stored, so later ticks in 10:15 skip. A tick at 10:15:55 lies outside the window
                // and also skips.
                TimeSpan ScanDelayTime = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 50);   // 정각 이후 50초 .    2021.07.14 10초전 동작하게 수정.

                // -1 is set by button4 at start, so the first tick runs the signal at once,
                // whatever the second.
                if (GlobalConst.g_LastChkingTime == -1)
                {   // 프로그램 초기 구동시.
                    setRunFlag = 1;
                }
                else if (ScanStartTime > ScanEndTime && ScanStartTime < ScanDelayTime)  // 정각 이후 대기시간보다 크고 정각 이후 50초보다 작은경우.
                {
                    // Only the minute number is compared, so the same minute of the next hour is
                    // treated as a new minute.
                    if (GlobalConst.g_LastChkingTime != System.DateTime.Now.Minute)
                    {   // 마지막 호출 분과 다른경우
                        setRunFlag = 1;
                    }
                }
            }
            else
            {
                TimeSpan ScanStartTime = System.DateTime.Now.TimeOfDay;

                TimeSpan ScanEndTime;
                if (radMarket3.Checked == true)
                {
                    ScanEndTime = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 7);    // 정각 이후 7초 .
                }
                else
                {
                    ScanEndTime = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 3);    // 정각 이후 3초 .
                }

                TimeSpan ScanDelayTime = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 50);   // 정각 이후 50초 .    2021.07.14 10초전 동작하게 수정.

                if (GlobalConst.g_LastChkingTime == -1)
                {   // 프로그램 초기 구동시.
                    setRunFlag = 1;
                }
                else if (ScanStartTime > ScanEndTime && ScanStartTime < ScanDelayTime && GlobalConst.g_LastChkingTime != -1)   // 정각 이후 대기시간보다 크고 정각 이후 50초보다 작은경우.
                {
                    if (GlobalConst.g_LastChkingTime != System.DateTime.Now.Minute)
                    {   // 마지막 호출 분과 다른경우
                        // Other timeframes also require a minute divisible by 5: a tick at
                        // 10:20:05 runs, while ticks during 10:21 to 10:24 do not.
                        if (System.DateTime.Now.Minute % 5 == 0)
                        {
                            setRunFlag = 1;
                        }
                    }
                }
            }

            // 계정, 포지션값 호출하기 위해 주기를 돌린다.
            if (setRunFlag == 0)
            {
                // Not in a run slot: the tick only re-arms, so position and housekeeping keep
                // updating while the signal waits.
                if (Timer1RunFlag == 1)
                {
                    timer1.Enabled = true;
                }
                return;
            }

            // 포지션이 진입한경우 NAV(총계정) 잔액 보정값을 셋팅한다. 잔액 보정값을 사용해서 진입비율을 계산하며, 포지션 종료되면 초기화 처리.
            if (radMarket1.Checked == true)
            {
                // The position is refreshed before the decision, because EnterMargin below decides
                // which branch runs.
                gainMyPosiontBM(listView2.Items[0].SubItems[3].Text);
            }
            else if (radMarket2.Checked == true)
            {
                gainMyPositionBY(listView2.Items[0].SubItems[3].Text);
            }
            else if (radMarket3.Checked == true)
            {
                string getLastPos = "";
                gainMyPositionUP(listView2.Items[0].SubItems[3].Text, ref getLastPos);
            }

            CommonFunc.Delay(1200);

            // mainProcess gets this form, so it can read the settings and log back to it.
            Trade.mainProcess mainClass = new Trade.mainProcess(this);

            // 포지션에 잔고가 있고 미진입 카운팅 처리중인경우 신규 진입 하지 않는다.
            if (GlobalConst.g_Position.EnterMargin == true)
            {
                // With an open position the exit/reverse logic runs first. A return of 2 means the
                // position was kept, and noEnterProcess then runs too, to check that the profit
                // line still exists.
                if (mainClass.EnterProcess(setS, comTimeType.Text, int.Parse(txtPd.Text), setEType) == 2)
                {   // 포지션 그대로 유지한경우. 기존해놓은 익절라인이 없어졌는지 확인.
                    mainClass.noEnterProcess(setS, comTimeType.Text, int.Parse(txtPd.Text), setEType);
                }
            }
            else
            {
                mainClass.noEnterProcess(setS, comTimeType.Text, int.Parse(txtPd.Text), setEType);
            }


            // Both branches store the same minute; it marks this minute as done for the window
            // checks above.
            if (comTimeType.Text == "1Min" || comTimeType.Text == "5Min")
            {
                GlobalConst.g_LastChkingTime = System.DateTime.Now.Minute;
            }
            else
            {
                GlobalConst.g_LastChkingTime = System.DateTime.Now.Minute;
            }

            // Scrolls the log to its newest line once it holds more than five entries.
            if (listView3.Items.Count > 5)
            {
                listView3.EnsureVisible(listView3.Items.Count - 1);
            }

            // Re-armed only when trading was not stopped while this tick ran.
            if (Timer1RunFlag == 1)
            {
                timer1.Enabled = true;
            }
        }



        // 백테스트 타이머
        private void timer2_Tick(object sender, EventArgs e)
        {
            int i = 0;

            // Turned off while this bar is processed; it is re-armed at the end only while
            // Timer2RunFlag is 1, and at once while paused.
            timer2.Enabled = false;

            int setStrategyType = 0;
            int setEType = 0;

            if (radioEnterTime1.Checked == true)    //  0: 10분 기준, 1: 시간 단위 입력.
            {
                setEType = 0;
            }
            else
            {
                setEType = int.Parse(txtEnTimeInterval.Text);
            }

            // 백테스트 일시중지 처리.
            if (backTestPause == true)
            {
                // Paused: re-arms without touching the backtest's current time, so the run resumes
                // from the same bar.
                timer2.Enabled = true;
                return;
            }

            // 백테스트 시작/종료 시간 구하기.
            string timeType = comTimeType.Text;
            // The end bar is computed the same way as in button2_Click, from the end date plus
            // 23:59, so the finish check matches the loaded range.
            System.DateTime lastBarTime = System.DateTime.Now;
            System.DateTime pETime = System.DateTime.Parse(txtETime.Text);
            pETime = pETime.AddHours(23);

            lastBarTime = backTestControll.getEndCurrentTime(timeType, pETime.AddMinutes(59));

            // 백테스트 전략 지정.
            if (radioStrategy1.Checked == true)
            {
                setStrategyType = 0;
            }
            else if (radioStrategy2.Checked == true)
            {
                setStrategyType = 1;
            }

            // The flag is checked after the pause check; when it is 0 the timer stays off.
            if (Timer2RunFlag == 0)
            {
                return;
            }

            // 백테스트 동시 진입 처리.
            if (backTestControll.g_PositionBT.EnterMargin == true)
            {
                // 진입주문 완료되면 1을 돌려준다.
                i = g_bt.EnterProcess(setStrategyType, // 전략 번호
                                               System.DateTime.Parse(txtSTime.Text), // 백테스트 시작일
                                               lastBarTime,
                                               comTimeType.Text,        // 타임프레임.
                                               int.Parse(txtPd.Text),   // pd 구하기.
                                               setEType                 // EntreTime Type
                                              );
            }
            else
            {
                // Without an open simulated position the entry logic runs; with one, EnterProcess
                // handles it. Both take the start date, last bar, timeframe, period and entry
                // type.
                i = g_bt.noEnterProcess(setStrategyType, // 전략 번호
                                               System.DateTime.Parse(txtSTime.Text), // 백테스트 시작일
                                               lastBarTime,  // 백테스트 종료일.
                                               comTimeType.Text,        // 타임프레임.
                                               int.Parse(txtPd.Text),   // pd 구하기.
                                               setEType                 // EntreTime Type
                                              );
            }

            // -1 from the bar step is an error and stops the backtest with a message.
            if (i == -1)    // 미진입 신호 시 오류인경우.
            {
                MessageBox.Show(Str.BTBacktestError1);
                BackTestStop();
                return;
            }

            // 청산당해서 백테스트 포기한경우 10을 돌려준다.
            if (i == 10)
            {
                // 10 means the simulated account was liquidated; the run stops there.
                MessageBox.Show(Str.BTliquidation + "!");
                BackTestStop();
                return;
            }

            // A return of 2 leaves the current time unchanged, so the next tick processes the same
            // bar again; any other result advances one bar and one progress step.
            if (i != 2) // pause일때 처리 않함.
            {
                // 백테스트 현재 시간 증가.
                backTestControll.setStartCurrentTimeUP(comTimeType.Text);

                lblProgressText.Text = backTestControll.getStartCurrentTime().ToString("yyyy-MM-ddTHH:mm");
                this.progressBar1.PerformStep();
            }

            // 백테스트 종료조건 확인.
            i = System.DateTime.Compare(backTestControll.getStartCurrentTime(), lastBarTime);

            // 1: 종료일 이후이거나, 0: 동일 둘다 종료처리.
            if (i >= 0)
            {
                // The backtest ends when the current time reaches or passes the last bar. For
                // example, with a last bar at 23:00 it stops right after the step that moves the
                // time to 23:00.
                MessageBox.Show(Str.BTFinish);
                BackTestStop();
                return;
            }

            // Re-armed for the next bar only while the run flag is still 1.
            if (Timer2RunFlag == 1)
            {
                timer2.Enabled = true;
            }
        }


        // 텔레그램 알림 타이머.
        private void timer3_Tick(object sender, EventArgs e)
        {
            string strMsg = "";

            // Like the other timers, it is off during the tick and re-armed at the end only while
            // live trading runs.
            timer3.Enabled = false;

            if (Timer1RunFlag == 0)
            {
                return;
            }
            if (chkTgAlermUse.Checked == false)
            {
                return;
            }

            // The interval text holds hours with an "H" suffix, for example "6H", which gives 6
            // after the Replace.
            strMsg = comTgAlermTime.Text;
            strMsg = strMsg.Replace("H", "");
            // The next send time is the last send time plus the chosen hours.
            System.DateTime timeEndTime = GlobalConst.g_TGRunTime.AddHours(int.Parse(strMsg));

            // A message goes out only strictly after that time. For example, with a start at 09:00
            // and "6H" the first message is sent on the first tick after 15:00, then about every 6
            // hours.
            int i = System.DateTime.Compare(System.DateTime.Now, timeEndTime);

            // 설정한 시간 간격으로 발송.
            if (0 < i)
            {
                // SendMessageTg adds the bot name in brackets before the message and does nothing
                // if no chat id is set.
                SendMessageTg(txtTgBotname.Text, Str.mainInfo12);
                // The next interval is counted from this send, not from the scheduled time.
                GlobalConst.g_TGRunTime = System.DateTime.Now;
            }

            if (Timer1RunFlag == 1)
            {
                timer3.Enabled = true;
            }
        }


        // 익절 설정 적용.
        private void button10_Click(object sender, EventArgs e)
        {
            int inReturn = 0;
            string inMsg = "";

            // During live trading, the active strategy's profit group box works as a two-step
            // toggle: a click on the disabled box re-enables it for editing, and the next click
            // applies the settings.
            if (Timer1RunFlag == 1)
            {
                // 전략 1, 오토라이트 실행중인경우.
                if (radioStrategy1.Checked == true)
                {
                    // 비활성 되어있는경우.
                    if (groupBox20.Enabled == false)
                    {
                        InputListView3(Str.mainInfo11);
                        groupBox20.Enabled = true;
                        return;
                    }
                }
                else if (radioStrategy2.Checked == true)
                {
                    if (groupBox12.Enabled == false)
                    {
                        InputListView3(Str.mainInfo11);
                        groupBox12.Enabled = true;
                        return;
                    }
                }

            }

            // Logs the chosen take-profit settings for the active strategy before any order is
            // touched.
            if (radioStrategy1.Checked == true)
            {
                if (chkSTProfitUse.Checked == true)
                {
                    InputListView3(Str.mainInfo13 + "=" + txtStProfitPrice.Text + "," + Str.Quantity + "=" + txtStProfitQty.Text);
                }
                else
                {
                    InputListView3(Str.mainInfo14);
                }
            }
            else if (radioStrategy2.Checked == true)
            {
                if (chkWTProfitUse.Checked == true)
                {
                    if (radStg2ProfitType1.Checked == true)
                    {
                        InputListView3(Str.mainInfo15 + ",Len=" + txtOciLen.Text + ",OB/OS=" + txtOciObOs.Text);
                    }
                    else
                    {
                        InputListView3(Str.mainInfo16 + "=" + txtProfitPrice.Text + "," + Str.Quantity + "=" + txtProfitQty.Text);
                    }
                }
                else
                {
                    InputListView3(Str.mainInfo14);
                }
            }

            // bmAPIClass is created for every market here, but only the BitMEX branches use it.
            marketApi.bmApiControll bmAPIClass = null;
            GlobalConst.MYORDERLIST myOrderRow = new GlobalConst.MYORDERLIST();

            List<GlobalConst.MYORDERLIST> List_MyOrder = new List<GlobalConst.MYORDERLIST>();

            // 기존 익절라인 찾기.
            bmAPIClass = new marketApi.bmApiControll();

            // Open orders are listed per market: all orders for BitMEX, non-stop orders for Bybit
            // (getOrders) and all open orders for Upbit.
            if (radMarket1.Checked == true)
            {
                bmAPIClass.GetMyOrderList(ref List_MyOrder);
            }
            else if (radMarket2.Checked == true)
            {
                marketApi.bybitApi.getOrders(ref List_MyOrder);
            }
            else if (radMarket3.Checked == true)
            {
                marketApi.upbitApi.Http_orderListAll(ref List_MyOrder);
            }

            // 주문이 없는 경우.
            if (List_MyOrder.Count == 0)
            {
                // No open orders: nothing is changed. Only for Bybit during live trading is
                // groupBox12 locked again on this path.
                if (radMarket2.Checked == true && Timer1RunFlag == 1)
                {
                    groupBox12.Enabled = false;
                }
                return;
            }

            // 지정가 주문만 필터링.
            for (int i = 0; i < List_MyOrder.Count; i++)
            {
                // The first order without a trigger price (stopPx == 0) is taken as the existing
                // take-profit line; the stop-loss order is skipped.
                if (List_MyOrder[i].stopPx == 0)
                {
                    myOrderRow = List_MyOrder[i];
                    break;
                }
            }


            // Strategy 1 with profit taking off and no existing line: there is nothing to cancel
            // or place.
            if (chkSTProfitUse.Checked == false)
            {
                if (myOrderRow.OrderID == "" || myOrderRow.OrderID == null)
                {
                    if (radioStrategy1.Checked == true)
                    {
                        if (Timer1RunFlag == 1)
                        {
                            groupBox20.Enabled = false;
                            groupBox12.Enabled = false;
                        }
                        return;
                    }
                }
            }


            // Strategy 2 with profit taking off and no existing line: nothing to cancel.
            if (chkWTProfitUse.Checked == false)
            {
                if (myOrderRow.OrderID == "" || myOrderRow.OrderID == null)
                {
                    if (radioStrategy2.Checked == true)
                    {
                        if (Timer1RunFlag == 1)
                        {
                            groupBox20.Enabled = false;
                            groupBox12.Enabled = false;
                        }
                        return;
                    }
                }
            }

            // Strategy 2 with indicator-based exit (radStg2ProfitType1) and no existing line: no
            // order is placed, since that exit is not a price order.
            if (chkWTProfitUse.Checked == true)
            {
                if (myOrderRow.OrderID == "" || myOrderRow.OrderID == null)
                {
                    if (radioStrategy2.Checked == true && radStg2ProfitType1.Checked == true)
                    {
                        if (Timer1RunFlag == 1)
                        {
                            groupBox20.Enabled = false;
                            groupBox12.Enabled = false;
                        }
                        return;
                    }
                }
            }

            // Strategy 2, price-based type, profit taking off and no line: returns as in the cases
            // above.
            if (chkWTProfitUse.Checked == false)
            {
                if (myOrderRow.OrderID == "" || myOrderRow.OrderID == null)
                {
                    if (radioStrategy2.Checked == true && radStg2ProfitType2.Checked == true)
                    {
                        if (Timer1RunFlag == 1)
                        {
                            groupBox20.Enabled = false;
                            groupBox12.Enabled = false;
                        }
                        return;
                    }
                }
            }

            // Strategy 1 cancels any existing line and places new partial-profit orders even when
            // chkSTProfitUse is off, as long as a line was found above.
            if (radioStrategy1.Checked == true)
            {
                if (myOrderRow.OrderID != "" && myOrderRow.OrderID != null)
                {
                    // 기존 셋업되어있는 익절라인 취소 처리.
                    if (radMarket1.Checked == true)
                    {
                        // Cancel goes to the market the radios select, using the order id found
                        // above.
                        bmAPIClass.OrderCancel(myOrderRow.OrderID);
                    }
                    else if (radMarket2.Checked == true)
                    {
                        marketApi.bybitApi.setOrdersCancel(myOrderRow.OrderID, ref inMsg);
                    }
                    else if (radMarket3.Checked == true)
                    {
                        marketApi.upbitApi.setOrdersCancel(myOrderRow.OrderID, ref inMsg);
                    }

                    // Waits 1.5 s between the cancel and the position refresh; the Upbit refresh
                    // below has no extra wait.
                    CommonFunc.Delay(1500);
                }

                if (radMarket1.Checked == true)
                {
                    marketApi.bmApiControll bmClass = new marketApi.bmApiControll();
                    bmClass.GetMyPosition();
                    CommonFunc.Delay(1000);
                }
                else if (radMarket2.Checked == true)
                {
                    marketApi.bybitApi.getPosition();
                    CommonFunc.Delay(1000);
                }
                else if (radMarket3.Checked == true)
                {
                    string lastPos = "";
                    marketApi.upbitApi.getPosition(ref lastPos);
                }

                // profit gets this form, so it can read the price and quantity fields. The
                // argument 5 is passed unchanged to each market's setPartProfit call.
                Trade.profit p_Profit = new Trade.profit(this);
                if (radMarket1.Checked == true)
                {
                    // A return of 0 is logged with inMsg; any other value logs mainInfo18.
                    inReturn = p_Profit.setPartProfitBM(5, ref inMsg);  // 전략1에서 호출. 익절라인 재정리.
                }
                else if (radMarket2.Checked == true)
                {
                    inReturn = p_Profit.setPartProfitBY(5, ref inMsg);  // 전략1에서 호출. 익절라인 재정리.
                }
                else if (radMarket3.Checked == true)
                {
                    inReturn = p_Profit.setPartProfitUP(5, ref inMsg);  // 전략1에서 호출. 익절라인 재정리.
                }


                if (inReturn == 0)
                {
                    InputListView3(Str.mainInfo17 + "-" + inMsg);
                }
                else
                {
                    InputListView3(Str.mainInfo18);
                }
            }
            else if (radioStrategy2.Checked == true)
            {
                // 기존 주문이 있을경우.
                if (myOrderRow.OrderID != "" && myOrderRow.OrderID != null)
                {
                    // 기존 셋업되어있는 주문 취소 처리.
                    if (radMarket1.Checked == true)
                    {
                        // Strategy 2 first cancels any existing line, whichever exit type is
                        // chosen.
                        bmAPIClass.OrderCancel(myOrderRow.OrderID);
                    }
                    else if (radMarket2.Checked == true)
                    {
                        marketApi.bybitApi.setOrdersCancel(myOrderRow.OrderID, ref inMsg);
                    }
                    else if (radMarket3.Checked == true)
                    {
                        marketApi.upbitApi.setOrdersCancel(myOrderRow.OrderID, ref inMsg);
                    }
                    CommonFunc.Delay(1000);
                }

                // Profit taking off: the old line has been cancelled and no new one is placed.
                if (chkWTProfitUse.Checked == false)
                {
                    if (Timer1RunFlag == 1)
                    {
                        groupBox20.Enabled = false;
                        groupBox12.Enabled = false;
                    }
                    return;
                }
                else
                {
                    // 지표에 의한 청산을 한다.
                    if (radStg2ProfitType1.Checked == true)
                    {
                        // Indicator-based exit: the old line has been cancelled and the exit is
                        // left to the strategy logic, so no price order is placed.
                        if (Timer1RunFlag == 1)
                        {
                            groupBox20.Enabled = false;
                            groupBox12.Enabled = false;
                        }
                        return;
                    }

                    // 가격에 의한 청산 진행.
                    // 현재 계정 내 포지션 구하기.
                    if (radMarket1.Checked == true)
                    {
                        // Price-based exit: the position is refreshed, then new partial-profit
                        // orders are placed as in strategy 1.
                        marketApi.bmApiControll bmClass = new marketApi.bmApiControll();
                        bmClass.GetMyPosition();
                        CommonFunc.Delay(1000);
                    }
                    else if (radMarket2.Checked == true)
                    {
                        marketApi.bybitApi.getPosition();
                        CommonFunc.Delay(1000);
                    }
                    else if (radMarket3.Checked == true)
                    {
                        string lastPos = "";
                        marketApi.upbitApi.getPosition(ref lastPos);
                    }

                    // Same call and result handling as the strategy 1 branch above.
                    Trade.profit p_Profit = new Trade.profit(this);
                    if (radMarket1.Checked == true)
                    {
                        inReturn = p_Profit.setPartProfitBM(5, ref inMsg);  // 전략2에서 호출. 익절라인 재정리.
                    }
                    else if (radMarket2.Checked == true)
                    {
                        inReturn = p_Profit.setPartProfitBY(5, ref inMsg);  // 전략2에서 호출. 익절라인 재정리.
                    }
                    else if (radMarket3.Checked == true)
                    {
                        inReturn = p_Profit.setPartProfitUP(5, ref inMsg);  // 전략2에서 호출. 익절라인 재정리.
                    }

                    if (inReturn == 0)
                    {
                        InputListView3(Str.mainInfo17 + "-" + inMsg);
                    }
                    else
                    {
                        InputListView3(Str.mainInfo18);
                    }
                }
            }


            // After an apply during live trading both profit boxes are locked again.
            if (Timer1RunFlag == 1)
            {
                groupBox20.Enabled = false;
                groupBox12.Enabled = false;
            }
        }

        // 숫자 입력 체크.
        private void txtEnTimeInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets only numeric characters and backspace (8) through; char.IsNumber also accepts
            // other Unicode numeric characters.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        // URL 이벤트
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://tradebot-site.example");
        }

        // URL 이벤트
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.bitmex.com/register/REFERRAL_CODE");
        }

        // URL 이벤트
        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://partner.bybit.com/b/REFERRAL_CODE");
        }

        /// <summary>
        /// Indicator-based exit: the price box is disabled and the indicator settings (groupBox6)
        /// are enabled.
        /// </summary>
        private void radStg2ProfitType1_CheckedChanged(object sender, EventArgs e)
        {
            txtProfitPrice.Enabled = false;
            if (radStg2ProfitType1.Checked == true)
                groupBox6.Enabled = true;
        }

        /// <summary>
        /// Price-based exit: the price box is enabled and the indicator settings are disabled.
        /// </summary>
        private void radStg2ProfitType2_CheckedChanged(object sender, EventArgs e)
        {
            txtProfitPrice.Enabled = true;
            if (radStg2ProfitType2.Checked == true)
                groupBox6.Enabled = false;
        }

        // 폼체크.
        private bool InvaildChkForm()
        {
            // Checks the form in a fixed order before live trading starts. The first rule that
            // fails shows its message and returns false; true means every rule passed.
            bool success = true;

            // Both API fields must be filled; their content is not checked here.
            if (txtApiId.Text == "" || txtApiKey.Text == "")
            {
                MessageBox.Show(Str.mainError4);
                return false;
            }

            // 1Min and 5Min bars allow only bar-count entry timing.
            if (comTimeType.Text == "1Min" || comTimeType.Text == "5Min")
            {
                if (radioEnterTime1.Checked == false)
                {
                    MessageBox.Show(Str.mainError5);
                    return false;
                }
            }
            else
            {
                // Other timeframes need an interval value, and it may not exceed 24.
                if (txtEnTimeInterval.Text == "")
                {
                    MessageBox.Show(Str.mainError6);
                    return false;
                }

                // int.Parse on this value throws for text that is not a number.
                if (int.Parse(txtEnTimeInterval.Text) > 24)
                {
                    MessageBox.Show(Str.mainError7);
                    return false;
                }

                // With hour-based timing the interval may not exceed the bar length in hours: 1
                // for 1Hour, 4 for 4Hour, 12 for 12Hour and 24 for 1Day. Math.Abs lets negative
                // values pass as long as their size fits.
                if (radioEnterTime1.Checked == false)
                {
                    if (comTimeType.Text == "1Hour")
                    {
                        if (Math.Abs(int.Parse(txtEnTimeInterval.Text)) > 1)
                        {
                            MessageBox.Show(Str.mainError8);
                            return false;
                        }
                    }
                    else if (comTimeType.Text == "4Hour")
                    {
                        if (Math.Abs(int.Parse(txtEnTimeInterval.Text)) > 4)
                        {
                            MessageBox.Show(Str.mainError9);
                            return false;
                        }
                    }
                    else if (comTimeType.Text == "12Hour")
                    {
                        if (Math.Abs(int.Parse(txtEnTimeInterval.Text)) > 12)
                        {
                            MessageBox.Show(Str.mainError10);
                            return false;
                        }
                    }
                    else if (comTimeType.Text == "1Day")
                    {
                        if (Math.Abs(int.Parse(txtEnTimeInterval.Text)) > 24)
                        {
                            MessageBox.Show(Str.mainError11);
                            return false;
                        }
                    }
                }
            }

            // Isolated leverage with percent quantities: above 50x leverage on either side, both
            // entry percentages are capped at 95.
            if (radlvgType1.Checked == true && radQtyType2.Checked == true)
            {
                if (int.Parse(txtLeverageBuy.Text) > 50 || int.Parse(txtLeverageSell.Text) > 50)
                {
                    // 레버리지가 50을 초과하는경우 최대진입 비율 95를 넘지 않게.
                    if (gettxtBuyQty() > 95 || int.Parse(txtSellQty.Text) > 95)
                    {
                        MessageBox.Show(Str.mainError12);
                        return false;
                    }
                }
            }

            // 비트맥스, 바이비트 최대진입 비율 100 체크.
            if (radMarket1.Checked == true || radMarket2.Checked == true)
            {
                // For BitMEX and Bybit, isolated percent entries are capped at 100 on both sides.
                if (radlvgType1.Checked == true && radQtyType2.Checked == true)
                {
                    if (gettxtBuyQty() > 100 || int.Parse(txtSellQty.Text) > 100)
                    {
                        MessageBox.Show(Str.mainError13);
                        return false;
                    }
                }
            }

            // For Upbit with percent quantities, only the buy quantity is checked against 100; the
            // sell field is not checked here.
            if (radMarket3.Checked == true)
            {
                if (radQtyType2.Checked == true)
                {
                    if (double.Parse(txtBuyQty.Text) > 100)
                    {
                        MessageBox.Show(Str.mainError14);
                        return false;
                    }
                }
            }

            // 2021-12-24 로직 수정.
            if (chkStoploss.Checked == true && radStoplossPType2.Checked == true)
            {
                // For the second stop-loss type, the value must lie in (0, 100].
                if (double.Parse(txtStoplossValue.Text) > 100)
                {
                    MessageBox.Show(Str.mainError15);
                    return false;
                }

                if (double.Parse(txtStoplossValue.Text) <= 0)
                {
                    MessageBox.Show(Str.mainError16);
                    return false;
                }
            }

            // Both partial-profit quantities must be at most 100, whether or not profit taking is
            // on.
            if (double.Parse(txtStProfitQty.Text) > 100 || double.Parse(txtProfitQty.Text) > 100)
            {
                MessageBox.Show(Str.mainError17);
                return false;
            }

            // The time zone check runs last, so the other messages appear first.
            if (isTimeZoneChk() == false)
            {
                MessageBox.Show(Str.TimeError);
                return false;
            }

            return success;
        }

        // 타임존 위치 체크.
        public bool isTimeZoneChk()
        {
            // Returns true only for a local UTC offset of exactly +9:00; for example +9:30 fails
            // on the minutes and +8:00 on the hours.
            bool success = true;

            // The offset is taken for the current local time, so a zone with daylight saving is
            // judged by its offset right now.
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);  // I want UTC offset of that user's loccal time
            int offsetHours = offset.Hours;
            int offsetMinutes = offset.Minutes;

            // 한국 시간대가 아닌경우 예외처리.
            if (offsetHours != 9 || offsetMinutes != 0)
            {
                return false;
            }

            return success;
        }

        // 수량 체크 ,, 제거해서 리턴
        public int gettxtBuyQty()
        {
            // Strips the separators added by txtBuyQty_TextChanged, for example "12,345" gives
            // 12345; the box then holds only whole numbers.
            return int.Parse(txtBuyQty.Text.Replace(",", ""));
        }

        // API 키 복호화
        private string getApiKey(int inType)
        {
            // inType 0 selects the API id and any other value the API key. A field that decrypts
            // to non-empty text is returned decrypted; otherwise its raw text is used, so keys
            // work before and after button1 encrypts them.
            string result = "";
            string decVal = "";

            // 복호화 하여 리턴.
            if (inType == 0)
            {
                // An empty decryption result is taken to mean the field holds plain text.
                decVal = CommonFunc.AESDecrypt256(txtApiId.Text, "YOUR_AES_KEY_16B");
                if (decVal == "")
                {   // 복호화 실패 = 일반텍스트
                    result = txtApiId.Text;
                }
                else
                { //복호화 성공
                    result = decVal;
                }
            }
            else
            {
                // Same rule as above for the key field.
                decVal = CommonFunc.AESDecrypt256(txtApiKey.Text, "YOUR_AES_KEY_16B");
                if (decVal == "")
                {   // 복호화 실패 = 일반텍스트
                    result = txtApiKey.Text;
                }
                else
                { //복호화 성공
                    result = decVal;
                }
            }

            return result;
        }

        // 2021-12-31
        // inFlag : true = 활성화하여 유저컨트롤 비활성화, false = 비활성화하여 유저 컨트롤 활성화.
        private void EnableFrame(bool inFlag)
        {
            // 기초정보
            groupBox1.Enabled = inFlag;
            // Called with false when trading starts and with true when it stops, so the settings
            // read by timer1 stay fixed while it runs.
            groupBox2.Enabled = inFlag;
            groupBox8.Enabled = inFlag;
            // 대기 설정
            groupBox14.Enabled = inFlag;
            // groupBox9 is included, so after a stop it is enabled again no matter how the
            // stop-loss toggle left it.
            groupBox9.Enabled = inFlag;
            // 청산사항
            groupBox7.Enabled = inFlag;
            txtFactor.Enabled = inFlag;
            txtPd.Enabled = inFlag;
            groupBox20.Enabled = inFlag;
            // 슈퍼트랜드
            txtWTCl.Enabled = inFlag;
            txtWTAl.Enabled = inFlag;
            // OCI
            groupBox12.Enabled = inFlag;
            // 로그추가.
            groupBox3.Enabled = inFlag;
            groupBox11.Enabled = inFlag;

            // 업비트 마켓인경우 추가적으로 checkbox 비활성.
            if (radMarket3.Checked == true)
            {
                // With Upbit, groupBox14 stays disabled even when the form is unlocked.
                if (inFlag == true)
                {
                    groupBox14.Enabled = false;
                }
            }

            // 2022-01-27 언어선택 exe 재오픈 시 반영되게 수정.
            comLanguage.Enabled = inFlag;
        }
    }

}
