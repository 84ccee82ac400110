namespace CytaLor
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TabDefaultSet = new System.Windows.Forms.TabPage();
            this.Tabindicator = new System.Windows.Forms.TabPage();
            this.TabApikey = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radMarket1 = new System.Windows.Forms.RadioButton();
            this.radMarket2 = new System.Windows.Forms.RadioButton();
            this.radMarket3 = new System.Windows.Forms.RadioButton();
            this.chkIsTestNet = new System.Windows.Forms.CheckBox();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.radSignal1 = new System.Windows.Forms.RadioButton();
            this.radSignal2 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comTimeType = new System.Windows.Forms.ComboBox();
            this.radioEnterTime1 = new System.Windows.Forms.RadioButton();
            this.radioEnterTime3 = new System.Windows.Forms.RadioButton();
            this.txtEnTimeInterval = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radQtyType1 = new System.Windows.Forms.RadioButton();
            this.radQtyType2 = new System.Windows.Forms.RadioButton();
            this.txtBuyQty = new System.Windows.Forms.TextBox();
            this.lblQtyType1 = new System.Windows.Forms.Label();
            this.txtSellQty = new System.Windows.Forms.TextBox();
            this.lblQtyType2 = new System.Windows.Forms.Label();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.radlvgType1 = new System.Windows.Forms.RadioButton();
            this.radlvgType2 = new System.Windows.Forms.RadioButton();
            this.txtLeverageBuy = new System.Windows.Forms.TextBox();
            this.txtLeverageSell = new System.Windows.Forms.TextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.chkStoploss = new System.Windows.Forms.CheckBox();
            this.radStoplossPType1 = new System.Windows.Forms.RadioButton();
            this.radStoplossPType2 = new System.Windows.Forms.RadioButton();
            this.radStoplossPType3 = new System.Windows.Forms.RadioButton();
            this.txtStoplossValue = new System.Windows.Forms.TextBox();
            this.lblstoplosstxt = new System.Windows.Forms.Label();
            this.button9 = new System.Windows.Forms.Button();
            this.radioStrategy1 = new System.Windows.Forms.RadioButton();
            this.radioStrategy2 = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.txtFactor = new System.Windows.Forms.TextBox();
            this.txtPd = new System.Windows.Forms.TextBox();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.chkSTProfitUse = new System.Windows.Forms.CheckBox();
            this.txtStProfitPrice = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.txtStProfitQty = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtWTCl = new System.Windows.Forms.TextBox();
            this.txtWTAl = new System.Windows.Forms.TextBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.chkWTProfitUse = new System.Windows.Forms.CheckBox();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.radStg2ProfitType1 = new System.Windows.Forms.RadioButton();
            this.radStg2ProfitType2 = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtOciLen = new System.Windows.Forms.TextBox();
            this.txtOciObOs = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtProfitPrice = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtProfitQty = new System.Windows.Forms.TextBox();
            this.button10 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtApiId = new System.Windows.Forms.TextBox();
            this.txtApiKey = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.txtTelegramId = new System.Windows.Forms.TextBox();
            this.txtTgBotname = new System.Windows.Forms.TextBox();
            this.chkTgAlermUse = new System.Windows.Forms.CheckBox();
            this.label40 = new System.Windows.Forms.Label();
            this.comTgAlermTime = new System.Windows.Forms.ComboBox();
            this.button11 = new System.Windows.Forms.Button();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.Situationboard = new System.Windows.Forms.TabPage();
            this.BackTest = new System.Windows.Forms.TabPage();
            this.listView2 = new System.Windows.Forms.ListView();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.comLanguage = new System.Windows.Forms.ComboBox();
            this.listView3 = new System.Windows.Forms.ListView();
            this.chart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtSTime = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtETime = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtBtStartBit = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txtBtFee = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label32 = new System.Windows.Forms.Label();
            this.lblTotalgainPer = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.lblVictoryUp = new System.Windows.Forms.Label();
            this.lblVictoryDown = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.lblCurrbit = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgressText = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.TabDefaultSet.SuspendLayout();
            this.Tabindicator.SuspendLayout();
            this.TabApikey.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox22.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.Situationboard.SuspendLayout();
            this.BackTest.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.TabDefaultSet);
            this.tabControl1.Controls.Add(this.Tabindicator);
            this.tabControl1.Controls.Add(this.TabApikey);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(430, 600);
            this.tabControl1.TabIndex = 0;
            // 
            // TabDefaultSet
            // 
            this.TabDefaultSet.Controls.Add(this.groupBox1);
            this.TabDefaultSet.Controls.Add(this.groupBox26);
            this.TabDefaultSet.Controls.Add(this.groupBox2);
            this.TabDefaultSet.Controls.Add(this.groupBox8);
            this.TabDefaultSet.Controls.Add(this.groupBox14);
            this.TabDefaultSet.Controls.Add(this.groupBox9);
            this.TabDefaultSet.Controls.Add(this.button9);
            this.TabDefaultSet.Location = new System.Drawing.Point(4, 22);
            this.TabDefaultSet.Name = "TabDefaultSet";
            this.TabDefaultSet.Padding = new System.Windows.Forms.Padding(3);
            this.TabDefaultSet.Size = new System.Drawing.Size(422, 574);
            this.TabDefaultSet.TabIndex = 0;
            this.TabDefaultSet.Text = "기본 설정";
            this.TabDefaultSet.UseVisualStyleBackColor = true;
            // 
            // Tabindicator
            // 
            this.Tabindicator.Controls.Add(this.radioStrategy1);
            this.Tabindicator.Controls.Add(this.radioStrategy2);
            this.Tabindicator.Controls.Add(this.groupBox4);
            this.Tabindicator.Controls.Add(this.groupBox5);
            this.Tabindicator.Controls.Add(this.button10);
            this.Tabindicator.Location = new System.Drawing.Point(4, 22);
            this.Tabindicator.Name = "Tabindicator";
            this.Tabindicator.Padding = new System.Windows.Forms.Padding(3);
            this.Tabindicator.Size = new System.Drawing.Size(422, 574);
            this.Tabindicator.TabIndex = 1;
            this.Tabindicator.Text = "지표 설정";
            this.Tabindicator.UseVisualStyleBackColor = true;
            // 
            // TabApikey
            // 
            this.TabApikey.Controls.Add(this.groupBox3);
            this.TabApikey.Controls.Add(this.groupBox11);
            this.TabApikey.Location = new System.Drawing.Point(4, 22);
            this.TabApikey.Name = "TabApikey";
            this.TabApikey.Padding = new System.Windows.Forms.Padding(3);
            this.TabApikey.Size = new System.Drawing.Size(422, 574);
            this.TabApikey.TabIndex = 2;
            this.TabApikey.Text = "API 키";
            this.TabApikey.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radMarket1);
            this.groupBox1.Controls.Add(this.radMarket2);
            this.groupBox1.Controls.Add(this.radMarket3);
            this.groupBox1.Controls.Add(this.chkIsTestNet);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 96);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "거래소";
            // 
            // radMarket1
            // 
            this.radMarket1.AutoSize = true;
            this.radMarket1.Location = new System.Drawing.Point(10, 20);
            this.radMarket1.Name = "radMarket1";
            this.radMarket1.Size = new System.Drawing.Size(90, 20);
            this.radMarket1.TabIndex = 0;
            this.radMarket1.TabStop = true;
            this.radMarket1.Text = "BitMEX";
            this.radMarket1.UseVisualStyleBackColor = true;
            this.radMarket1.CheckedChanged += new System.EventHandler(this.radMarket_CheckedChanged);
            // 
            // radMarket2
            // 
            this.radMarket2.AutoSize = true;
            this.radMarket2.Location = new System.Drawing.Point(10, 44);
            this.radMarket2.Name = "radMarket2";
            this.radMarket2.Size = new System.Drawing.Size(90, 20);
            this.radMarket2.TabIndex = 1;
            this.radMarket2.TabStop = true;
            this.radMarket2.Text = "Bybit";
            this.radMarket2.UseVisualStyleBackColor = true;
            this.radMarket2.CheckedChanged += new System.EventHandler(this.radMarket_CheckedChanged);
            // 
            // radMarket3
            // 
            this.radMarket3.AutoSize = true;
            this.radMarket3.Location = new System.Drawing.Point(10, 68);
            this.radMarket3.Name = "radMarket3";
            this.radMarket3.Size = new System.Drawing.Size(90, 20);
            this.radMarket3.TabIndex = 2;
            this.radMarket3.TabStop = true;
            this.radMarket3.Text = "Upbit";
            this.radMarket3.UseVisualStyleBackColor = true;
            this.radMarket3.CheckedChanged += new System.EventHandler(this.radMarket_CheckedChanged);
            // 
            // chkIsTestNet
            // 
            this.chkIsTestNet.AutoSize = true;
            this.chkIsTestNet.Location = new System.Drawing.Point(104, 20);
            this.chkIsTestNet.Name = "chkIsTestNet";
            this.chkIsTestNet.Size = new System.Drawing.Size(90, 20);
            this.chkIsTestNet.TabIndex = 3;
            this.chkIsTestNet.Text = "테스트넷";
            this.chkIsTestNet.UseVisualStyleBackColor = true;
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.radSignal1);
            this.groupBox26.Controls.Add(this.radSignal2);
            this.groupBox26.Location = new System.Drawing.Point(212, 6);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(200, 96);
            this.groupBox26.TabIndex = 1;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "신호 거래소";
            // 
            // radSignal1
            // 
            this.radSignal1.AutoSize = true;
            this.radSignal1.Location = new System.Drawing.Point(10, 20);
            this.radSignal1.Name = "radSignal1";
            this.radSignal1.Size = new System.Drawing.Size(180, 20);
            this.radSignal1.TabIndex = 0;
            this.radSignal1.TabStop = true;
            this.radSignal1.Text = "BitMEX";
            this.radSignal1.UseVisualStyleBackColor = true;
            // 
            // radSignal2
            // 
            this.radSignal2.AutoSize = true;
            this.radSignal2.Location = new System.Drawing.Point(10, 44);
            this.radSignal2.Name = "radSignal2";
            this.radSignal2.Size = new System.Drawing.Size(180, 20);
            this.radSignal2.TabIndex = 1;
            this.radSignal2.TabStop = true;
            this.radSignal2.Text = "Bybit / Upbit";
            this.radSignal2.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.comTimeType);
            this.groupBox2.Controls.Add(this.radioEnterTime1);
            this.groupBox2.Controls.Add(this.radioEnterTime3);
            this.groupBox2.Controls.Add(this.txtEnTimeInterval);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Location = new System.Drawing.Point(6, 106);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(406, 76);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "시간 설정";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 16);
            this.label8.TabIndex = 0;
            this.label8.Text = "타임프레임";
            // 
            // comTimeType
            // 
            this.comTimeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comTimeType.FormattingEnabled = true;
            this.comTimeType.Items.AddRange(new object[] {
            "1Min",
            "5Min",
            "1Hour",
            "4Hour",
            "12Hour",
            "1Day"});
            this.comTimeType.Location = new System.Drawing.Point(96, 19);
            this.comTimeType.Name = "comTimeType";
            this.comTimeType.Size = new System.Drawing.Size(100, 21);
            this.comTimeType.TabIndex = 1;
            // 
            // radioEnterTime1
            // 
            this.radioEnterTime1.AutoSize = true;
            this.radioEnterTime1.Location = new System.Drawing.Point(10, 48);
            this.radioEnterTime1.Name = "radioEnterTime1";
            this.radioEnterTime1.Size = new System.Drawing.Size(150, 20);
            this.radioEnterTime1.TabIndex = 2;
            this.radioEnterTime1.TabStop = true;
            this.radioEnterTime1.Text = "봉 마감 진입";
            this.radioEnterTime1.UseVisualStyleBackColor = true;
            this.radioEnterTime1.CheckedChanged += new System.EventHandler(this.radioEnterTime1_CheckedChanged);
            // 
            // radioEnterTime3
            // 
            this.radioEnterTime3.AutoSize = true;
            this.radioEnterTime3.Location = new System.Drawing.Point(170, 48);
            this.radioEnterTime3.Name = "radioEnterTime3";
            this.radioEnterTime3.Size = new System.Drawing.Size(110, 20);
            this.radioEnterTime3.TabIndex = 3;
            this.radioEnterTime3.TabStop = true;
            this.radioEnterTime3.Text = "시간 후 진입";
            this.radioEnterTime3.UseVisualStyleBackColor = true;
            // 
            // txtEnTimeInterval
            // 
            this.txtEnTimeInterval.Location = new System.Drawing.Point(286, 47);
            this.txtEnTimeInterval.Name = "txtEnTimeInterval";
            this.txtEnTimeInterval.Size = new System.Drawing.Size(50, 21);
            this.txtEnTimeInterval.TabIndex = 4;
            this.txtEnTimeInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEnTimeInterval_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(342, 51);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(56, 16);
            this.label13.TabIndex = 5;
            this.label13.Text = "시간";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.radQtyType1);
            this.groupBox8.Controls.Add(this.radQtyType2);
            this.groupBox8.Controls.Add(this.txtBuyQty);
            this.groupBox8.Controls.Add(this.lblQtyType1);
            this.groupBox8.Controls.Add(this.txtSellQty);
            this.groupBox8.Controls.Add(this.lblQtyType2);
            this.groupBox8.Location = new System.Drawing.Point(6, 186);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(406, 76);
            this.groupBox8.TabIndex = 3;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "수량 설정";
            // 
            // radQtyType1
            // 
            this.radQtyType1.AutoSize = true;
            this.radQtyType1.Location = new System.Drawing.Point(10, 20);
            this.radQtyType1.Name = "radQtyType1";
            this.radQtyType1.Size = new System.Drawing.Size(150, 20);
            this.radQtyType1.TabIndex = 0;
            this.radQtyType1.TabStop = true;
            this.radQtyType1.Text = "고정 수량";
            this.radQtyType1.UseVisualStyleBackColor = true;
            // 
            // radQtyType2
            // 
            this.radQtyType2.AutoSize = true;
            this.radQtyType2.Location = new System.Drawing.Point(170, 20);
            this.radQtyType2.Name = "radQtyType2";
            this.radQtyType2.Size = new System.Drawing.Size(150, 20);
            this.radQtyType2.TabIndex = 1;
            this.radQtyType2.TabStop = true;
            this.radQtyType2.Text = "잔고 비율(%)";
            this.radQtyType2.UseVisualStyleBackColor = true;
            // 
            // txtBuyQty
            // 
            this.txtBuyQty.Location = new System.Drawing.Point(10, 46);
            this.txtBuyQty.Name = "txtBuyQty";
            this.txtBuyQty.Size = new System.Drawing.Size(120, 21);
            this.txtBuyQty.TabIndex = 2;
            this.txtBuyQty.TextChanged += new System.EventHandler(this.txtBuyQty_TextChanged);
            // 
            // lblQtyType1
            // 
            this.lblQtyType1.AutoSize = true;
            this.lblQtyType1.Location = new System.Drawing.Point(136, 50);
            this.lblQtyType1.Name = "lblQtyType1";
            this.lblQtyType1.Size = new System.Drawing.Size(60, 16);
            this.lblQtyType1.TabIndex = 3;
            this.lblQtyType1.Text = "USD";
            // 
            // txtSellQty
            // 
            this.txtSellQty.Location = new System.Drawing.Point(206, 46);
            this.txtSellQty.Name = "txtSellQty";
            this.txtSellQty.Size = new System.Drawing.Size(120, 21);
            this.txtSellQty.TabIndex = 4;
            // 
            // lblQtyType2
            // 
            this.lblQtyType2.AutoSize = true;
            this.lblQtyType2.Location = new System.Drawing.Point(332, 50);
            this.lblQtyType2.Name = "lblQtyType2";
            this.lblQtyType2.Size = new System.Drawing.Size(60, 16);
            this.lblQtyType2.TabIndex = 5;
            this.lblQtyType2.Text = "USD";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.radlvgType1);
            this.groupBox14.Controls.Add(this.radlvgType2);
            this.groupBox14.Controls.Add(this.txtLeverageBuy);
            this.groupBox14.Controls.Add(this.txtLeverageSell);
            this.groupBox14.Location = new System.Drawing.Point(6, 266);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(406, 76);
            this.groupBox14.TabIndex = 4;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "레버리지 설정";
            // 
            // radlvgType1
            // 
            this.radlvgType1.AutoSize = true;
            this.radlvgType1.Location = new System.Drawing.Point(10, 20);
            this.radlvgType1.Name = "radlvgType1";
            this.radlvgType1.Size = new System.Drawing.Size(150, 20);
            this.radlvgType1.TabIndex = 0;
            this.radlvgType1.TabStop = true;
            this.radlvgType1.Text = "격리";
            this.radlvgType1.UseVisualStyleBackColor = true;
            // 
            // radlvgType2
            // 
            this.radlvgType2.AutoSize = true;
            this.radlvgType2.Location = new System.Drawing.Point(170, 20);
            this.radlvgType2.Name = "radlvgType2";
            this.radlvgType2.Size = new System.Drawing.Size(150, 20);
            this.radlvgType2.TabIndex = 1;
            this.radlvgType2.TabStop = true;
            this.radlvgType2.Text = "교차";
            this.radlvgType2.UseVisualStyleBackColor = true;
            // 
            // txtLeverageBuy
            // 
            this.txtLeverageBuy.Location = new System.Drawing.Point(10, 46);
            this.txtLeverageBuy.Name = "txtLeverageBuy";
            this.txtLeverageBuy.Size = new System.Drawing.Size(120, 21);
            this.txtLeverageBuy.TabIndex = 2;
            // 
            // txtLeverageSell
            // 
            this.txtLeverageSell.Location = new System.Drawing.Point(206, 46);
            this.txtLeverageSell.Name = "txtLeverageSell";
            this.txtLeverageSell.Size = new System.Drawing.Size(120, 21);
            this.txtLeverageSell.TabIndex = 3;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.chkStoploss);
            this.groupBox9.Controls.Add(this.radStoplossPType1);
            this.groupBox9.Controls.Add(this.radStoplossPType2);
            this.groupBox9.Controls.Add(this.radStoplossPType3);
            this.groupBox9.Controls.Add(this.txtStoplossValue);
            this.groupBox9.Controls.Add(this.lblstoplosstxt);
            this.groupBox9.Location = new System.Drawing.Point(6, 346);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(406, 100);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "손절 설정";
            // 
            // chkStoploss
            // 
            this.chkStoploss.AutoSize = true;
            this.chkStoploss.Location = new System.Drawing.Point(10, 20);
            this.chkStoploss.Name = "chkStoploss";
            this.chkStoploss.Size = new System.Drawing.Size(150, 20);
            this.chkStoploss.TabIndex = 0;
            this.chkStoploss.Text = "사용";
            this.chkStoploss.UseVisualStyleBackColor = true;
            // 
            // radStoplossPType1
            // 
            this.radStoplossPType1.AutoSize = true;
            this.radStoplossPType1.Location = new System.Drawing.Point(10, 44);
            this.radStoplossPType1.Name = "radStoplossPType1";
            this.radStoplossPType1.Size = new System.Drawing.Size(120, 20);
            this.radStoplossPType1.TabIndex = 1;
            this.radStoplossPType1.TabStop = true;
            this.radStoplossPType1.Text = "가격 차이";
            this.radStoplossPType1.UseVisualStyleBackColor = true;
            // 
            // radStoplossPType2
            // 
            this.radStoplossPType2.AutoSize = true;
            this.radStoplossPType2.Location = new System.Drawing.Point(136, 44);
            this.radStoplossPType2.Name = "radStoplossPType2";
            this.radStoplossPType2.Size = new System.Drawing.Size(120, 20);
            this.radStoplossPType2.TabIndex = 2;
            this.radStoplossPType2.TabStop = true;
            this.radStoplossPType2.Text = "비율(%)";
            this.radStoplossPType2.UseVisualStyleBackColor = true;
            // 
            // radStoplossPType3
            // 
            this.radStoplossPType3.AutoSize = true;
            this.radStoplossPType3.Location = new System.Drawing.Point(262, 44);
            this.radStoplossPType3.Name = "radStoplossPType3";
            this.radStoplossPType3.Size = new System.Drawing.Size(136, 20);
            this.radStoplossPType3.TabIndex = 3;
            this.radStoplossPType3.TabStop = true;
            this.radStoplossPType3.Text = "청산가 기준";
            this.radStoplossPType3.UseVisualStyleBackColor = true;
            // 
            // txtStoplossValue
            // 
            this.txtStoplossValue.Location = new System.Drawing.Point(10, 70);
            this.txtStoplossValue.Name = "txtStoplossValue";
            this.txtStoplossValue.Size = new System.Drawing.Size(120, 21);
            this.txtStoplossValue.TabIndex = 4;
            // 
            // lblstoplosstxt
            // 
            this.lblstoplosstxt.AutoSize = true;
            this.lblstoplosstxt.Location = new System.Drawing.Point(136, 74);
            this.lblstoplosstxt.Name = "lblstoplosstxt";
            this.lblstoplosstxt.Size = new System.Drawing.Size(60, 16);
            this.lblstoplosstxt.TabIndex = 5;
            this.lblstoplosstxt.Text = "USD";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(6, 452);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(200, 30);
            this.button9.TabIndex = 6;
            this.button9.Text = "손절 설정 적용";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // radioStrategy1
            // 
            this.radioStrategy1.AutoSize = true;
            this.radioStrategy1.Location = new System.Drawing.Point(10, 8);
            this.radioStrategy1.Name = "radioStrategy1";
            this.radioStrategy1.Size = new System.Drawing.Size(200, 20);
            this.radioStrategy1.TabIndex = 0;
            this.radioStrategy1.TabStop = true;
            this.radioStrategy1.Text = "전략1";
            this.radioStrategy1.UseVisualStyleBackColor = true;
            this.radioStrategy1.CheckedChanged += new System.EventHandler(this.radioStrategy1_CheckedChanged);
            // 
            // radioStrategy2
            // 
            this.radioStrategy2.AutoSize = true;
            this.radioStrategy2.Location = new System.Drawing.Point(212, 8);
            this.radioStrategy2.Name = "radioStrategy2";
            this.radioStrategy2.Size = new System.Drawing.Size(200, 20);
            this.radioStrategy2.TabIndex = 1;
            this.radioStrategy2.TabStop = true;
            this.radioStrategy2.Text = "전략2";
            this.radioStrategy2.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.groupBox7);
            this.groupBox4.Controls.Add(this.groupBox20);
            this.groupBox4.Location = new System.Drawing.Point(6, 32);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(406, 150);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "전략1";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.txtFactor);
            this.groupBox7.Controls.Add(this.txtPd);
            this.groupBox7.Location = new System.Drawing.Point(6, 18);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(394, 52);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "SuperTrend Factor / ATR";
            // 
            // txtFactor
            // 
            this.txtFactor.Location = new System.Drawing.Point(10, 20);
            this.txtFactor.Name = "txtFactor";
            this.txtFactor.Size = new System.Drawing.Size(80, 21);
            this.txtFactor.TabIndex = 0;
            // 
            // txtPd
            // 
            this.txtPd.Location = new System.Drawing.Point(100, 20);
            this.txtPd.Name = "txtPd";
            this.txtPd.Size = new System.Drawing.Size(80, 21);
            this.txtPd.TabIndex = 1;
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.chkSTProfitUse);
            this.groupBox20.Controls.Add(this.txtStProfitPrice);
            this.groupBox20.Controls.Add(this.label33);
            this.groupBox20.Controls.Add(this.txtStProfitQty);
            this.groupBox20.Location = new System.Drawing.Point(6, 74);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(394, 70);
            this.groupBox20.TabIndex = 1;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "부분 익절 설정";
            // 
            // chkSTProfitUse
            // 
            this.chkSTProfitUse.AutoSize = true;
            this.chkSTProfitUse.Location = new System.Drawing.Point(10, 18);
            this.chkSTProfitUse.Name = "chkSTProfitUse";
            this.chkSTProfitUse.Size = new System.Drawing.Size(150, 20);
            this.chkSTProfitUse.TabIndex = 0;
            this.chkSTProfitUse.Text = "사용";
            this.chkSTProfitUse.UseVisualStyleBackColor = true;
            // 
            // txtStProfitPrice
            // 
            this.txtStProfitPrice.Location = new System.Drawing.Point(10, 42);
            this.txtStProfitPrice.Name = "txtStProfitPrice";
            this.txtStProfitPrice.Size = new System.Drawing.Size(100, 21);
            this.txtStProfitPrice.TabIndex = 1;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(116, 46);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(50, 16);
            this.label33.TabIndex = 2;
            this.label33.Text = "USD";
            // 
            // txtStProfitQty
            // 
            this.txtStProfitQty.Location = new System.Drawing.Point(180, 42);
            this.txtStProfitQty.Name = "txtStProfitQty";
            this.txtStProfitQty.Size = new System.Drawing.Size(100, 21);
            this.txtStProfitQty.TabIndex = 3;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtWTCl);
            this.groupBox5.Controls.Add(this.txtWTAl);
            this.groupBox5.Controls.Add(this.groupBox12);
            this.groupBox5.Location = new System.Drawing.Point(6, 188);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(406, 300);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "전략2";
            // 
            // txtWTCl
            // 
            this.txtWTCl.Location = new System.Drawing.Point(10, 22);
            this.txtWTCl.Name = "txtWTCl";
            this.txtWTCl.Size = new System.Drawing.Size(80, 21);
            this.txtWTCl.TabIndex = 0;
            // 
            // txtWTAl
            // 
            this.txtWTAl.Location = new System.Drawing.Point(100, 22);
            this.txtWTAl.Name = "txtWTAl";
            this.txtWTAl.Size = new System.Drawing.Size(80, 21);
            this.txtWTAl.TabIndex = 1;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.chkWTProfitUse);
            this.groupBox12.Controls.Add(this.groupBox22);
            this.groupBox12.Controls.Add(this.groupBox6);
            this.groupBox12.Controls.Add(this.label9);
            this.groupBox12.Controls.Add(this.txtProfitPrice);
            this.groupBox12.Controls.Add(this.label15);
            this.groupBox12.Controls.Add(this.label10);
            this.groupBox12.Controls.Add(this.txtProfitQty);
            this.groupBox12.Location = new System.Drawing.Point(6, 52);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(394, 240);
            this.groupBox12.TabIndex = 2;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "부분 익절 설정";
            // 
            // chkWTProfitUse
            // 
            this.chkWTProfitUse.AutoSize = true;
            this.chkWTProfitUse.Location = new System.Drawing.Point(10, 18);
            this.chkWTProfitUse.Name = "chkWTProfitUse";
            this.chkWTProfitUse.Size = new System.Drawing.Size(150, 20);
            this.chkWTProfitUse.TabIndex = 0;
            this.chkWTProfitUse.Text = "사용";
            this.chkWTProfitUse.UseVisualStyleBackColor = true;
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.radStg2ProfitType1);
            this.groupBox22.Controls.Add(this.radStg2ProfitType2);
            this.groupBox22.Location = new System.Drawing.Point(10, 42);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(374, 48);
            this.groupBox22.TabIndex = 1;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "익절 방식";
            // 
            // radStg2ProfitType1
            // 
            this.radStg2ProfitType1.AutoSize = true;
            this.radStg2ProfitType1.Location = new System.Drawing.Point(10, 18);
            this.radStg2ProfitType1.Name = "radStg2ProfitType1";
            this.radStg2ProfitType1.Size = new System.Drawing.Size(150, 20);
            this.radStg2ProfitType1.TabIndex = 0;
            this.radStg2ProfitType1.TabStop = true;
            this.radStg2ProfitType1.Text = "오실레이터";
            this.radStg2ProfitType1.UseVisualStyleBackColor = true;
            this.radStg2ProfitType1.CheckedChanged += new System.EventHandler(this.radStg2ProfitType1_CheckedChanged);
            // 
            // radStg2ProfitType2
            // 
            this.radStg2ProfitType2.AutoSize = true;
            this.radStg2ProfitType2.Location = new System.Drawing.Point(170, 18);
            this.radStg2ProfitType2.Name = "radStg2ProfitType2";
            this.radStg2ProfitType2.Size = new System.Drawing.Size(150, 20);
            this.radStg2ProfitType2.TabIndex = 1;
            this.radStg2ProfitType2.TabStop = true;
            this.radStg2ProfitType2.Text = "가격";
            this.radStg2ProfitType2.UseVisualStyleBackColor = true;
            this.radStg2ProfitType2.CheckedChanged += new System.EventHandler(this.radStg2ProfitType2_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.txtOciLen);
            this.groupBox6.Controls.Add(this.txtOciObOs);
            this.groupBox6.Location = new System.Drawing.Point(10, 94);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(374, 52);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "오실레이터";
            // 
            // txtOciLen
            // 
            this.txtOciLen.Location = new System.Drawing.Point(10, 20);
            this.txtOciLen.Name = "txtOciLen";
            this.txtOciLen.Size = new System.Drawing.Size(80, 21);
            this.txtOciLen.TabIndex = 0;
            // 
            // txtOciObOs
            // 
            this.txtOciObOs.Location = new System.Drawing.Point(100, 20);
            this.txtOciObOs.Name = "txtOciObOs";
            this.txtOciObOs.Size = new System.Drawing.Size(80, 21);
            this.txtOciObOs.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 158);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 16);
            this.label9.TabIndex = 3;
            this.label9.Text = "가격";
            // 
            // txtProfitPrice
            // 
            this.txtProfitPrice.Location = new System.Drawing.Point(86, 154);
            this.txtProfitPrice.Name = "txtProfitPrice";
            this.txtProfitPrice.Size = new System.Drawing.Size(100, 21);
            this.txtProfitPrice.TabIndex = 4;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(192, 158);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(50, 16);
            this.label15.TabIndex = 5;
            this.label15.Text = "USD";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 190);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 16);
            this.label10.TabIndex = 6;
            this.label10.Text = "수량";
            // 
            // txtProfitQty
            // 
            this.txtProfitQty.Location = new System.Drawing.Point(86, 186);
            this.txtProfitQty.Name = "txtProfitQty";
            this.txtProfitQty.Size = new System.Drawing.Size(100, 21);
            this.txtProfitQty.TabIndex = 7;
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(6, 494);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(200, 30);
            this.button10.TabIndex = 4;
            this.button10.Text = "익절 설정 적용";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtApiId);
            this.groupBox3.Controls.Add(this.txtApiKey);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Controls.Add(this.label37);
            this.groupBox3.Location = new System.Drawing.Point(6, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(406, 156);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "API 설정";
            // 
            // txtApiId
            // 
            this.txtApiId.Location = new System.Drawing.Point(10, 22);
            this.txtApiId.Name = "txtApiId";
            this.txtApiId.Size = new System.Drawing.Size(386, 21);
            this.txtApiId.TabIndex = 0;
            // 
            // txtApiKey
            // 
            this.txtApiKey.Location = new System.Drawing.Point(10, 50);
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Size = new System.Drawing.Size(386, 21);
            this.txtApiKey.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(10, 80);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(180, 30);
            this.button1.TabIndex = 2;
            this.button1.Text = "API 암호화 저장";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(10, 116);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(386, 32);
            this.label37.TabIndex = 3;
            this.label37.Text = "";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.txtTelegramId);
            this.groupBox11.Controls.Add(this.txtTgBotname);
            this.groupBox11.Controls.Add(this.chkTgAlermUse);
            this.groupBox11.Controls.Add(this.label40);
            this.groupBox11.Controls.Add(this.comTgAlermTime);
            this.groupBox11.Controls.Add(this.button11);
            this.groupBox11.Location = new System.Drawing.Point(6, 168);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(406, 130);
            this.groupBox11.TabIndex = 1;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "텔레그램 설정";
            // 
            // txtTelegramId
            // 
            this.txtTelegramId.Location = new System.Drawing.Point(10, 22);
            this.txtTelegramId.Name = "txtTelegramId";
            this.txtTelegramId.Size = new System.Drawing.Size(190, 21);
            this.txtTelegramId.TabIndex = 0;
            // 
            // txtTgBotname
            // 
            this.txtTgBotname.Location = new System.Drawing.Point(206, 22);
            this.txtTgBotname.Name = "txtTgBotname";
            this.txtTgBotname.Size = new System.Drawing.Size(190, 21);
            this.txtTgBotname.TabIndex = 1;
            // 
            // chkTgAlermUse
            // 
            this.chkTgAlermUse.AutoSize = true;
            this.chkTgAlermUse.Location = new System.Drawing.Point(10, 54);
            this.chkTgAlermUse.Name = "chkTgAlermUse";
            this.chkTgAlermUse.Size = new System.Drawing.Size(150, 20);
            this.chkTgAlermUse.TabIndex = 2;
            this.chkTgAlermUse.Text = "동작 알림 사용";
            this.chkTgAlermUse.UseVisualStyleBackColor = true;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(170, 57);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(90, 16);
            this.label40.TabIndex = 3;
            this.label40.Text = "알림 간격 :";
            // 
            // comTgAlermTime
            // 
            this.comTgAlermTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comTgAlermTime.FormattingEnabled = true;
            this.comTgAlermTime.Items.AddRange(new object[] {
            "1H",
            "2H",
            "3H",
            "4H",
            "6H",
            "8H",
            "12H",
            "24H"});
            this.comTgAlermTime.Location = new System.Drawing.Point(266, 53);
            this.comTgAlermTime.Name = "comTgAlermTime";
            this.comTgAlermTime.Size = new System.Drawing.Size(80, 21);
            this.comTgAlermTime.TabIndex = 4;
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(10, 86);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(200, 30);
            this.button11.TabIndex = 5;
            this.button11.Text = "테스트 메시지 보내기";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.Situationboard);
            this.tabControl2.Controls.Add(this.BackTest);
            this.tabControl2.Location = new System.Drawing.Point(444, 8);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(808, 690);
            this.tabControl2.TabIndex = 1;
            // 
            // Situationboard
            // 
            this.Situationboard.Controls.Add(this.listView2);
            this.Situationboard.Controls.Add(this.button4);
            this.Situationboard.Controls.Add(this.button6);
            this.Situationboard.Controls.Add(this.button7);
            this.Situationboard.Controls.Add(this.button8);
            this.Situationboard.Controls.Add(this.comLanguage);
            this.Situationboard.Controls.Add(this.listView3);
            this.Situationboard.Controls.Add(this.chart2);
            this.Situationboard.Controls.Add(this.linkLabel1);
            this.Situationboard.Controls.Add(this.linkLabel2);
            this.Situationboard.Controls.Add(this.linkLabel3);
            this.Situationboard.Location = new System.Drawing.Point(4, 22);
            this.Situationboard.Name = "Situationboard";
            this.Situationboard.Padding = new System.Windows.Forms.Padding(3);
            this.Situationboard.Size = new System.Drawing.Size(800, 664);
            this.Situationboard.TabIndex = 0;
            this.Situationboard.Text = "상황판";
            this.Situationboard.UseVisualStyleBackColor = true;
            // 
            // BackTest
            // 
            this.BackTest.Controls.Add(this.groupBox15);
            this.BackTest.Controls.Add(this.groupBox16);
            this.BackTest.Controls.Add(this.listView1);
            this.BackTest.Controls.Add(this.chart1);
            this.BackTest.Location = new System.Drawing.Point(4, 22);
            this.BackTest.Name = "BackTest";
            this.BackTest.Padding = new System.Windows.Forms.Padding(3);
            this.BackTest.Size = new System.Drawing.Size(800, 664);
            this.BackTest.TabIndex = 1;
            this.BackTest.Text = "백테스트";
            this.BackTest.UseVisualStyleBackColor = true;
            // 
            // listView2
            // 
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(6, 6);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(786, 90);
            this.listView2.TabIndex = 0;
            this.listView2.UseCompatibleStateImageBehavior = false;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(6, 102);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(120, 32);
            this.button4.TabIndex = 1;
            this.button4.Text = "시작";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(132, 102);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(120, 32);
            this.button6.TabIndex = 2;
            this.button6.Text = "정보 갱신";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(258, 102);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(120, 32);
            this.button7.TabIndex = 3;
            this.button7.Text = "로그 저장";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(384, 102);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(120, 32);
            this.button8.TabIndex = 4;
            this.button8.Text = "로그 삭제";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // comLanguage
            // 
            this.comLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comLanguage.FormattingEnabled = true;
            this.comLanguage.Items.AddRange(new object[] {
            "한글",
            "English"});
            this.comLanguage.Location = new System.Drawing.Point(672, 107);
            this.comLanguage.Name = "comLanguage";
            this.comLanguage.Size = new System.Drawing.Size(120, 21);
            this.comLanguage.TabIndex = 5;
            this.comLanguage.SelectedIndexChanged += new System.EventHandler(this.comLanguage_SelectedIndexChanged);
            // 
            // listView3
            // 
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.HideSelection = false;
            this.listView3.Location = new System.Drawing.Point(6, 140);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(786, 200);
            this.listView3.TabIndex = 6;
            this.listView3.UseCompatibleStateImageBehavior = false;
            // 
            // chart2
            // 
            chartArea1.Name = "ChartArea1";
            this.chart2.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart2.Legends.Add(legend1);
            this.chart2.Location = new System.Drawing.Point(6, 346);
            this.chart2.Name = "chart2";
            this.chart2.Size = new System.Drawing.Size(786, 284);
            this.chart2.TabIndex = 7;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(6, 638);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(200, 16);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "☞ 홈페이지";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(212, 638);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(200, 16);
            this.linkLabel2.TabIndex = 9;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "☞ 비트맥스 가입";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Location = new System.Drawing.Point(418, 638);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(200, 16);
            this.linkLabel3.TabIndex = 10;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "☞ 바이비트 가입";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.groupBox17);
            this.groupBox15.Controls.Add(this.label31);
            this.groupBox15.Controls.Add(this.txtBtStartBit);
            this.groupBox15.Controls.Add(this.label38);
            this.groupBox15.Controls.Add(this.txtBtFee);
            this.groupBox15.Controls.Add(this.button2);
            this.groupBox15.Controls.Add(this.button12);
            this.groupBox15.Controls.Add(this.button3);
            this.groupBox15.Controls.Add(this.label32);
            this.groupBox15.Controls.Add(this.lblTotalgainPer);
            this.groupBox15.Controls.Add(this.label28);
            this.groupBox15.Controls.Add(this.lblVictoryUp);
            this.groupBox15.Controls.Add(this.lblVictoryDown);
            this.groupBox15.Controls.Add(this.label29);
            this.groupBox15.Controls.Add(this.lblCurrbit);
            this.groupBox15.Location = new System.Drawing.Point(6, 6);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(786, 140);
            this.groupBox15.TabIndex = 0;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "백테스트";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.label26);
            this.groupBox17.Controls.Add(this.txtSTime);
            this.groupBox17.Controls.Add(this.label25);
            this.groupBox17.Controls.Add(this.txtETime);
            this.groupBox17.Location = new System.Drawing.Point(6, 18);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(260, 84);
            this.groupBox17.TabIndex = 0;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "기간";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 25);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(76, 16);
            this.label26.TabIndex = 0;
            this.label26.Text = "시작일";
            // 
            // txtSTime
            // 
            this.txtSTime.Location = new System.Drawing.Point(90, 21);
            this.txtSTime.Name = "txtSTime";
            this.txtSTime.Size = new System.Drawing.Size(160, 21);
            this.txtSTime.TabIndex = 1;
            this.txtSTime.Text = "2021-11-01";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 53);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(76, 16);
            this.label25.TabIndex = 2;
            this.label25.Text = "종료일";
            // 
            // txtETime
            // 
            this.txtETime.Location = new System.Drawing.Point(90, 49);
            this.txtETime.Name = "txtETime";
            this.txtETime.Size = new System.Drawing.Size(160, 21);
            this.txtETime.TabIndex = 3;
            this.txtETime.Text = "2021-12-01";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(276, 25);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(100, 16);
            this.label31.TabIndex = 1;
            this.label31.Text = "시작 잔고";
            // 
            // txtBtStartBit
            // 
            this.txtBtStartBit.Location = new System.Drawing.Point(380, 21);
            this.txtBtStartBit.Name = "txtBtStartBit";
            this.txtBtStartBit.Size = new System.Drawing.Size(80, 21);
            this.txtBtStartBit.TabIndex = 2;
            this.txtBtStartBit.Text = "1";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(276, 53);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(100, 16);
            this.label38.TabIndex = 3;
            this.label38.Text = "수수료(%)";
            // 
            // txtBtFee
            // 
            this.txtBtFee.Location = new System.Drawing.Point(380, 49);
            this.txtBtFee.Name = "txtBtFee";
            this.txtBtFee.Size = new System.Drawing.Size(80, 21);
            this.txtBtFee.TabIndex = 4;
            this.txtBtFee.Text = "0.075";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(470, 16);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 32);
            this.button2.TabIndex = 5;
            this.button2.Text = "백테스트 시작";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button12
            // 
            this.button12.Enabled = false;
            this.button12.Location = new System.Drawing.Point(470, 52);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(150, 32);
            this.button12.TabIndex = 6;
            this.button12.Text = "일시정지";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(630, 16);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 68);
            this.button3.TabIndex = 7;
            this.button3.Text = "Excel\r\n저장";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 112);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(80, 16);
            this.label32.TabIndex = 8;
            this.label32.Text = "수익률:";
            // 
            // lblTotalgainPer
            // 
            this.lblTotalgainPer.AutoSize = true;
            this.lblTotalgainPer.Location = new System.Drawing.Point(90, 112);
            this.lblTotalgainPer.Name = "lblTotalgainPer";
            this.lblTotalgainPer.Size = new System.Drawing.Size(100, 16);
            this.lblTotalgainPer.TabIndex = 9;
            this.lblTotalgainPer.Text = "0";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(200, 112);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(70, 16);
            this.label28.TabIndex = 10;
            this.label28.Text = "승/패:";
            // 
            // lblVictoryUp
            // 
            this.lblVictoryUp.AutoSize = true;
            this.lblVictoryUp.Location = new System.Drawing.Point(272, 112);
            this.lblVictoryUp.Name = "lblVictoryUp";
            this.lblVictoryUp.Size = new System.Drawing.Size(40, 16);
            this.lblVictoryUp.TabIndex = 11;
            this.lblVictoryUp.Text = "0";
            // 
            // lblVictoryDown
            // 
            this.lblVictoryDown.AutoSize = true;
            this.lblVictoryDown.Location = new System.Drawing.Point(316, 112);
            this.lblVictoryDown.Name = "lblVictoryDown";
            this.lblVictoryDown.Size = new System.Drawing.Size(40, 16);
            this.lblVictoryDown.TabIndex = 12;
            this.lblVictoryDown.Text = "0";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(400, 112);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(90, 16);
            this.label29.TabIndex = 13;
            this.label29.Text = "현재 잔고";
            // 
            // lblCurrbit
            // 
            this.lblCurrbit.AutoSize = true;
            this.lblCurrbit.Location = new System.Drawing.Point(494, 112);
            this.lblCurrbit.Name = "lblCurrbit";
            this.lblCurrbit.Size = new System.Drawing.Size(120, 16);
            this.lblCurrbit.TabIndex = 14;
            this.lblCurrbit.Text = "0";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.label22);
            this.groupBox16.Controls.Add(this.progressBar1);
            this.groupBox16.Controls.Add(this.lblProgressText);
            this.groupBox16.Location = new System.Drawing.Point(6, 150);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(786, 56);
            this.groupBox16.TabIndex = 1;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "진행";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 26);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(80, 16);
            this.label22.TabIndex = 0;
            this.label22.Text = "진행률";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(90, 22);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(400, 20);
            this.progressBar1.TabIndex = 1;
            // 
            // lblProgressText
            // 
            this.lblProgressText.AutoSize = true;
            this.lblProgressText.Location = new System.Drawing.Point(500, 26);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(280, 16);
            this.lblProgressText.TabIndex = 2;
            this.lblProgressText.Text = "";
            // 
            // listView1
            // 
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(6, 212);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(786, 190);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // chart1
            // 
            chartArea2.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.chart1.Legends.Add(legend2);
            this.chart1.Location = new System.Drawing.Point(6, 408);
            this.chart1.Name = "chart1";
            this.chart1.Size = new System.Drawing.Size(786, 250);
            this.chart1.TabIndex = 3;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 10;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 10000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1260, 706);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tabControl2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CytaLor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.BackTest.ResumeLayout(false);
            this.Situationboard.ResumeLayout(false);
            this.Situationboard.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox22.ResumeLayout(false);
            this.groupBox22.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox26.ResumeLayout(false);
            this.groupBox26.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.TabApikey.ResumeLayout(false);
            this.Tabindicator.ResumeLayout(false);
            this.Tabindicator.PerformLayout();
            this.TabDefaultSet.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.TabControl tabControl1;
        internal System.Windows.Forms.TabPage TabDefaultSet;
        internal System.Windows.Forms.TabPage Tabindicator;
        internal System.Windows.Forms.TabPage TabApikey;
        internal System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.RadioButton radMarket1;
        public System.Windows.Forms.RadioButton radMarket2;
        public System.Windows.Forms.RadioButton radMarket3;
        internal System.Windows.Forms.CheckBox chkIsTestNet;
        internal System.Windows.Forms.GroupBox groupBox26;
        internal System.Windows.Forms.RadioButton radSignal1;
        internal System.Windows.Forms.RadioButton radSignal2;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.ComboBox comTimeType;
        internal System.Windows.Forms.RadioButton radioEnterTime1;
        public System.Windows.Forms.RadioButton radioEnterTime3;
        internal System.Windows.Forms.TextBox txtEnTimeInterval;
        internal System.Windows.Forms.Label label13;
        internal System.Windows.Forms.GroupBox groupBox8;
        public System.Windows.Forms.RadioButton radQtyType1;
        internal System.Windows.Forms.RadioButton radQtyType2;
        public System.Windows.Forms.TextBox txtBuyQty;
        internal System.Windows.Forms.Label lblQtyType1;
        public System.Windows.Forms.TextBox txtSellQty;
        internal System.Windows.Forms.Label lblQtyType2;
        internal System.Windows.Forms.GroupBox groupBox14;
        public System.Windows.Forms.RadioButton radlvgType1;
        public System.Windows.Forms.RadioButton radlvgType2;
        public System.Windows.Forms.TextBox txtLeverageBuy;
        public System.Windows.Forms.TextBox txtLeverageSell;
        internal System.Windows.Forms.GroupBox groupBox9;
        public System.Windows.Forms.CheckBox chkStoploss;
        public System.Windows.Forms.RadioButton radStoplossPType1;
        public System.Windows.Forms.RadioButton radStoplossPType2;
        public System.Windows.Forms.RadioButton radStoplossPType3;
        public System.Windows.Forms.TextBox txtStoplossValue;
        internal System.Windows.Forms.Label lblstoplosstxt;
        internal System.Windows.Forms.Button button9;
        public System.Windows.Forms.RadioButton radioStrategy1;
        public System.Windows.Forms.RadioButton radioStrategy2;
        internal System.Windows.Forms.GroupBox groupBox4;
        internal System.Windows.Forms.GroupBox groupBox7;
        internal System.Windows.Forms.TextBox txtFactor;
        internal System.Windows.Forms.TextBox txtPd;
        internal System.Windows.Forms.GroupBox groupBox20;
        public System.Windows.Forms.CheckBox chkSTProfitUse;
        public System.Windows.Forms.TextBox txtStProfitPrice;
        internal System.Windows.Forms.Label label33;
        public System.Windows.Forms.TextBox txtStProfitQty;
        internal System.Windows.Forms.GroupBox groupBox5;
        internal System.Windows.Forms.TextBox txtWTCl;
        internal System.Windows.Forms.TextBox txtWTAl;
        internal System.Windows.Forms.GroupBox groupBox12;
        public System.Windows.Forms.CheckBox chkWTProfitUse;
        internal System.Windows.Forms.GroupBox groupBox22;
        public System.Windows.Forms.RadioButton radStg2ProfitType1;
        public System.Windows.Forms.RadioButton radStg2ProfitType2;
        internal System.Windows.Forms.GroupBox groupBox6;
        internal System.Windows.Forms.TextBox txtOciLen;
        public System.Windows.Forms.TextBox txtOciObOs;
        internal System.Windows.Forms.Label label9;
        public System.Windows.Forms.TextBox txtProfitPrice;
        internal System.Windows.Forms.Label label15;
        internal System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox txtProfitQty;
        internal System.Windows.Forms.Button button10;
        internal System.Windows.Forms.GroupBox groupBox3;
        internal System.Windows.Forms.TextBox txtApiId;
        internal System.Windows.Forms.TextBox txtApiKey;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Label label37;
        internal System.Windows.Forms.GroupBox groupBox11;
        internal System.Windows.Forms.TextBox txtTelegramId;
        public System.Windows.Forms.TextBox txtTgBotname;
        internal System.Windows.Forms.CheckBox chkTgAlermUse;
        internal System.Windows.Forms.Label label40;
        internal System.Windows.Forms.ComboBox comTgAlermTime;
        internal System.Windows.Forms.Button button11;
        internal System.Windows.Forms.TabControl tabControl2;
        internal System.Windows.Forms.TabPage Situationboard;
        internal System.Windows.Forms.TabPage BackTest;
        internal System.Windows.Forms.ListView listView2;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.Button button6;
        internal System.Windows.Forms.Button button7;
        internal System.Windows.Forms.Button button8;
        internal System.Windows.Forms.ComboBox comLanguage;
        internal System.Windows.Forms.ListView listView3;
        internal System.Windows.Forms.DataVisualization.Charting.Chart chart2;
        internal System.Windows.Forms.LinkLabel linkLabel1;
        internal System.Windows.Forms.LinkLabel linkLabel2;
        internal System.Windows.Forms.LinkLabel linkLabel3;
        internal System.Windows.Forms.GroupBox groupBox15;
        internal System.Windows.Forms.GroupBox groupBox17;
        internal System.Windows.Forms.Label label26;
        internal System.Windows.Forms.TextBox txtSTime;
        internal System.Windows.Forms.Label label25;
        internal System.Windows.Forms.TextBox txtETime;
        internal System.Windows.Forms.Label label31;
        public System.Windows.Forms.TextBox txtBtStartBit;
        internal System.Windows.Forms.Label label38;
        internal System.Windows.Forms.TextBox txtBtFee;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.Button button12;
        internal System.Windows.Forms.Button button3;
        internal System.Windows.Forms.Label label32;
        internal System.Windows.Forms.Label lblTotalgainPer;
        internal System.Windows.Forms.Label label28;
        internal System.Windows.Forms.Label lblVictoryUp;
        internal System.Windows.Forms.Label lblVictoryDown;
        internal System.Windows.Forms.Label label29;
        internal System.Windows.Forms.Label lblCurrbit;
        internal System.Windows.Forms.GroupBox groupBox16;
        internal System.Windows.Forms.Label label22;
        internal System.Windows.Forms.ProgressBar progressBar1;
        internal System.Windows.Forms.Label lblProgressText;
        internal System.Windows.Forms.ListView listView1;
        internal System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        internal System.Windows.Forms.Timer timer1;
        internal System.Windows.Forms.Timer timer2;
        internal System.Windows.Forms.Timer timer3;
    }
}
