/*
 * Builds the form's three list views, loads and saves user and position settings in two INI files
 * beside the executable, and fetches price candles to compute wave-trend and oscillator data for a
 * chart. GetUserConfig and SetUserConfig are a pair: each setting sits under the UserInfo section
 * of Setting.INI with one key, and the saver uses the same string encoding the loader decodes, so
 * a saved value is restored as it was. GetUserConfigPo and SetUserConfigPo do the same for three
 * position numbers held in the shared GlobalConst.g_PositionEnterInfo. WtProcess reads its
 * parameters from the settings controls that GetUserConfig fills. It sends a request, polls the
 * shared GlobalConst.g_responseData field until an answer appears, then parses, resamples, adds
 * indicators and charts the candles.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


// json object
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Windows.Forms.DataVisualization.Charting;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Threading.Tasks;     // Task 


using System.Data.SqlClient;

using System.Resources;




namespace CytaLor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region 리스트뷰 초기화, 설정 불러오기/저장

        /// <summary>
        /// Sets up the position table (listView1), the one-row wallet table (listView2) and the log
        /// table (listView3). It only adds columns and never clears them, so a second call would
        /// duplicate every column.
        /// </summary>
        private void InitListView()
        {
            listView1.View = View.Details;
            listView1.Columns.Add("종목", 70, HorizontalAlignment.Left);
            listView1.Columns.Add("포지션", 80, HorizontalAlignment.Center);
            listView1.Columns.Add("진입수량", 80, HorizontalAlignment.Center);
            listView1.Columns.Add("진입가격", 80, HorizontalAlignment.Center);
            listView1.Columns.Add("실현손익(%)", 100, HorizontalAlignment.Center);
            listView1.Columns.Add("잔고(BTC)", 100, HorizontalAlignment.Center);
            listView1.Columns.Add("레버리지", 70, HorizontalAlignment.Center);
            listView1.Columns.Add("거래시간", 150, HorizontalAlignment.Center);

            listView2.View = View.Details;
            // listView2 headers come from Str, so they follow the resource strings rather than
            // fixed text like the listView1 headers above.
            listView2.Columns.Add(Str.MyWallet, 80, HorizontalAlignment.Center);
            listView2.Columns.Add(Str.IsEnter, 70, HorizontalAlignment.Center);
            listView2.Columns.Add(Str.EnterType, 70, HorizontalAlignment.Center);
            listView2.Columns.Add(Str.Quantity, 70, HorizontalAlignment.Center);
            listView2.Columns.Add(Str.Leverage, 70, HorizontalAlignment.Center);
            listView2.Columns.Add(Str.AvgPrice, 82, HorizontalAlignment.Center);
            listView2.Columns.Add(Str.MarginCallPrice, 90, HorizontalAlignment.Center);

            // Seeds listView2 with one placeholder row of seven cells, one per column above. Later
            // code can then update cells of an existing row instead of adding rows.
            System.Windows.Forms.ListViewItem newItem = new ListViewItem();
            newItem.Text = "0";
            newItem.SubItems.Add("-");
            newItem.SubItems.Add("-");
            newItem.SubItems.Add("0");
            newItem.SubItems.Add("0");
            newItem.SubItems.Add("0");
            newItem.SubItems.Add("0");
            listView2.Items.Add(newItem);

            // An empty ImageList with a 1x38 image size makes each row of listView2 38 pixels tall
            // in Details view, and the 1-pixel width keeps the icon slot almost invisible.
            System.Windows.Forms.ImageList img = new ImageList();
            img.ImageSize = new Size(1, 38);
            listView2.SmallImageList = img;

            listView3.View = View.Details;
            listView3.Columns.Add(Str.LogText, 420, HorizontalAlignment.Center);
            listView3.Columns.Add(Str.Time, 180, HorizontalAlignment.Center);
        }

        /// <summary>
        /// Appends a log row holding the message and the current local time. It can be called from
        /// a worker thread because it re-enters itself on the UI thread when needed.
        /// </summary>
        public void SetListViewMsg(string InMsg)
        {
            System.Windows.Forms.ListViewItem newItem = new ListViewItem();
            newItem.Text = InMsg;
            newItem.SubItems.Add(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ"));

            // Off the UI thread, Invoke runs this same method synchronously on the thread that
            // owns the form, and that call builds and adds its own item. The item built above is
            // not added on this path.
            if (listView3.InvokeRequired)
            {
                SetListViewCallback d = new SetListViewCallback(SetListViewMsg);
                this.Invoke(d, new object[] { InMsg });
            }
            else
            {
                listView3.Items.Add(newItem);
            }
        }

        /// <summary>
        /// Uses the same row layout as SetListViewMsg but has no thread check, so it must be called
        /// only on the UI thread that owns listView3.
        /// </summary>
        public void InputListView3(string inMsg)
        {
            DateTime currDateTime = DateTime.Now;

            System.Windows.Forms.ListViewItem newItem = new ListViewItem();
            newItem.Text = inMsg;
            newItem.SubItems.Add(currDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ"));

            listView3.Items.Add(newItem);
        }

        /// <summary>
        /// Loads position state from PositionInfo.INI into GlobalConst.g_PositionEnterInfo. A
        /// missing or empty key falls back to 100 for the oscillator value and to 0 for the
        /// quantity and the average entry price.
        /// </summary>
        public void GetUserConfigPo()
        {
            string sValue;

            sValue = CommonFunc.GetIniValue("PositionInfo", "enterOsciValue", Application.StartupPath + "\\PositionInfo.INI");
            if (sValue == "")
            {
                sValue = "100";
            }
            // double.Parse uses the current culture and throws FormatException on non-numeric
            // text, so a hand-edited value that is not a number stops the load at that key.
            GlobalConst.g_PositionEnterInfo.osciValue = double.Parse(sValue);

            sValue = CommonFunc.GetIniValue("PositionInfo", "currentQty", Application.StartupPath + "\\PositionInfo.INI");
            if (sValue == "")
            {
                sValue = "0";
            }
            GlobalConst.g_PositionEnterInfo.currentQty = double.Parse(sValue);

            sValue = CommonFunc.GetIniValue("PositionInfo", "avgEntryPrice", Application.StartupPath + "\\PositionInfo.INI");
            if (sValue == "")
            {
                sValue = "0";
            }
            GlobalConst.g_PositionEnterInfo.avgEntryPrice = double.Parse(sValue);
        }

        /// <summary>
        /// Writes the three position values back with the default ToString, which formats in the
        /// current culture, the same culture GetUserConfigPo parses with.
        /// </summary>
        public void SetUserConfigPo()
        {
            CommonFunc.SetIniValue("PositionInfo", "enterOsciValue", (GlobalConst.g_PositionEnterInfo.osciValue).ToString(), Application.StartupPath + "\\PositionInfo.INI");
            CommonFunc.SetIniValue("PositionInfo", "currentQty", (GlobalConst.g_PositionEnterInfo.currentQty).ToString(), Application.StartupPath + "\\PositionInfo.INI");
            CommonFunc.SetIniValue("PositionInfo", "avgEntryPrice", (GlobalConst.g_PositionEnterInfo.avgEntryPrice).ToString(), Application.StartupPath + "\\PositionInfo.INI");          
        }

        /// <summary>
        /// Restores every settings control from the UserInfo section of Setting.INI. Each key is
        /// optional, and an empty value selects a built-in default: for example, a missing
        /// comTimeType gives "4Hour" and a missing txtLeverageBuy gives "9".
        /// </summary>
        private void GetUserConfig()
        {
            string sValue;

            sValue = CommonFunc.GetIniValue("UserInfo", "comLanguage", Application.StartupPath + "\\Setting.INI");
            // Any stored value other than empty or the Korean label is shown as English.
            if (sValue == "" || sValue == "한글")
            {
                comLanguage.Text = "한글";
            }
            else
            {
                comLanguage.Text = "English";
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "MarketType", Application.StartupPath + "\\Setting.INI");
            // Setting Checked to false and then true changes the value even if the button was
            // already checked, so its CheckedChanged handler still runs during load. A value other
            // than empty, "0", "1" or "2" leaves all three market buttons as they were.
            if (sValue == "" || sValue == "0")
            {
                radMarket1.Checked = false;
                radMarket1.Checked = true;
            }
            else if (sValue == "1")
            {
                radMarket2.Checked = false;
                radMarket2.Checked = true;
            }
            else if (sValue == "2")
            {
                radMarket3.Checked = false;
                radMarket3.Checked = true;
            }

            // Only "1" turns the test-net option on. The value is copied into
            // GlobalConst.g_IsTestNet here, while SetUserConfig only saves the checkbox and does
            // not touch the global.
            sValue = CommonFunc.GetIniValue("UserInfo", "chkIsTestNet", Application.StartupPath + "\\Setting.INI");
            if (sValue == "1")
            {
                chkIsTestNet.Checked = true;
                GlobalConst.g_IsTestNet = 1;                
            }
            else
            {
                chkIsTestNet.Checked = false;
                GlobalConst.g_IsTestNet = 0;
            }

            // A value other than empty, "0" or "1" checks neither signal button.
            sValue = CommonFunc.GetIniValue("UserInfo", "SignalMarket", Application.StartupPath + "\\Setting.INI");
            if (sValue == "" || sValue == "0")
            {
                radSignal1.Checked = true;
            }
            else if (sValue == "1")
            {
                radSignal2.Checked = true;
            }


            // With the first market selected, WtProcess ignores the signal choice, so the second
            // signal option is disabled. Nothing here enables it again for the other markets.
            if (radMarket1.Checked)
            {
                radSignal2.Enabled = false;
            }


            // Both branches put the stored text in the box, empty text included. The empty branch
            // only spells out the default.
            sValue = CommonFunc.GetIniValue("UserInfo", "txtApiId", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtApiId.Text = "";
            }
            else
            {
                txtApiId.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtApiKey", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtApiKey.Text = "";
            }
            else
            {
                txtApiKey.Text = sValue;
            }


            sValue = CommonFunc.GetIniValue("UserInfo", "comTimeType", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                comTimeType.Text = "4Hour";
            }
            else
            {
                comTimeType.Text = sValue;
            }


            // Empty or "0" selects the first entry-time option and disables the interval box. Any
            // other value selects radioEnterTime3, and "1" is the only other value SetUserConfig
            // writes.
            sValue = CommonFunc.GetIniValue("UserInfo", "radioEnterTime", Application.StartupPath + "\\Setting.INI");
            if (sValue == "" || sValue == "0")
            {
                radioEnterTime1.Checked = true;
                txtEnTimeInterval.Enabled = false;
            }
            else
            {
                radioEnterTime3.Checked = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtEnTimeInterval", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtEnTimeInterval.Text = "1";
            }
            else
            {
                txtEnTimeInterval.Text = sValue;
            }

            // The two strategy choices enable opposite group boxes, so only one strategy's
            // parameter panel can be edited at a time.
            sValue = CommonFunc.GetIniValue("UserInfo", "radioStrategy", Application.StartupPath + "\\Setting.INI");
            if (sValue == "" || sValue == "0")
            {
                radioStrategy1.Checked = true;
            }
            else
            {
                radioStrategy2.Checked = true;
            }

            if (radioStrategy1.Checked)
            {
                groupBox4.Enabled = true;
                groupBox5.Enabled = false;
            }
            else
            {
                groupBox4.Enabled = false;
                groupBox5.Enabled = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtFactor", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtFactor.Text = "2";
            }
            else
            {
                txtFactor.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtPd", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtPd.Text = "7";
            }
            else
            {
                txtPd.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "radQtyType", Application.StartupPath + "\\Setting.INI");
            // Both branches check both buttons, and the later assignment decides: "0" leaves
            // radQtyType1 checked, while empty or "1" leaves radQtyType2 checked. This matches
            // SetUserConfig, which writes "1" only for radQtyType2, as long as both buttons share
            // a container so that checking one clears the other.
            if (sValue == "0")
            {
                radQtyType2.Checked = true;
                radQtyType1.Checked = true;
            }
            else if (sValue == "" || sValue == "1")
            {
                radQtyType1.Checked = true;
                radQtyType2.Checked = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtBuyQty", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtBuyQty.Text = "20";
            }
            else
            {
                txtBuyQty.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtSellQty", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtSellQty.Text = "20";
            }
            else
            {
                txtSellQty.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "radlvgType", Application.StartupPath + "\\Setting.INI");
            if (sValue == "" || sValue == "0")
            {
                radlvgType1.Checked = true;
            }
            else
            {
                radlvgType2.Checked = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtLeverageBuy", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtLeverageBuy.Text = "9";
            }
            else
            {
                txtLeverageBuy.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtLeverageSell", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtLeverageSell.Text = "9";
            }
            else
            {
                txtLeverageSell.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "chkStoploss", Application.StartupPath + "\\Setting.INI");
            // Stop-loss is on when the key is missing. The take-profit checkboxes further down are
            // off when their keys are missing.
            if (sValue == "1" || sValue == "")
            {
                chkStoploss.Checked = true;
            }
            else
            {
                chkStoploss.Checked = false;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "radStoplossPType", Application.StartupPath + "\\Setting.INI");
            // As with the market buttons, setting false and then true forces the change event.
            // Both an empty value and "2" select the third stop-loss type.
            if (sValue == "0")
            {
                radStoplossPType1.Checked = false;
                radStoplossPType1.Checked = true;
            }
            else if (sValue == "1")
            {
                radStoplossPType2.Checked = false;
                radStoplossPType2.Checked = true;
            }
            else if (sValue == "2" || sValue == "")
            {
                radStoplossPType3.Checked = false;
                radStoplossPType3.Checked = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtStoplossValue", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtStoplossValue.Text = "50";
            }
            else
            {
                txtStoplossValue.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "chkSTProfitUse", Application.StartupPath + "\\Setting.INI");
            // Only exactly "1" turns this option on. chkWTProfitUse below is on for any value
            // other than empty or "0".
            if (sValue == "1")
            {
                chkSTProfitUse.Checked = true;
            }
            else
            {
                chkSTProfitUse.Checked = false;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtStProfitPrice", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtStProfitPrice.Text = "200";
            }
            else
            {
                txtStProfitPrice.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtStProfitQty", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtStProfitQty.Text = "50";
            }
            else
            {
                txtStProfitQty.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtWTCl", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtWTCl.Text = "10";
            }
            else
            {
                txtWTCl.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtWTAl", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtWTAl.Text = "21";
            }
            else
            {
                txtWTAl.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtOciLen", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtOciLen.Text = "8";
            }
            else
            {
                txtOciLen.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtOciObOs", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtOciObOs.Text = "0.8";
            }
            else
            {
                txtOciObOs.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtProfitPrice", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtProfitPrice.Text = "200";
            }
            else
            {
                txtProfitPrice.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "txtProfitQty", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtProfitQty.Text = "50";
            }
            else
            {
                txtProfitQty.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "chkWTProfitUse", Application.StartupPath + "\\Setting.INI");
            if (sValue == "0" || sValue == "")
            {
                chkWTProfitUse.Checked = false;
            }
            else
            {
                chkWTProfitUse.Checked = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "radStg2ProfitType", Application.StartupPath + "\\Setting.INI");
            if (sValue == "" || sValue == "0")
            {
                radStg2ProfitType1.Checked = true;
            }
            else
            {
                radStg2ProfitType2.Checked = true;
            }


            // The stored text goes straight into the box with no fallback value, unlike the bot
            // name below, which falls back to a fixed name.
            txtTelegramId.Text = CommonFunc.GetIniValue("UserInfo", "txtTelegramId", Application.StartupPath + "\\Setting.INI");

            sValue = CommonFunc.GetIniValue("UserInfo", "txtTgBotname", Application.StartupPath + "\\Setting.INI");
            if (sValue == "")
            {
                txtTgBotname.Text = "CytaLor";
            }
            else
            {
                txtTgBotname.Text = sValue;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "chkTgAlermUse", Application.StartupPath + "\\Setting.INI");
            if (sValue == "" || sValue == "0")
            {
                chkTgAlermUse.Checked = false;
            }
            else
            {
                chkTgAlermUse.Checked = true;
            }

            sValue = CommonFunc.GetIniValue("UserInfo", "comTgAlermTime", Application.StartupPath + "\\Setting.INI");
            // Empty and "1H" both give "1H". Any other text is shown as stored, even text that is
            // not one of the combo box's items.
            if (sValue == "" || sValue == "1H")
            {
                comTgAlermTime.Text = "1H";
            }
            else
            {
                comTgAlermTime.Text = sValue;
            }
        }

        /// <summary>
        /// Saves every settings control to the UserInfo section of Setting.INI, in the encodings
        /// GetUserConfig decodes: checkboxes as "1"/"0", radio groups as the index of the checked
        /// option, and text boxes as typed. Text is not checked here, so a non-integer length saved
        /// now makes Int32.Parse throw later in WtProcess.
        /// </summary>
        private void SetUserConfig()
        {
            CommonFunc.SetIniValue("UserInfo", "comLanguage", comLanguage.Text, Application.StartupPath + "\\Setting.INI");

            // If no market button is checked, MarketType is not written and the file keeps its
            // earlier value.
            if (radMarket1.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "MarketType", "0", Application.StartupPath + "\\Setting.INI");
            }
            else if (radMarket2.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "MarketType", "1", Application.StartupPath + "\\Setting.INI");
            }
            else if (radMarket3.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "MarketType", "2", Application.StartupPath + "\\Setting.INI");
            }

            if (radSignal1.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "SignalMarket", "0", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "SignalMarket", "1", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "txtApiId", txtApiId.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtApiKey", txtApiKey.Text, Application.StartupPath + "\\Setting.INI");
            
            // Only the file is updated. GlobalConst.g_IsTestNet keeps its value until
            // GetUserConfig runs again.
            if (chkIsTestNet.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "chkIsTestNet", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkIsTestNet", "0", Application.StartupPath + "\\Setting.INI");
            }

            if (radioStrategy1.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "radioStrategy", "0", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "radioStrategy", "1", Application.StartupPath + "\\Setting.INI");
            }
            CommonFunc.SetIniValue("UserInfo", "comTimeType", comTimeType.Text, Application.StartupPath + "\\Setting.INI");

            CommonFunc.SetIniValue("UserInfo", "txtEnTimeInterval", txtEnTimeInterval.Text, Application.StartupPath + "\\Setting.INI");

            // Any state other than radioEnterTime1 is saved as "1", which GetUserConfig restores
            // as radioEnterTime3.
            if (radioEnterTime1.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "radioEnterTime", "0", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "radioEnterTime", "1", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "txtFactor", txtFactor.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtPd", txtPd.Text, Application.StartupPath + "\\Setting.INI");


            if (radQtyType2.Checked) // 계약수가 
            {
                CommonFunc.SetIniValue("UserInfo", "radQtyType", "1", Application.StartupPath + "\\Setting.INI");
            }
            else // true 잔고 비례
            {
                CommonFunc.SetIniValue("UserInfo", "radQtyType", "0", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "txtBuyQty", txtBuyQty.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtSellQty", txtSellQty.Text, Application.StartupPath + "\\Setting.INI");

            if (radlvgType2.Checked) // 레버리지
            {
                CommonFunc.SetIniValue("UserInfo", "radlvgType", "1", Application.StartupPath + "\\Setting.INI");
            }
            else // 일반
            {
                CommonFunc.SetIniValue("UserInfo", "radlvgType", "0", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "txtLeverageBuy", txtLeverageBuy.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtLeverageSell", txtLeverageSell.Text, Application.StartupPath + "\\Setting.INI");


            if (chkStoploss.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "chkStoploss", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkStoploss", "0", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "txtStoplossValue", txtStoplossValue.Text, Application.StartupPath + "\\Setting.INI");

            // As with MarketType, the key is left unchanged when none of the three stop-loss types
            // is checked.
            if (radStoplossPType1.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "radStoplossPType", "0", Application.StartupPath + "\\Setting.INI");
            }
            else if (radStoplossPType2.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "radStoplossPType", "1", Application.StartupPath + "\\Setting.INI");
            }
            else if (radStoplossPType3.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "radStoplossPType", "2", Application.StartupPath + "\\Setting.INI");
            }

            if (chkSTProfitUse.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "chkSTProfitUse", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkSTProfitUse", "0", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "txtStProfitPrice", txtStProfitPrice.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtStProfitQty", txtStProfitQty.Text, Application.StartupPath + "\\Setting.INI");

            CommonFunc.SetIniValue("UserInfo", "txtWTCl", txtWTCl.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtWTAl", txtWTAl.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtOciLen", txtOciLen.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtOciObOs", txtOciObOs.Text, Application.StartupPath + "\\Setting.INI");

            CommonFunc.SetIniValue("UserInfo", "txtProfitPrice", txtProfitPrice.Text, Application.StartupPath + "\\Setting.INI");
            CommonFunc.SetIniValue("UserInfo", "txtProfitQty", txtProfitQty.Text, Application.StartupPath + "\\Setting.INI");

            if (chkWTProfitUse.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "chkWTProfitUse", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkWTProfitUse", "0", Application.StartupPath + "\\Setting.INI");
            }

            if (radStg2ProfitType1.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "radStg2ProfitType", "0", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "radStg2ProfitType", "1", Application.StartupPath + "\\Setting.INI");
            }
            
            CommonFunc.SetIniValue("UserInfo", "txtTelegramId", txtTelegramId.Text, Application.StartupPath + "\\Setting.INI");

            CommonFunc.SetIniValue("UserInfo", "txtTgBotname", txtTgBotname.Text, Application.StartupPath + "\\Setting.INI");


            if (chkTgAlermUse.Checked)
            {
                CommonFunc.SetIniValue("UserInfo", "chkTgAlermUse", "1", Application.StartupPath + "\\Setting.INI");
            }
            else
            {
                CommonFunc.SetIniValue("UserInfo", "chkTgAlermUse", "0", Application.StartupPath + "\\Setting.INI");
            }

            CommonFunc.SetIniValue("UserInfo", "comTgAlermTime", comTgAlermTime.Text, Application.StartupPath + "\\Setting.INI");
        }

        #endregion


        #region 지표 오실레이터 파트

        /// <summary>
        /// Fetches candles for the chosen exchange and time frame, adds wave-trend and oscillator
        /// columns, draws the wave-trend table on a chart and returns copies through the ref
        /// tables. It returns 1 when the parsed response has at least one row and 0 otherwise. On
        /// the early 0 returns no ref table is assigned, so callers keep their earlier contents.
        /// </summary>
        public int WtProcess(int ChartType, DateTime InsDate, DateTime IneDate, DateTime InOrisDate, ref DataTable OutWtLowdata, ref DataTable OutOSHLowdata, ref DataTable stDtPriceLow)
        {
            int iFlag = 0;
            string httpResult;
            string strExchageId = "";
            string strCoinName = "BTC";
            string strTimeType = comTimeType.Text;
            // Int32.Parse throws FormatException if any of these boxes holds non-integer text, and
            // this happens before any request is sent.
            int iOciLen = Int32.Parse(txtOciLen.Text);
            int iWTCl = Int32.Parse(txtWTCl.Text);
            int iWTAl = Int32.Parse(txtWTAl.Text);

            // Market 1 always uses the first exchange id. Markets 2 and 3 use it only when signal
            // option 1 is chosen and otherwise use their own id; for example, market 3 with signal
            // 2 gives the third id, which later takes the InputLowDataReSet2Upbit path. If no
            // market is checked, the id stays empty.
            if (radMarket1.Checked)
            {
                strExchageId = "bitmex";
            }
            else if (radMarket2.Checked)
            {
                if (radSignal1.Checked)
                {
                    strExchageId = "bitmex";
                }
                else
                {
                    strExchageId = "bybit";
                }                
            }
            else if (radMarket3.Checked)
            {
                if (radSignal1.Checked)
                {
                    strExchageId = "bitmex";
                }
                else
                {
                    strExchageId = "upbit";
                }
            }
            

            // The shared response field is cleared first, so a stale answer from an earlier call
            // cannot be taken for this one. Because of this, the emptiness check below is always
            // true and the request is always sent.
            GlobalConst.g_responseData = "";
            DateTime startTime = DateTime.Now;

            if (GlobalConst.g_responseData == "")
            {
                // The deadline is 60 seconds after the method starts waiting.
                startTime = startTime.AddSeconds(60);
                asyncCharDate(strExchageId, strTimeType, strCoinName, InsDate, IneDate);
            }

            // Polls every 10 ms through CommonFunc.Delay until one of three things happens: the
            // response field is filled elsewhere, Timer1RunFlag becomes 0, or the 60-second
            // deadline passes. After a stop or a timeout the field may still be empty, and the
            // method then returns 0 below.
            while (true)
            {
                if (Timer1RunFlag == 0) break;

                if (GlobalConst.g_responseData != "") break;

                iFlag = DateTime.Compare(DateTime.Now, startTime);
                if (iFlag >= 0)
                {
                    break;
                }
                CommonFunc.Delay(10);
            }
            httpResult = GlobalConst.g_responseData;
            // An empty or "-1" response, a "no_data" marker or "RateLimitError" text each end the
            // call with 0 and leave every table unchanged.
            if (httpResult == "" || httpResult == "-1")
            {
                return 0;
            }
            if (httpResult.IndexOf("no_data") > -1) // no data 면 스톱
            {
                return 0;
            }


            if (httpResult.IndexOf("RateLimitError") > -1) // 응답오류면
            {
                return 0;
            }
            DataTable dtPrice = new DataTable();
            dtPrice.Columns.Add("DateTime", typeof(DateTime));
            dtPrice.Columns.Add("openPrice");
            dtPrice.Columns.Add("closePrice");
            dtPrice.Columns.Add("highPrice");
            dtPrice.Columns.Add("lowPrice");

            DataTable dtPriceParse = new DataTable();
            dtPriceParse.Columns.Add("DateTime", typeof(DateTime));
            dtPriceParse.Columns.Add("openPrice");
            dtPriceParse.Columns.Add("closePrice");
            dtPriceParse.Columns.Add("highPrice");
            dtPriceParse.Columns.Add("lowPrice");

            DataTable dtPriceParse2 = new DataTable();
            dtPriceParse2.Columns.Add("DateTime", typeof(DateTime));
            dtPriceParse2.Columns.Add("openPrice");
            dtPriceParse2.Columns.Add("closePrice");
            dtPriceParse2.Columns.Add("highPrice");
            dtPriceParse2.Columns.Add("lowPrice");

            // InputDataTable parses the raw response into dtPrice according to the exchange id.
            // iFlag only records whether rows came out, and the indicator and chart steps below
            // still run on an empty table.
            DataSort instance = new DataSort();
            instance.InputDataTable(strExchageId, httpResult, ref dtPrice); // 가격변환
            iFlag = 0;
            if (dtPrice.Rows.Count > 0)
            {
                iFlag = 1;
            }

            // The unresampled candles go to stDtPriceLow before any indicator columns are added.
            stDtPriceLow = dtPrice.Copy();

            // For two of the exchange ids, a resampling call rebuilds the candles for strTimeType.
            // It runs twice to make two separate tables, so the wave-trend and oscillator steps
            // each add columns to their own copy. Other ids just copy the raw table, and in every
            // branch the tables built above are replaced.
            if (strExchageId.Equals("bitmex"))
            {
                dtPriceParse = instance.InputLowDataReSet2(strTimeType, dtPrice);
                dtPriceParse2 = instance.InputLowDataReSet2(strTimeType, dtPrice);
            }
            else if (strExchageId.Equals("upbit"))
            {
                dtPriceParse = instance.InputLowDataReSet2Upbit(strTimeType, dtPrice);
                dtPriceParse2 = instance.InputLowDataReSet2Upbit(strTimeType, dtPrice);
            }
            else
            {
                dtPriceParse = dtPrice.Copy();
                dtPriceParse2 = dtPrice.Copy();
            }

            // SetWaveTrend works on dtPriceParse by reference, with iWTCl and iWTAl as its two
            // lengths.
            indicator.Wt WT = new indicator.Wt();
            WT.SetWaveTrend(ref dtPriceParse, iWTCl, iWTAl);


            indicator.ESCGOscillator Osc = new indicator.ESCGOscillator();
            Osc.SetOscillator(iOciLen, ref dtPriceParse2);

            // The copy is taken after the oscillator step, so the caller gets the oscillator
            // columns. In the same way, OutWtLowdata is copied after the chart call.
            OutOSHLowdata = dtPriceParse2.Copy();

            // ChartType 0 draws on chart2, and any other value draws on chart1.
            if (ChartType == 0)
            {
                SetChartWtOnlyPrice(chart2, dtPriceParse); // market2 차트에 셋팅을 해라
            }
            else
            {
                SetChartWtOnlyPrice(chart1, dtPriceParse); // strat 1 차트에 셋팅을 해라
            }

            OutWtLowdata = dtPriceParse.Copy();

            return iFlag;
        }
        #endregion
    }

}
