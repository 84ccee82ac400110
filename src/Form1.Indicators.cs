/*
 * Fetches BTC candle data for the exchange picked by the market radio buttons, turns it into
 * indicator tables and draws candle charts, and also relabels the form and fills its position list
 * views. WtProcess2 and StProcess2 walk the range from InsDate to IneDate in windows and pass each
 * reply to the same DataSort, while StProcess makes one request through asyncCharDate and polls
 * for the reply. All three read replies from the shared GlobalConst.g_responseData, clearing it
 * before each request, and return 0 on an empty reply or one containing no_data or RateLimitError.
 * Their results go out through ref tables and into chart1 or chart2 via SetChartWtOnlyPrice or
 * SetChartST.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Newtonsoft;
using Newtonsoft.Json;
using System.Drawing;
using CytaLor.backTest;
using System.Media;
using System.Windows.Forms.DataVisualization.Charting;
using CytaLor.marketApi;
using System.Threading.Tasks;

namespace CytaLor
{
    public partial class Form1 : Form
    {
        //wt 지표값 수집
        public int WtProcess2(int ChartType,DateTime InsDate,DateTime IneDate,DateTime InOrisDate,ref DataTable OutWtLowdata,ref DataTable OutOSHLowdata,ref DataTable stDtPriceLow)
        {
            // Returns 1 when at least one candle was collected and 0 otherwise. Every early return
            // 0 comes before the ref tables are assigned, so after a failed request the caller's
            // OutWtLowdata, OutOSHLowdata and stDtPriceLow keep whatever they held before.
            int flagNo = 0;
            string responseData_wt = "";
            string Market = "";
            string CoinName = "BTC";
            string timeType = comTimeType.Text;
            // The lengths are read with int.Parse, so empty or non-numeric text throws
            // FormatException before any request is made. iWTCl and iWTAl feed the wave trend,
            // iOciLen the oscillator.
            int iOciLen = int.Parse(txtOciLen.Text);
            int iWTCl = int.Parse(txtWTCl.Text);
            int iWTAl = int.Parse(txtWTAl.Text);

            // The first checked market radio button decides the exchange name passed to every
            // request below.
            if (radMarket1.Checked)
            {
                Market = "bitmex";
            }
            else if (radMarket2.Checked)
            {
                Market = "bybit";
            }else if (radMarket3.Checked)
            {
                Market = "upbit";
            }


            WinHttp WH = new WinHttp();

            DataTable dt = new DataTable();
            // Only DateTime is typed; the four price columns default to string, which is why later
            // code parses prices from their text.
            dt.Columns.Add("DateTime", typeof(DateTime));
            dt.Columns.Add("openPrice");
            dt.Columns.Add("closePrice");
            dt.Columns.Add("highPrice");
            dt.Columns.Add("lowPrice");

            // dtPriceLow is filled only for 1Day, with hourly candles over the same range; for
            // other time types it stays empty.
            DataTable dtPriceLow = new DataTable();
            dtPriceLow.Columns.Add("DateTime", typeof(DateTime));
            dtPriceLow.Columns.Add("openPrice");
            dtPriceLow.Columns.Add("closePrice");
            dtPriceLow.Columns.Add("highPrice");
            dtPriceLow.Columns.Add("lowPrice");

            DateTime sTime = InsDate;
            DateTime eTime;

            // Each request covers at most 6 days of 1Min candles, 30 days of 5Min candles or 365
            // days of any other type, and the first window is cut at IneDate. Example: 5Min from
            // day 1 gives a first window of day 1 to day 31.
            if (timeType == "1Min")
            {
                eTime = sTime.AddDays(6);
            }
            else if (timeType == "5Min")
            {
                eTime = sTime.AddDays(30);
            }
            else
            {
                eTime = sTime.AddDays(365);
            }

            if (DateTime.Compare(eTime, IneDate) > 0)
            {
                eTime = IneDate;
            }
            
            // One DataSort parses every window, and each reply is passed to InputDataTable with
            // the same dt by ref.
            DataSort ds = new DataSort();

            while(true)
            {
                // Shows the window being fetched so the user can follow progress through a long
                // range.
                lblProgressText.Text = sTime + " ~ " + eTime;
                // The buffer is cleared first so a reply left by an earlier request can't be taken
                // for this window's reply.
                GlobalConst.g_responseData = "";

                if (GlobalConst.g_responseData == "")
                {
                    WH.GetMarketData(Market, timeType, CoinName, sTime, eTime);
                }

                responseData_wt = GlobalConst.g_responseData;

                // A failing window ends the whole collection; rows already read stay in local
                // tables and are not returned.
                if (responseData_wt == "")
                {
                    return 0;
                }

                if (responseData_wt.IndexOf("no_data") > -1)
                {
                    return 0;
                }

                if (responseData_wt.IndexOf("RateLimitError") > -1)
                {
                    return 0;
                }
                ds.InputDataTable(Market, responseData_wt, ref dt);

                // The next window starts a short gap after the previous end. For 1Day the gap is 2
                // days, for the hour types 2 hours, for 1Min 2 minutes, for 5Min 10 minutes and for
                // 15Min 30 minutes. Example: with 1Hour and eTime = 01-01 00:00, the next sTime is
                // 01-01 02:00.
                if (timeType == "1Day")
                {
                    sTime = eTime.AddDays(2);
                }
                else if (timeType == "12Hour" || timeType == "4Hour" || timeType == "1Hour")
                    {
                        sTime = eTime.AddHours(2);
                    }
                    else if (timeType == "1Min")
                    {
                        sTime = eTime.AddMinutes(2);
                    }
                    else if (timeType == "5Min")
                    {
                        sTime = eTime.AddMinutes(10);
                    }
                    else if (timeType == "15Min")
                    {
                        sTime = eTime.AddMinutes(30);
                    }

                // The next window gets the same width rule as the first one, measured from the new
                // start.
                if (timeType == "1Min")
                {
                    eTime = sTime.AddDays(6);
                }
                else if (timeType == "5Min")
                {
                    eTime = sTime.AddDays(30);
                }
                else
                {
                    eTime = sTime.AddDays(365);
                }


                // The loop ends once the next start reaches IneDate. Trace for 5Min from day 1 to
                // day 45: first window day 1 to 31; next start is day 31 plus 10 minutes, its end
                // of day 61 is cut to day 45; the following start is day 45 plus 10 minutes, which
                // is past IneDate, so the loop stops after two requests.
                if (DateTime.Compare(sTime, IneDate) >= 0)
                    {
                        break;
                    }

                    if (DateTime.Compare(eTime, IneDate) > 0)
                    {
                        eTime = IneDate;
                    }

                // Requests are spaced by Delay(1500); a reply containing RateLimitError still ends
                // the method with 0.
                CommonFunc.Delay(1500);
            };


            // For 1Day a second pass fetches the same range again as 1Hour candles into
            // dtPriceLow, in 365-day windows with a 2-hour gap, after another Delay(1500). The
            // daily indicators are then computed from dt, while stDtPriceLow receives the hourly
            // rows.
            if (timeType == "1Day")
            {
                sTime = InsDate;
                eTime = sTime.AddDays(365);

                if (DateTime.Compare(eTime, IneDate) > 0)
                {
                    eTime = IneDate;
                }
                CommonFunc.Delay(1500);


                while (true)
                {
                    GlobalConst.g_responseData = "";

                    if (GlobalConst.g_responseData == "")
                    {
                        // The time type is fixed to 1Hour here whatever comTimeType shows.
                        WH.GetMarketData(Market, "1Hour", CoinName, sTime, eTime);
                    }

                    responseData_wt = GlobalConst.g_responseData;

                    if (responseData_wt == "")
                    {
                        return 0;
                    }

                    if (responseData_wt.IndexOf("no_data") > -1)
                    {
                        return 0;
                    }

                    if (responseData_wt.IndexOf("RateLimitError") > -1)
                    {
                        return 0;
                    }
                    ds.InputDataTable(Market, responseData_wt, ref dtPriceLow);

                    sTime = eTime.AddHours(2);
                    eTime = sTime.AddDays(365);
                    
                    if (DateTime.Compare(sTime, IneDate) >= 0)
                    {
                        break;
                    }

                    if (DateTime.Compare(eTime, IneDate) > 0)
                    {
                        eTime = IneDate;
                    }

                    CommonFunc.Delay(1500);
                }

            }
            
            // The return flag depends only on the main table dt, not on the hourly pass.
            if(dt.Rows.Count > 0)
            {
                flagNo = 1;
            }
            DataTable tDt2 = new DataTable();
            tDt2.Columns.Add("DateTime", typeof(DateTime));
            tDt2.Columns.Add("openPrice");
            tDt2.Columns.Add("closePrice");
            tDt2.Columns.Add("highPrice");
            tDt2.Columns.Add("lowPrice");

            DataTable tDt3 = new DataTable();
            tDt3.Columns.Add("DateTime", typeof(DateTime));
            tDt3.Columns.Add("openPrice");
            tDt3.Columns.Add("closePrice");
            tDt3.Columns.Add("highPrice");
            tDt3.Columns.Add("lowPrice");
            // stDtPriceLow gets the hourly rows for 1Day and otherwise the raw collected rows, in
            // both cases before any reshaping below.
            if (timeType == "1Day")
            {
                stDtPriceLow = dtPriceLow.Copy();
            }
            else
            {
                stDtPriceLow = dt.Copy();
            }

            // Two calls are made so the wave trend and the oscillator can each work on a table of
            // its own; for any other market both tables are plain copies of dt.
            if (Market.Equals("bitmex"))
            {
                tDt2 = ds.InputLowDataReSet2(timeType, dt);
                tDt3 = ds.InputLowDataReSet2(timeType, dt);
            }
            else if (Market.Equals("upbit"))
            {
                tDt2 = ds.InputLowDataReSet2Upbit(timeType, dt);
                tDt3 = ds.InputLowDataReSet2Upbit(timeType, dt);

            }
            else
            {
                tDt2 = dt.Copy() ;
                tDt3 = dt.Copy();
            }

            // Each indicator receives its table by ref, so the copies taken afterwards carry
            // whatever the indicator wrote into it.
            CytaLor.indicator.Wt WtYckKwak = new CytaLor.indicator.Wt();
            WtYckKwak.SetWaveTrend(ref tDt2, iWTCl, iWTAl);

            CytaLor.indicator.ESCGOscillator osc3 = new indicator.ESCGOscillator();
            osc3.SetOscillator(iOciLen, ref tDt3);

            OutOSHLowdata = tDt3.Copy();
            // ChartType 0 draws on chart2 and any other value on chart1; only candles are drawn
            // for the wave trend.
            if (ChartType == 0)
            {
                SetChartWtOnlyPrice(chart2, tDt2);
            }
            else
            {
                SetChartWtOnlyPrice(chart1, tDt2);
            }
            
            OutWtLowdata = tDt2.Copy();

            return flagNo;

        }
        // 마지막 asyncCharDate 요청 번호
        private int asyncRequestNo = 0;

        /// <summary>
        /// This is async void: the caller cannot await it and must poll GlobalConst.g_responseData
        /// until it becomes non-empty. An exception thrown inside the task is not returned to the
        /// caller. A reply that comes after a newer request has started is dropped, so a caller
        /// that stopped waiting can't hand its late reply to the next one.
        /// </summary>
        private async void asyncCharDate(string InTradeShop, string InTimeType, string InCoinName, DateTime InsTime, DateTime IneTime)
        {
            // The counter is bumped and later compared outside Task.Run, on the caller's
            // synchronization context, so only GetMarketData2 runs on a pool thread. Example:
            // request 3 starts, its caller gives up, request 4 starts; when 3 finishes, 3 differs
            // from 4 and its result is dropped.
            int requestNo = ++asyncRequestNo;
            WinHttp WH = new WinHttp();
            string result = await Task.Run(() =>
             {
                 // Unlike GetMarketData, GetMarketData2 hands its reply back as the return value,
                 // and this method alone moves it into the shared buffer.
                 return WH.GetMarketData2(InTradeShop, InTimeType, InCoinName, InsTime, IneTime);
             });
            if (requestNo == asyncRequestNo)
            {
                GlobalConst.g_responseData = result;
            }
        }


        //superTrend 지표값 수집
        public int StProcess(int ChartType, DateTime InsDate, DateTime IneDate, DateTime InOrisDate, ref DataTable stDt, ref DataTable stDtLow)
        {
            // Fetches the whole range in one request instead of windows, waits up to 60 seconds
            // for it, and builds the superTrend table.
            string Market = "";
            string CoinName = "BTC";
            string timeType = comTimeType.Text;

            string responseData = "";

            int ret2 = 0;

            if (radMarket1.Checked)
            {
                Market = "bitmex";
            }
            else if (radMarket2.Checked)
            {
                // With the second or third market selected, a checked radSignal1 switches the
                // candle source to bitmex instead of that market's own feed.
                if (radSignal1.Checked)
                {
                    Market = "bitmex";
                }
                else
                {
                    Market = "bybit";
                }
            }
            else if (radMarket3.Checked)
            {
                if (radSignal1.Checked)
                {
                    Market = "bitmex";
                }
                else
                {
                    Market = "upbit";
                }
            }

            // CoinName is fixed to BTC, so this returns 0 only for an empty time type box or when
            // no market button is checked.
            if (CoinName == "" || timeType == "" || Market == "")
            {
                return 0;
            }

            DateTime now;
            GlobalConst.g_responseData = "";
            if (GlobalConst.g_responseData == "")
            {
                // The deadline is 60 seconds from the start of the request.
                now = DateTime.Now;
                now = now.AddSeconds(60);
                // asyncCharDate is not awaited; it returns at its first await, and the loop below
                // polls the buffer every Delay(10) until a reply, the deadline or Timer1RunFlag 0.
                asyncCharDate(Market, timeType, CoinName, InsDate, IneDate);

                while (true)
                {
                    // If the loop ends on the timeout or on Timer1RunFlag, the buffer may still be
                    // empty. In that case the method returns 0 below. A late response is written
                    // to the buffer only while no newer request has started.
                    if (Timer1RunFlag == 0 || GlobalConst.g_responseData != "")
                    {
                        break;
                    }
                    ret2 = DateTime.Compare(DateTime.Now, now);
                    if (ret2 >= 0)
                    {
                        break;
                    }
                    CommonFunc.Delay(10);
                }
            }

            responseData = GlobalConst.g_responseData;

            // A reply of -1 counts as failure here in addition to an empty one.
            if (responseData == "" || responseData == "-1")
            {
                return 0;
            }

            if (responseData.IndexOf("no_data") > -1)
            {
                return 0;
            }

            if (responseData.IndexOf("RateLimitError") > -1)
            {
                return 0;
            }


            DataSort ds = new DataSort();
            // txtFactor is parsed with int.Parse, so the superTrend factor accepts whole numbers
            // only.
            CytaLor.indicator.superTrend ST1 = new CytaLor.indicator.superTrend(int.Parse(txtFactor.Text));

            DataTable dt = new DataTable();
            dt.Columns.Add("DateTime", typeof(DateTime));
            dt.Columns.Add("openPrice");
            dt.Columns.Add("closePrice");
            dt.Columns.Add("highPrice");
            dt.Columns.Add("lowPrice");

            DataTable tDt = new DataTable();
            tDt.Columns.Add("DateTime", typeof(DateTime));
            tDt.Columns.Add("openPrice");
            tDt.Columns.Add("highPrice");
            tDt.Columns.Add("lowPrice");
            tDt.Columns.Add("closePrice");
            tDt.Columns.Add("ATR");

            // ret2 is reused again: if no rows were parsed, the method returns whatever
            // InputDataTable returned rather than 0.
            ret2 = ds.InputDataTable(Market, responseData, ref dt);

            if (dt.Rows.Count > 0)
            {
                ret2 = 1;
            }

            // stDtLow keeps the rows as parsed, taken before dt is reshaped for bitmex or upbit.
            stDtLow = dt.Copy();
            if (Market.Equals("bitmex"))
            {
                 dt = ds.InputLowDataReSet2(timeType, dt).Copy();
            }
            else if (Market.Equals("upbit"))
            {
                dt = ds.InputLowDataReSet2Upbit(timeType, dt).Copy();
            }


            tDt = dt.Copy();
            // The three steps run in this order on the same tDt by ref: InpuAtrData, SetAtrValue
            // with the period from txtPd, then getSuperTrend. SetChartST later reads signal column
            // 12 from this table.
            ds.InpuAtrData(ref tDt);
            ds.SetAtrValue(ref tDt, int.Parse(txtPd.Text));
            ST1.getSuperTrend(ref tDt);

            // dt supplies the candles and tDt the markers; markers dated before InOrisDate are not
            // drawn.
            if (ChartType == 0)
            {
                SetChartST(chart2, dt, tDt, InOrisDate);
            }
            else
            {
                SetChartST(chart1, dt, tDt, InOrisDate);
            }

            stDt = tDt.Copy();
            return ret2;

        }
        //superTrend 지표값 수집
        public int StProcess2(int ChartType,DateTime InsDate, DateTime IneDate,DateTime InOrisDate, ref DataTable stDt, ref DataTable stDtLow)
        {
            // Collects candles in windows exactly as WtProcess2 does, then runs the superTrend
            // steps of StProcess. Here the market follows the market buttons only; radSignal1 is
            // not consulted.
            string Market = "";
            string CoinName = "BTC";
            string timeType = comTimeType.Text;

            string responseData = "";

            // ret2 becomes 1 only when rows were collected.
            int ret2 = 0;

            if (radMarket1.Checked)
            {
                Market = "bitmex";
            }
            else if (radMarket2.Checked)
            {
                Market = "bybit";
            }
            else if (radMarket3.Checked)
            {
                Market = "upbit";
            }

            WinHttp WH = new WinHttp();

            // The check runs after the WinHttp object is made but before any request; with
            // CoinName fixed, it fails only on an empty time type or market.
            if (CoinName == "" || timeType == "" || Market == "")
            {
                return 0;
            }


            DataSort ds = new DataSort();
            CytaLor.indicator.superTrend ST1 = new CytaLor.indicator.superTrend(int.Parse(txtFactor.Text));

            DataTable dt = new DataTable();
            dt.Columns.Add("DateTime", typeof(DateTime));
            dt.Columns.Add("openPrice");
            dt.Columns.Add("closePrice");
            dt.Columns.Add("highPrice");
            dt.Columns.Add("lowPrice");

            DataTable dtPriceLow = new DataTable();
            dtPriceLow.Columns.Add("DateTime", typeof(DateTime));
            dtPriceLow.Columns.Add("openPrice");
            dtPriceLow.Columns.Add("closePrice");
            dtPriceLow.Columns.Add("highPrice");
            dtPriceLow.Columns.Add("lowPrice");

            DateTime sTime = InsDate;
            DateTime eTime;

            // Same window widths as WtProcess2: 6 days for 1Min, 30 for 5Min, 365 otherwise, cut
            // at IneDate.
            if (timeType == "1Min")
            {
                eTime = sTime.AddDays(6);
            }
            else if (timeType == "5Min")
            {
                eTime = sTime.AddDays(30);
            }
            else
            {
                eTime = sTime.AddDays(365);
            }
            if (DateTime.Compare(eTime, IneDate) > 0)
            {
                eTime = IneDate;
            }


            while (true)
            {

                GlobalConst.g_responseData = "";

                if (GlobalConst.g_responseData == "")
                {
                    WH.GetMarketData(Market, timeType, CoinName, sTime, eTime);
                }

                responseData = GlobalConst.g_responseData;

                if (responseData == "")
                {
                    return 0;
                }

                if (responseData.IndexOf("no_data") > -1)
                {
                    return 0;
                }

                if (responseData.IndexOf("RateLimitError") > -1)
                {
                    return 0;
                }
                ds.InputDataTable(Market, responseData, ref dt);

                // Gap between windows, as in WtProcess2: 2 days, 2 hours, 2, 10 or 30 minutes
                // depending on the type.
                if (timeType == "1Day")
                {
                    sTime = eTime.AddDays(2);
                }
                else if (timeType == "12Hour" || timeType == "4Hour" || timeType == "1Hour")
                    {
                        sTime = eTime.AddHours(2);
                    }
                    else if (timeType == "1Min")
                    {
                        sTime = eTime.AddMinutes(2);
                    }
                    else if (timeType == "5Min")
                    {
                        sTime = eTime.AddMinutes(10);
                    }
                    else if (timeType == "15Min")
                    {
                        sTime = eTime.AddMinutes(30);
                    }

                if (timeType == "1Min")
                {
                    eTime = sTime.AddDays(6);
                }
                else if (timeType == "5Min")
                {
                    eTime = sTime.AddDays(30);
                }
                else
                {
                    eTime = sTime.AddDays(365);
                }


                // Stops once the next start reaches IneDate; the end is cut to IneDate only while
                // more windows remain.
                if (DateTime.Compare(sTime, IneDate) >= 0)
                    {
                        break;
                    }

                    if (DateTime.Compare(eTime, IneDate) > 0)
                    {
                        eTime = IneDate;
                    }

                CommonFunc.Delay(1500);
            };

            // For 1Day an hourly pass over the same range fills dtPriceLow, which is what stDtLow
            // receives.
            if (timeType == "1Day")
            {
                sTime = InsDate;
                eTime = sTime.AddDays(365);

                if (DateTime.Compare(eTime, IneDate) > 0)
                {
                    eTime = IneDate;
                }
                CommonFunc.Delay(1500);


                while (true)
                {
                    GlobalConst.g_responseData = "";

                    if (GlobalConst.g_responseData == "")
                    {
                        WH.GetMarketData(Market, "1Hour", CoinName, sTime, eTime);
                    }

                    responseData = GlobalConst.g_responseData;

                    if (responseData == "")
                    {
                        return 0;
                    }

                    if (responseData.IndexOf("no_data") > -1)
                    {
                        return 0;
                    }

                    if (responseData.IndexOf("RateLimitError") > -1)
                    {
                        return 0;
                    }
                    ds.InputDataTable(Market, responseData, ref dtPriceLow);

                    sTime = eTime.AddHours(2);
                    eTime = sTime.AddDays(365);

                    if (DateTime.Compare(sTime, IneDate) >= 0)
                    {
                        break;
                    }

                    if (DateTime.Compare(eTime, IneDate) > 0)
                    {
                        eTime = IneDate;
                    }
                    CommonFunc.Delay(1500);
                }

            }

            if(dt.Rows.Count > 0)
            {
                ret2 = 1;
            }

            DataTable tDt = new DataTable();
            tDt.Columns.Add("DateTime", typeof(DateTime));
            tDt.Columns.Add("openPrice");
            tDt.Columns.Add("highPrice");
            tDt.Columns.Add("lowPrice");
            tDt.Columns.Add("closePrice");
            tDt.Columns.Add("ATR");
            // For other types stDtLow is the raw dt, taken before the bitmex or upbit reshaping
            // below.
            if (timeType == "1Day")
            {
                stDtLow = dtPriceLow.Copy();
            }
            else
            {
                stDtLow = dt.Copy();
            }




            if (Market.Equals("bitmex"))
            {
                dt = ds.InputLowDataReSet2(timeType, dt).Copy();
            }
            else if (Market.Equals("upbit"))
            {
                dt = ds.InputLowDataReSet2Upbit(timeType, dt).Copy() ;
            }

            // Same ATR and superTrend order as StProcess, all on tDt by ref.
            tDt = dt.Copy();
            ds.InpuAtrData(ref tDt);
            ds.SetAtrValue(ref tDt, int.Parse(txtPd.Text));

            ST1.getSuperTrend(ref tDt);

            if (ChartType == 0)
            {
                SetChartST(chart2, dt, tDt, InOrisDate);
            }
            else
            {
                SetChartST(chart1, dt, tDt, InOrisDate);
            }

            stDt = tDt.Copy();
            return ret2;

        }
        /// <summary>
        /// Redraws inChart from scratch: candles from Indt, then a green long marker below the
        /// candle and a gold short marker above it for each PointDT row whose column 12 is 1 or -1
        /// and whose time is at or after InOrisDate. Earlier rows still appear as candles but get
        /// no marker.
        /// </summary>
        private void SetChartST(Chart inChart, DataTable Indt, DataTable PointDT, DateTime InOrisDate)
        {

            double pivotpoint = 0;
            // Clearing first keeps repeated calls from stacking series, and makes Series[0] the
            // new Candle series.
            inChart.Series.Clear();
            inChart.Series.Add("Candle");
            inChart.Series.Add("POINTLONG");
            inChart.Series.Add("POINTSHORT");

            inChart.Legends[0].Enabled = false;
            inChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gainsboro;

            inChart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Gainsboro;


            inChart.Series[0].XValueMember = "DateTime";
            inChart.Series[0].XValueType = ChartValueType.Auto;
            inChart.Series[0].ChartType = SeriesChartType.Candlestick;
            // The four Y members follow the candlestick order of high, low, open, close.
            inChart.Series[0].YValueMembers = "highPrice,lowPrice,openPrice,closePrice";
            inChart.Series[0].CustomProperties = "PriceDownColor=Red, PriceUpColor=LimeGreen";
            inChart.Series[0]["OpenCloseStyle"] = "Triangle";
            inChart.Series[0]["ShowOpenClose"] = "Both";

            // Binding copies the rows into series 0 through the member names set above; the marker
            // series are filled by hand after it.
            inChart.DataSource = Indt.AsEnumerable().ToList();
            inChart.DataBind();


            inChart.Series["POINTLONG"].ChartType = SeriesChartType.Point;
            inChart.Series["POINTLONG"].Color = Color.LightGreen;
            inChart.Series["POINTLONG"].BorderWidth = 12;
            inChart.Series["POINTLONG"].LegendText = "POINTLONG";
            for (int i = 0; i < PointDT.Rows.Count; i++)
            {
                // Column 12 must hold integer text and column 0 parseable date text, or the Parse
                // calls throw and the chart is left half drawn.
                if (int.Parse(PointDT.Rows[i][12].ToString()) == 1 && DateTime.Compare(  DateTime.Parse( PointDT.Rows[i][0].ToString()), InOrisDate) >= 0)
                {
                    // Long markers sit below the candle, at the low (column 4) minus an offset of 20
                    // for 15Min or 150 otherwise. Example: a value of 30000 is drawn at 29850. The
                    // offset is in price units, so it does not scale with the price level.
                    if(comTimeType.Text == "15Min")
                    {
                        pivotpoint = double.Parse(PointDT.Rows[i][4].ToString()) - 20;
                    }
                    else
                    {
                        pivotpoint = double.Parse(PointDT.Rows[i][4].ToString()) - 150;
                    }
                    
                    // Each marker takes its X from the row's DateTime in column 0, so it lines up
                    // with the candle of the same time.
                    inChart.Series["POINTLONG"].Points.AddXY(PointDT.Rows[i][0], new object[] { pivotpoint.ToString() });
                }

            }

            inChart.Series["POINTSHORT"].ChartType = SeriesChartType.Point;
            inChart.Series["POINTSHORT"].Color = Color.Gold;
            inChart.Series["POINTSHORT"].BorderWidth = 12;
            inChart.Series["POINTSHORT"].LegendText = "POINTSHORT";
            for (int i = 0; i < PointDT.Rows.Count; i++)
            {
                if (int.Parse(PointDT.Rows[i][12].ToString()) == -1 && DateTime.Compare(DateTime.Parse(PointDT.Rows[i][0].ToString()), InOrisDate) >= 0)
                {
                    if (comTimeType.Text == "15Min")
                    {
                        // Short markers sit above the candle, at the high (column 3) plus the same
                        // offset.
                        pivotpoint = double.Parse(PointDT.Rows[i][3].ToString()) + 20;
                    }
                    else
                    {
                        pivotpoint = double.Parse(PointDT.Rows[i][3].ToString()) + 150;
                    }


                    inChart.Series["POINTSHORT"].Points.AddXY(PointDT.Rows[i][0], new object[] { pivotpoint });
                }
            }

            // Without this the Y axis would start at zero and squash the price range into a thin
            // band.
            inChart.ChartAreas[0].AxisY.IsStartedFromZero = false;

        }

        /// <summary>
        /// Draws only the candlestick series, with the same settings as SetChartST and no markers.
        /// </summary>
        private void SetChartWtOnlyPrice(Chart inChart, DataTable Indt)
        {


            inChart.Series.Clear();
            inChart.Series.Add("Candle");
            inChart.Legends[0].Enabled = false;
            inChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gainsboro;
            inChart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Gainsboro;


            inChart.Series[0].XValueMember = "DateTime";
            inChart.Series[0].XValueType = ChartValueType.Auto;
            inChart.Series[0].ChartType = SeriesChartType.Candlestick;
            inChart.Series[0].YValueMembers = "highPrice,lowPrice,openPrice,closePrice";
            inChart.Series[0].CustomProperties = "PriceDownColor=Red, PriceUpColor=LimeGreen";
            inChart.Series[0]["OpenCloseStyle"] = "Triangle";
            inChart.Series[0]["ShowOpenClose"] = "Both";
            inChart.DataSource = Indt.AsEnumerable().ToList();
            inChart.DataBind();


            inChart.ChartAreas[0].AxisY.IsStartedFromZero = false;

        }



        /// <summary>
        /// Every caption is read from Str at call time, so the form shows whatever language Str
        /// holds when this runs.
        /// </summary>
        public void SetTextLanguage()
        {

            groupBox1.Text       = Str.market;
            groupBox2.Text       = Str.Timesetting;
            label8.Text          = Str.Timetype;
            chkIsTestNet.Text    = Str.IsTestNet;
            radioEnterTime1.Text = Str.Close;
            radioEnterTime3.Text = Str.After;
            label13.Text         = Str.lblHour;
            groupBox8.Text       = Str.Qtysetting;

            // The KRW unit labels are set only for the third market; otherwise these labels keep
            // their previous text.
            if (radMarket3.Checked)
            {
                lblQtyType1.Text     = Str.KRW;
                lblQtyType2.Text     = Str.KRW;
                
                // The stop-loss unit label is set to KRW only when the percent stop-loss type is
                // not selected.
                if (!radStoplossPType2.Checked)
                {
                    lblstoplosstxt.Text = Str.KRW;
                }
                if (radMarket3.Checked)
                {
                    label33.Text = Str.KRW;
                    label15.Text = Str.KRW;
                }
                    
            }
                
            radQtyType1.Text     = Str.Fix;
            radQtyType2.Text     = Str.Percent;
            groupBox14.Text      = Str.LeverageSetting;
            radlvgType1.Text     = Str.LeveIoslation;
            radlvgType2.Text     = Str.LeveIosCross;

            //손절설정 그룹박스
            groupBox9.Text       = Str.StoplossSetting;
            chkStoploss.Text     = Str.TextUse;
            radStoplossPType1.Text     = Str.StoplossFix;
            radStoplossPType2.Text     = Str.StoplossPer;
            radStoplossPType3.Text     = Str.StoplossMaginCall;

            radioStrategy1.Text  = Str.Strategy1;
            radioStrategy2.Text  = Str.Strategy2;
            groupBox4.Text       = Str.Strategy1;
            groupBox5.Text       = Str.Strategy2;

            //부분익절설정 그룹박스
            groupBox20.Text      = Str.PartialProfitSetting;
            groupBox12.Text      = Str.PartialProfitSetting;
            chkSTProfitUse.Text  = Str.TextUse;
            chkWTProfitUse.Text  = Str.TextUse;
            groupBox22.Text      = Str.PartialProfitType;
            radStg2ProfitType1.Text  = Str.Oscillator;
            radStg2ProfitType2.Text  = Str.Price;

            groupBox6.Text       = Str.Oscillator;

            label9.Text          = Str.Price;
            label10.Text         = Str.Quantity;

            groupBox3.Text       = Str.ApiSetting;

            
            button1.Text         = Str.APIEncrypt;
            label37.Text         = Str.APIEnMsg;

            


            groupBox11.Text      = Str.TelegramSetting;
            button11.Text        = Str.TelegramTestMsg;

            button4.Text         = Str.Start;
            button6.Text         = Str.InfoUpdate;
            button9.Text         = Str.SlUpdate;
            button7.Text         = Str.LogFileSave;
            button8.Text         = Str.LogDelete;
            button10.Text        = Str.PartProfitUpdate;


            groupBox15.Text      = Str.BackTest;
            groupBox16.Text      = Str.Progress;

            // Spaces are removed from the Start text so it reads as one word after the BackTest
            // prefix.
            button2.Text         = Str.BackTest + " " + Str.Start.Replace(" ","");       
            button12.Text        = Str.Pause;
            // The line break puts Save on a second line of the button.
            button3.Text         = "Excel\r\n" + Str.Save;

            label32.Text         = Str.Rateofreturn + ":";
            label28.Text         = Str.WinLose + ":";

            groupBox17.Text      = Str.Term;
            label26.Text         = Str.StartTime;
            label25.Text         = Str.EndTime;
            label31.Text         = Str.StartBalance;
            label38.Text         = Str.Fee;
            label29.Text         = Str.NowBalance;

            label22.Text         = Str.ProgressRate;



            ///////시장 신호 정보
            groupBox26.Text      = Str.SignalMarket;

            // The pointing-hand prefix is added before each localized link caption.
            linkLabel1.Text = @"☞ " + Str.HomePage;                
            linkLabel2.Text = @"☞ " + Str.BitmexMember;
            linkLabel3.Text = @"☞ " + Str.BybitMember;

            tabControl2.TabPages[0].Text = Str.Situationboard;
            tabControl2.TabPages[1].Text = Str.BackTest;

            tabControl1.TabPages[0].Text = Str.TabDefaultSet;
            tabControl1.TabPages[1].Text = Str.Tabindicator;
            tabControl1.TabPages[2].Text = Str.TabApikey;


            chkTgAlermUse.Text = Str.alarmUse;
            label40.Text       = Str.alarmTerm + " :";

            // Column indexes must match the columns defined for each list view, or the indexer
            // throws.
            listView2.Columns[0].Text = Str.MyWallet;
            listView2.Columns[1].Text = Str.IsEnter;
            listView2.Columns[2].Text = Str.EnterType;
            listView2.Columns[3].Text = Str.Quantity;
            listView2.Columns[4].Text = Str.Leverage;
            listView2.Columns[5].Text = Str.AvgPrice;
            listView2.Columns[6].Text = Str.MarginCallPrice;

            listView1.Columns[0].Text = Str.Coin;
            listView1.Columns[1].Text = Str.Position;
            listView1.Columns[2].Text = Str.Quantity;
            listView1.Columns[3].Text = Str.Price;
            listView1.Columns[4].Text = Str.PL;
            listView1.Columns[5].Text = Str.Balance;
            listView1.Columns[6].Text = Str.Leverage;
            listView1.Columns[7].Text = Str.Time;

            listView3.Columns[0].Text = Str.LogText;
            listView3.Columns[1].Text = Str.Time;


        }

        //포지션 보유현황
        public void SetListView1(string PositionType, string enterPrice, string profit, string reamount, string inputTime, int leverage)
        {

            // Adds one BTC row per call to listView1; the quantity comes from the backtest
            // position, partProfitQty for a Profit row and currentQty for any other type.
            DateTime dt;
            string dtChange;
            ListViewItem item = new ListViewItem();

            item.Text = "BTC";
            item.SubItems.Add(PositionType);
            if (PositionType.Equals("Profit"))
            {
                item.SubItems.Add(backTestControll.g_PositionBT.partProfitQty.ToString());
            }
            else
            {
                item.SubItems.Add(backTestControll.g_PositionBT.currentQty.ToString());
            }

            item.SubItems.Add(enterPrice);
            item.SubItems.Add(profit);
            item.SubItems.Add(reamount);
            item.SubItems.Add(leverage.ToString());

            // inputTime must parse as a date or this throws. T and Z in the format are copied
            // literally, so the text always ends in Z whatever the time's kind.
            dt = DateTime.Parse(inputTime);
            dtChange = dt.ToString("yyyy-MM-ddTHH:mm:ssZ");
            item.SubItems.Add(dtChange);


            listView1.Items.Add(item);
        }

        /// <summary>
        /// Returns the backtest controls to idle: Timer2RunFlag 0 and timer2 off, button captions
        /// reset, pause cleared, pause button disabled and the language combo enabled again.
        /// </summary>
        private void BackTestStop()
        {
            Timer2RunFlag = 0;
            timer2.Enabled = false;
            button2.Text = Str.BTStart;
            button12.Text = Str.BTPause;
            button2.BackColor = Color.Gainsboro;
            button12.Enabled = false;
            backTestPause = false;
            comLanguage.Enabled = true;
        }
        //마켓 내정보 조회
        private int gainMyPosiontBM(string InQty)
        {
            // Returns -1 when GetMyPosition returns 0; otherwise SetPositionListView shows
            // GlobalConst.g_Position and reports whether the quantity changed.
            marketApi.bmApiControll b1 = new marketApi.bmApiControll();

            if (b1.GetMyPosition() == 0)
            {
                return -1;
            }

            return SetPositionListView(InQty);
        }

        /// <summary>
        /// Shows GlobalConst.g_Position in row 0 of listView2 for every market's position refresh.
        /// </summary>
        private int SetPositionListView(string InQty)
        {
            // Leverage, average entry and margin-call price are shown whether or not a position is
            // open.
            listView2.Items[0].SubItems[4].Text = GlobalConst.g_Position.leverage.ToString();
            listView2.Items[0].SubItems[5].Text = GlobalConst.g_Position.avgEntryPrice.ToString();
            listView2.Items[0].SubItems[6].Text = GlobalConst.g_Position.marginCallPrice.ToString();


            if (GlobalConst.g_Position.EnterMargin == true)
            {

                listView2.Items[0].SubItems[1].Text = Str.mainText1;
                // A negative currentQty (BitMEX) or a Sell side (Bybit's size has no sign) is shown as
                // a short position in red and a positive one as a long position in blue. The quantity
                // is shown without its sign.
                if (GlobalConst.g_Position.currentQty < 0 || GlobalConst.g_Position.Side == GlobalConst._S_Sell)
                {
                    listView2.Items[0].UseItemStyleForSubItems = false;
                    listView2.Items[0].SubItems[2].Text = Str.mainText3;
                    listView2.Items[0].SubItems[2].ForeColor = Color.Red;
                    listView2.Items[0].SubItems[3].ForeColor = Color.Red;
                    listView2.Items[0].SubItems[3].Text = Math.Abs(GlobalConst.g_Position.currentQty).ToString();
                }
                else if (GlobalConst.g_Position.currentQty > 0)
                {
                    listView2.Items[0].UseItemStyleForSubItems = false;
                    listView2.Items[0].SubItems[2].Text = Str.mainText2;
                    listView2.Items[0].SubItems[2].ForeColor = Color.Blue;
                    listView2.Items[0].SubItems[3].ForeColor = Color.Blue;


                    listView2.Items[0].SubItems[3].Text = Math.Abs(GlobalConst.g_Position.currentQty).ToString();
                }
                else
                {
                    // A zero quantity while EnterMargin is set is shown in black with a dash as
                    // the side.
                    listView2.Items[0].UseItemStyleForSubItems = false;
                    listView2.Items[0].SubItems[2].Text = "-";
                    listView2.Items[0].SubItems[2].ForeColor = Color.Black;
                    listView2.Items[0].SubItems[3].ForeColor = Color.Black;
                    listView2.Items[0].SubItems[3].Text = (GlobalConst.g_Position.currentQty).ToString();
                }
            }
            else
            {
                // With no position open only the texts are reset; the colours set by an earlier
                // call stay as they were.
                listView2.Items[0].SubItems[1].Text = "-";
                listView2.Items[0].SubItems[2].Text = "-";
                listView2.Items[0].SubItems[3].Text = "0";
            }
            // Returns 1 when the shown quantity text differs from InQty and 0 when it matches.
            // Because the shown value has no sign, a currentQty of -500 shows 500: InQty "500"
            // returns 0, but "-500" returns 1.
            if (listView2.Items[0].SubItems[3].Text != InQty)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }


    }


}
