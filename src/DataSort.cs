/*
 * Parses candle price text from the bitmex, bybit or upbit exchanges and builds more data from it.
 * InputDataTable finds key markers in the string with IndexOf and Substring rather than a JSON
 * parser. It appends one row per candle to the caller's table, in the order time, open, close,
 * high, low. InputLowDataReSet2 and its Upbit variant merge those rows into longer candles,
 * calling GetDiviData once for each finished group. InpuAtrData adds a sixth "ATR" column set to
 * "0", which SetAtrValue then fills through TA-Lib; SetSmaValue fills the column at
 * indicator.TYPE.wt2 with a moving average of a "wt1" column the same way.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace CytaLor
{
    /// <summary>
    /// Has no fields; each method reads and writes only the tables it is given and its own locals.
    /// </summary>
    class DataSort
    {
        // 입력된 데이터를 DataTable에 넣으시오.
        public int InputDataTable(string InTradeShop, string InData, ref DataTable OutDt1)
        {
            // Stays 0 when InTradeShop is none of the three names; in that case OutDt1 gets no
            // rows.
            int ReValue = 0;
            DateTime tempTime;
            string tempData;

            int tempIndex1 = 0;
            int tempIndex2 = 0;

            // bitmex 거래소 의 경우 일때..
            if (InTradeShop == "bitmex")
            {
                // Removing every double quote turns text like "t":[ into t:[, which is the form
                // the IndexOf markers below search for.
                tempData = InData.Replace("\"", "");
                // The slice runs from the t:[ marker to the first "]," found at least five
                // characters past the marker's start, so the array must be followed by a comma.
                // Without the marker, what is left is split on commas into one timestamp string
                // per candle.
                tempIndex1 = tempData.IndexOf("t:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempTDataAll = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("t:[", "").Replace("],", ""), ",");
                DateTime[] tempTData = new DateTime[tempTDataAll.Length];

                for(int ii = 0; ii < tempTDataAll.Length; ii++)
                {
                    // Each timestamp is parsed as a double and passed to
                    // CommonFunc.ConvertTimestamp with the exchange name; the shift to local time
                    // happens later, in the row loop.
                    tempTData[ii] = CommonFunc.ConvertTimestamp(0, double.Parse(tempTDataAll[ii]), InTradeShop);
                }


                // The open, close, high and low arrays are cut out the same way. They are paired
                // with the times by position only, so each needs at least as many entries as t, or
                // the indexing in the loop throws IndexOutOfRangeException.
                tempIndex1 = tempData.IndexOf("o:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempOData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("o:[", "").Replace("],", ""), ",");
                tempIndex1 = tempData.IndexOf("c:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempCData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("c:[", "").Replace("],", ""), ",");
                tempIndex1 = tempData.IndexOf("h:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempHData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("h:[", "").Replace("],", ""), ",");
                tempIndex1 = tempData.IndexOf("l:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempLData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("l:[", "").Replace("],", ""), ",");
                double tempOPrice = 0;
                double tempCPrice = 0;
                double tempHPrice = 0;
                double tempLPrice = 0;
                // A value that is not a number makes double.Parse throw FormatException, which
                // ends the call; rows added before it stay in OutDt1.
                for (int ii = 0; ii < tempTData.Length; ii++)
                {
                    tempTime = tempTData[ii];
                    // Each time is shifted to the machine's local zone before it is stored.
                    tempTime = tempTime.ToLocalTime();
                    tempOPrice = double.Parse(tempOData[ii]);
                    tempCPrice = double.Parse(tempCData[ii]);
                    tempHPrice = double.Parse(tempHData[ii]);
                    tempLPrice = double.Parse(tempLData[ii]);

                    // The row keeps the original price strings, not the parsed doubles.
                    OutDt1.Rows.Add(tempTime, tempOData[ii], tempCData[ii], tempHData[ii], tempLData[ii]);
                   
                }
                // Reached only after every candle has been added.
                ReValue = 1;
            }
            // 바이비트 거래소 일경우
            else if (InTradeShop == "bybit")
            {
                // The same quote stripping as for bitmex, so keys appear as start_at:, open: and
                // so on.
                tempData = InData.Replace("\"", "");
                string tempOData;
                string tempCData;
                string tempHData;
                string tempLData;
                string tempTimeD;
                DateTime tempTimeS;
                string[] tempData1;

                // Splitting on "id:" gives one piece per record that carries an id key. Any text
                // before the first id: becomes a piece with no start_at and is skipped.
                tempData1 = Regex.Split(tempData, "id:");
                for (int ii = 0; ii < tempData1.Length; ii++)
                {
                    // The fields are looked up in a nested order: start_at, open, close, high,
                    // low. A piece missing any of them adds no row and raises no error.
                    tempIndex1 = tempData1[ii].IndexOf("start_at:");
                    if (tempIndex1 != -1)
                    {
                        // Each value runs from its key to the next comma, searched from five
                        // characters past the key's start; Substring stops before that comma. If
                        // no comma follows, the negative length makes Substring throw
                        // ArgumentOutOfRangeException.
                        tempIndex2 = tempData1[ii].IndexOf(",", tempIndex1 + 5);
                        tempTimeD = tempData1[ii].Substring(tempIndex1, tempIndex2 - tempIndex1);
                        tempTimeD = tempTimeD.Replace("start_at:", "");
                        tempTimeD = tempTimeD.Replace(",", "");
                        // start_at is parsed as a double timestamp, converted by
                        // CommonFunc.ConvertTimestamp, and then shifted to local time.
                        tempTimeS = CommonFunc.ConvertTimestamp(0, double.Parse(tempTimeD), InTradeShop);
                        tempTimeS = tempTimeS.ToLocalTime();
                        tempIndex1 = tempData1[ii].IndexOf("open:");
                        if (tempIndex1 != -1)
                        {
                            tempIndex2 = tempData1[ii].IndexOf(",", tempIndex1 + 5);
                            tempOData = tempData1[ii].Substring(tempIndex1, tempIndex2 - tempIndex1);
                            tempOData = tempOData.Replace("open:", "");
                            tempOData = tempOData.Replace(",", "");
                            // Trim removes spaces left between the key and the number.
                            tempOData = tempOData.Trim();
                            tempIndex1 = tempData1[ii].IndexOf("close:");
                            if (tempIndex1 != -1)
                            {
                                tempIndex2 = tempData1[ii].IndexOf(",", tempIndex1 + 5);
                                tempCData = tempData1[ii].Substring(tempIndex1, tempIndex2 - tempIndex1);
                                tempCData = tempCData.Replace("close:", "");
                                // When close is the last field of its object, the slice reads like
                                // close:123} up to the comma after the brace, so the brace is
                                // removed here.
                                tempCData = tempCData.Replace("}", "");
                                tempCData = tempCData.Trim();
                                tempIndex1 = tempData1[ii].IndexOf("high:");
                                if (tempIndex1 != -1)
                                {
                                    tempIndex2 = tempData1[ii].IndexOf(",", tempIndex1 + 5);
                                    tempHData = tempData1[ii].Substring(tempIndex1, tempIndex2 - tempIndex1);
                                    tempHData = tempHData.Replace("high:", "");
                                    tempHData = tempHData.Replace(",", "");
                                    tempHData = tempHData.Trim();
                                    tempIndex1 = tempData1[ii].IndexOf("low:");
                                    if (tempIndex1 != -1)
                                    {
                                        tempIndex2 = tempData1[ii].IndexOf(",", tempIndex1 + 5);
                                        tempLData = tempData1[ii].Substring(tempIndex1, tempIndex2 - tempIndex1);
                                        tempLData = tempLData.Replace("low:", "");
                                        tempLData = tempLData.Replace(",", "");
                                        tempLData = tempLData.Trim();
                                        // The prices stay as the sliced strings; only the time is
                                        // converted.
                                        OutDt1.Rows.Add(tempTimeS, tempOData, tempCData, tempHData, tempLData);
                                    }
                                }
                            }
                        }
                    }
                }
                // Returns 1 even when no piece produced a row.
                ReValue = 1;
            }
            else if (InTradeShop == "upbit")
            {
                tempData = InData.Replace("\"", "");

                // The arrays are sliced exactly as in the bitmex branch, so the same comma and
                // length rules apply.
                tempIndex1 = tempData.IndexOf("t:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempTDataAll = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("t:[", "").Replace("],", ""), ",");
                DateTime[] tempTData = new DateTime[tempTDataAll.Length];
                for (int ii = 0; ii < tempTDataAll.Length; ii++)
                {
                    tempTData[ii] = CommonFunc.ConvertTimestamp(0, double.Parse(tempTDataAll[ii]), InTradeShop);
                    // Unlike bitmex, the local-time shift is done here while the timestamps are
                    // converted.
                    tempTData[ii] = tempTData[ii].ToLocalTime();
                }

                tempIndex1 = tempData.IndexOf("o:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempOData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("o:[", "").Replace("],", ""), ",");
                tempIndex1 = tempData.IndexOf("c:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempCData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("c:[", "").Replace("],", ""), ",");
                tempIndex1 = tempData.IndexOf("h:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempHData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("h:[", "").Replace("],", ""), ",");
                tempIndex1 = tempData.IndexOf("l:[");
                tempIndex2 = tempData.IndexOf("],", tempIndex1 + 5);
                string[] tempLData = Regex.Split(tempData.Substring(tempIndex1, tempIndex2 - tempIndex1).Replace("l:[", "").Replace("],", ""), ",");

                string tempOPrice = "";
                string tempCPrice = "";
                string tempHPrice = "";
                string tempLPrice = "";

                for (int ii = 0; ii < tempTData.Length; ii++)
                {
                    tempTime = tempTData[ii];
                    // The int cast truncates toward zero, so for example 1234.9 is stored as
                    // "1234".
                    tempOPrice = ((int)double.Parse(tempOData[ii])).ToString();
                    tempCPrice = ((int)double.Parse(tempCData[ii])).ToString();
                    tempHPrice = ((int)double.Parse(tempHData[ii])).ToString();
                    tempLPrice = ((int)double.Parse(tempLData[ii])).ToString();

                    // The row holds the truncated whole-number strings, not the sliced text.
                    OutDt1.Rows.Add(tempTime, tempOPrice, tempCPrice, tempHPrice, tempLPrice);
                }
                ReValue = 1;
            }

            return ReValue;
        }

        // 취합된 데이터로 상품시간에 맞는 데이터 뽑아내기 예)총1분데이타로 10초봉, 30초봉, 3분봉, 5분봉, 10분봉, 15분봉, 30분봉, 45분봉, 1시간봉, 1일봉 데이타를 만든다.
        public DataTable InputLowDataReSet2(string InTimeType, DataTable InDt)
        {
            // These types are returned untouched as a Copy. The copy has its own structure and
            // rows, so later edits to the result leave InDt alone.
            if(InTimeType == "5Min" || InTimeType == "1Min" || InTimeType == "1Hour" || InTimeType == "1Day")
            {
                return InDt.Copy();
            }
            // OutDt receives the finished candles, and TmpDt collects the rows of the group being
            // built; both use the five-column layout of InputDataTable.
            DataTable OutDt = new DataTable();
            OutDt.Columns.Add("DateTime", typeof(DateTime));
            OutDt.Columns.Add("openPrice");
            OutDt.Columns.Add("closePrice");
            OutDt.Columns.Add("highPrice");
            OutDt.Columns.Add("lowPrice");

            DataTable TmpDt = new DataTable();
            TmpDt.Columns.Add("DateTime", typeof(DateTime));
            TmpDt.Columns.Add("openPrice");
            TmpDt.Columns.Add("closePrice");
            TmpDt.Columns.Add("highPrice");
            TmpDt.Columns.Add("lowPrice");

            // With type 0 the group key is the minute, with type 1 it is the hour.
            int ChkDateType = 0;    //0:분단위 // 1:시간단위
            // ChkDataTime is the group length in minutes or hours, DiviData is the current row's
            // remainder, and FirstDiviData keeps the first row's remainder for the partial-group
            // check after the loop.
            int ChkDataTime = 0;
            int DiviData = 0;
            int FirstDiviData = 0;

            // A type not named in this chain leaves ChkDataTime at 0, so the remainder below
            // throws DivideByZeroException on the first row.
            if (InTimeType == "30Min")
            {
                ChkDataTime = 30;
                ChkDateType = 0;
            }
            else if (InTimeType == "15Min")
            {
                ChkDataTime = 15;
                ChkDateType = 0;
            }
            else if (InTimeType == "2Hour")
            {
                ChkDataTime = 2;
                ChkDateType = 1;
            }
            else if (InTimeType == "4Hour")
            {
                ChkDataTime = 4;
                ChkDateType = 1;
            }
            else if (InTimeType == "12Hour")
            {
                ChkDataTime = 12;
                ChkDateType = 1;
            }
            DateTime tmpDate;
            for (int ii = 0; ii < InDt.Rows.Count; ii++)
            {
                // The time is read back through its string form, so DateTime.Parse must accept
                // what the current culture's ToString produced.
                tmpDate = DateTime.Parse(InDt.Rows[ii][0].ToString());
                if (ChkDateType == 0)//분단위
                {
                    // For example, with 30Min, a row at 10:47 gives 47 % 30 = 17 and joins the
                    // open group, and a row at 11:00 gives 0 and starts a new one.
                    DiviData = tmpDate.Minute % ChkDataTime;
                }
                else if (ChkDateType == 1)//시간단위
                {
                    // Every row in a boundary hour starts a new group. With hourly input, each
                    // boundary hour therefore opens one group; several rows in that hour would
                    // each close one.
                    DiviData = tmpDate.Hour % ChkDataTime;
                }
                if (ii == 0)
                {
                    FirstDiviData = DiviData;
                }

                if (ChkDateType == 0)//분단위
                {
                    // A remainder of 0 marks a boundary. The pending rows are collapsed into one
                    // candle stamped with their first row's time and added to OutDt, and then this
                    // row starts the next group.
                    if (DiviData != 0)
                    {
                        TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                    }
                    else
                    {
                        // TmpDt is replaced by GetDiviData's one-row result, which is why it is
                        // cleared before the current row goes in. If it was empty, for example
                        // when the first row falls on a boundary, nothing is emitted.
                        TmpDt = GetDiviData(TmpDt);
                        if (TmpDt.Rows.Count > 0)
                        {
                            // The time is added as a string, and the DataTable converts it back
                            // for the DateTime column.
                            OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                            TmpDt.Rows.Clear();
                        }
                        TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                    }
                }
                else if (ChkDateType == 1)//시간단위
                {
                    if (InTimeType == "12Hour")
                    {
                        // For 12Hour, groups start where the hour leaves remainder 9, that is at
                        // 09:00 and 21:00.
                        if (DiviData != 9)
                        {
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                        else
                        {
                            TmpDt = GetDiviData(TmpDt);
                            if (TmpDt.Rows.Count > 0)
                            {
                                OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                                TmpDt.Rows.Clear();
                            }
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                    }
                    else
                    {
                        // For 2Hour and 4Hour, groups start where the hour leaves remainder 1: for
                        // 4Hour at 01, 05, 09, 13, 17 and 21, and for 2Hour at every odd hour.
                        if (DiviData != 1)
                        {
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                        else
                        {
                            TmpDt = GetDiviData(TmpDt);
                            if (TmpDt.Rows.Count > 0)
                            {
                                OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                                TmpDt.Rows.Clear();
                            }
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                    }
                }
            }
            // The first output candle comes from the rows seen before the first boundary. It is
            // dropped when the data began inside a group, so it is partial. If no boundary was
            // ever hit, OutDt is empty and there is nothing to drop.
            if (OutDt.Rows.Count > 0 && FirstDiviData != (ChkDateType == 0 ? 0 : InTimeType == "12Hour" ? 9 : 1))
            {
                OutDt.Rows.RemoveAt(0);
            }
            // Rows after the last boundary are added as a final candle, even if that period has
            // not run to its end.
            if (TmpDt.Rows.Count > 0)
            {
                TmpDt = GetDiviData(TmpDt);
                if (TmpDt.Rows.Count > 0)
                {
                    OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                }
            }
         

            return OutDt;
        }

        // 취합된 데이터로 상품시간에 맞는 데이터 뽑아내기 for Upbit 예)총1분데이타로 10초봉, 30초봉, 3분봉, 5분봉, 10분봉, 15분봉, 30분봉, 45분봉, 1시간봉, 1일봉 데이타를 만든다.
        public DataTable InputLowDataReSet2Upbit(string InTimeType, DataTable InDt)
        {
            // Unlike InputLowDataReSet2, 4Hour is also passed through unchanged here.
            if (InTimeType == "5Min" || InTimeType == "1Min" || InTimeType == "1Hour" || InTimeType == "1Day" || InTimeType == "4Hour")
            {
                return InDt.Copy();
            }
            DataTable OutDt = new DataTable();
            OutDt.Columns.Add("DateTime", typeof(DateTime));
            OutDt.Columns.Add("openPrice");
            OutDt.Columns.Add("closePrice");
            OutDt.Columns.Add("highPrice");
            OutDt.Columns.Add("lowPrice");

            DataTable TmpDt = new DataTable();
            TmpDt.Columns.Add("DateTime", typeof(DateTime));
            TmpDt.Columns.Add("openPrice");
            TmpDt.Columns.Add("closePrice");
            TmpDt.Columns.Add("highPrice");
            TmpDt.Columns.Add("lowPrice");

            int ChkDateType = 0;    //0:분단위 // 1:시간단위
            int ChkDataTime = 0;
            int DiviData = 0;
            int FirstDiviData = 0;



            // Only 12Hour sets a divisor. 30Min, 15Min, 2Hour or any other type that reaches the
            // loop leaves it at 0, and the remainder throws DivideByZeroException on the first
            // row.
            if (InTimeType == "12Hour")
            {
                ChkDataTime = 12;
                ChkDateType = 1;
            }
            DateTime tmpDate;
            for (int ii = 0; ii < InDt.Rows.Count; ii++)
            {
                tmpDate = DateTime.Parse(InDt.Rows[ii][0].ToString());
                if (ChkDateType == 0)//분단위
                {
                    DiviData = tmpDate.Minute % ChkDataTime;
                }
                else if (ChkDateType == 1)//시간단위
                {
                    // With 12Hour, the remainder is the hour modulo 12; for example 21:00 gives 9.
                    DiviData = tmpDate.Hour % ChkDataTime;
                }
                if (ii == 0)
                {
                    FirstDiviData = DiviData;
                }

                if (ChkDateType == 0)//분단위
                {
                    if (DiviData != 0)
                    {
                        TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                    }
                    else
                    {
                        TmpDt = GetDiviData(TmpDt);
                        if (TmpDt.Rows.Count > 0)
                        {
                            OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                            TmpDt.Rows.Clear();
                        }
                        TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                    }
                }
                else if (ChkDateType == 1)//시간단위
                {
                    if (InTimeType == "12Hour")
                    {
                        // Groups start at 09:00 and 21:00, as in InputLowDataReSet2.
                        if (DiviData != 9)
                        {
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                        else
                        {
                            TmpDt = GetDiviData(TmpDt);
                            if (TmpDt.Rows.Count > 0)
                            {
                                OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                                TmpDt.Rows.Clear();
                            }
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                    }
                    else
                    {
                        if (DiviData != 1)
                        {
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                        else
                        {
                            TmpDt = GetDiviData(TmpDt);
                            if (TmpDt.Rows.Count > 0)
                            {
                                OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                                TmpDt.Rows.Clear();
                            }
                            TmpDt.Rows.Add(tmpDate, InDt.Rows[ii][1].ToString(), InDt.Rows[ii][2].ToString(), InDt.Rows[ii][3].ToString(), InDt.Rows[ii][4].ToString());
                        }
                    }
                }
            }
            // The leading partial group is dropped here as well, as in InputLowDataReSet2.
            if (OutDt.Rows.Count > 0 && FirstDiviData != (ChkDateType == 0 ? 0 : InTimeType == "12Hour" ? 9 : 1))
            {
                OutDt.Rows.RemoveAt(0);
            }
            // The rows after the last boundary form a final candle, which may cover less than 12
            // hours.
            if (TmpDt.Rows.Count > 0)
            {
                TmpDt = GetDiviData(TmpDt);
                if (TmpDt.Rows.Count > 0)
                {
                    OutDt.Rows.Add(TmpDt.Rows[0][0].ToString(), TmpDt.Rows[0][1].ToString(), TmpDt.Rows[0][2].ToString(), TmpDt.Rows[0][3].ToString(), TmpDt.Rows[0][4].ToString());
                }
            }


            return OutDt;
        }




        //구분 데이터의 OHLC를 뽑아내기
        public DataTable GetDiviData(DataTable InDt)
        {
            // The result uses the same five-column layout, holding one row for a non-empty group.
            DataTable OutDt = new DataTable();
            OutDt.Columns.Add("DateTime", typeof(DateTime));
            OutDt.Columns.Add("openPrice");
            OutDt.Columns.Add("closePrice");
            OutDt.Columns.Add("highPrice");
            OutDt.Columns.Add("lowPrice");
            // An empty group returns an empty table; this is why callers check Rows.Count before
            // reading row 0.
            if (InDt.Rows.Count == 0)
            {
                return OutDt;
            }
            // The candle is stamped with the time of the group's first row.
            DateTime tmpDate = DateTime.Parse(InDt.Rows[0][0].ToString());
            string tmpOPrice = "";
            string tmpCPrice = "";
            double tmpHPrice = 0;
            double tmpLPrice = 0;

            // Open comes from the first row and close from the last, so rows must be in time
            // order. For example, opens 100 then 105 and closes 104 then 103 give open "100" and
            // close "103".
            tmpOPrice = InDt.Rows[0][1].ToString();
            tmpCPrice = InDt.Rows[InDt.Rows.Count - 1][2].ToString();
            double[] tmpArr = new double[InDt.Rows.Count];
            double[] tmpLArr = new double[InDt.Rows.Count];
            for (int ii = 0; ii < InDt.Rows.Count; ii++)
            {
                // High and low are read by position from columns 3 and 4, which matches the layout
                // time, open, close, high, low.
                tmpArr[ii] = double.Parse(InDt.Rows[ii][3].ToString());
                tmpLArr[ii] = double.Parse(InDt.Rows[ii][4].ToString());
            }
            // CommonFunc.GetMax and CommonFunc.GetMin reduce the parsed highs and lows to the
            // group's high and low.
            tmpHPrice = CommonFunc.GetMax(tmpArr);
            tmpLPrice = CommonFunc.GetMin(tmpLArr);

            // The double high and low are stored as text in the untyped price columns.
            OutDt.Rows.Add(tmpDate, tmpOPrice, tmpCPrice, tmpHPrice, tmpLPrice);

            return OutDt;
        }

        //ATR Column 값 초기화 하기
        public void InpuAtrData(ref DataTable InLowDt)
        {
            // Adding "ATR" a second time throws DuplicateNameException. On a five-column table it
            // lands at index 5, and this loop and SetAtrValue address it by that position.
            InLowDt.Columns.Add("ATR");
            for (int ii = 0; ii < InLowDt.Rows.Count; ii++)
            {
                // Every row starts at "0", so rows before the first ATR value keep "0".
                InLowDt.Rows[ii][5] = "0";
            }
        }

        //ATR Column 값 설정 하기
        public int SetAtrValue(ref DataTable Indt, int TimePeriod)
        {
            // 돌리는 데이터 최소개수 이하 일 때는 그냥 빠져나간다.
            if (Indt.Rows.Count < (TimePeriod + 1))
            {
                // At least TimePeriod + 1 rows are required; for example, period 14 needs 15.
                // Otherwise the method returns 0 and leaves the ATR column as it was.
                return 0;
            }

            int nbElement = -1;
            int begIdx = -1;

            // Sized Count - TimePeriod + 1, which covers the Count - TimePeriod values ATR
            // produces over rows 0 to Count - 1.
            double[] lastOutAtr = new double[Indt.Rows.Count - (TimePeriod - 1)];

            double[] high = new double[Indt.Rows.Count];
            double[] low = new double[Indt.Rows.Count];
            double[] close = new double[Indt.Rows.Count];

            // The input columns are found by name, so their order does not matter; the write below
            // still uses fixed index 5.
            int highIndex = CommonFunc.DataTableColumnIndex(Indt, "highPrice");
            int lowIndex = CommonFunc.DataTableColumnIndex(Indt, "lowPrice");
            int closeIndex = CommonFunc.DataTableColumnIndex(Indt, "closePrice");


            for (int ii = 0; ii < Indt.Rows.Count; ii++)
            {
                high[ii] = double.Parse(Indt.Rows[ii][highIndex].ToString());
                low[ii] = double.Parse(Indt.Rows[ii][lowIndex].ToString());
                close[ii] = double.Parse(Indt.Rows[ii][closeIndex].ToString());
            }

            // TA-Lib's ATR needs TimePeriod earlier rows, so its first value belongs to row
            // TimePeriod.
            TicTacTec.TA.Library.Core.Atr(0, high.Length - 1, high, low, close, TimePeriod, out begIdx, out nbElement, lastOutAtr);

            // For example, with 20 rows and period 14, lastOutAtr[0..5] go to rows 14 to 19,
            // rounded to two places, and rows 0 to 13 keep their earlier value.
            for (int ii = TimePeriod; ii < Indt.Rows.Count; ii++)
            {
                // Writes by position into column 5, so InpuAtrData must have added the ATR column
                // first.
                Indt.Rows[ii][5] = Math.Round(lastOutAtr[ii - TimePeriod], 2);
            }

            return 1;
        }

        //시메오신호선 값 계산 이동평균
        public static int SetSmaValue(ref DataTable Indt, int TimePeriod)
        {
            // 돌리는 데이터 최소개수 이하 일 때는 그냥 빠져나간다.
            if (Indt.Rows.Count < (TimePeriod + 1))
            {
                // For example, period 3 needs at least 4 rows; otherwise wt2 is left unchanged and
                // 0 is returned.
                return 0;
            }

            int nbElement = -1;
            int begIdx = -1;

            // SMA yields Count - TimePeriod + 1 values, which exactly fills this buffer.
            double[] outSma = new double[Indt.Rows.Count - (TimePeriod - 1)];

            double[] wt1 = new double[Indt.Rows.Count];

            // The wt1 column is found by name, and every row must parse as a double.
            int wt1Index = CommonFunc.DataTableColumnIndex(Indt, "wt1");

            for (int ii = 0; ii < Indt.Rows.Count; ii++)
            {
                wt1[ii] = double.Parse(Indt.Rows[ii][wt1Index].ToString());
            }

            // TA-Lib SMA starts at index TimePeriod-1 (begIdx), so output item k belongs to row
            // k+begIdx, the last row of the window it covers.
            TicTacTec.TA.Library.Core.Sma(0, wt1.Length - 1, wt1, TimePeriod, out begIdx, out nbElement, outSma);

            // For example, with 10 rows and period 3, begIdx is 2 and outSma[0..7] go to rows 2 to
            // 9; rows 0 and 1 keep whatever wt2 held.
            for (int ii = begIdx; ii < Indt.Rows.Count; ii++)
            {
                // The target column is chosen by the position indicator.TYPE.wt2, not by name, so
                // that enum value must match the table's column order.
                Indt.Rows[ii][(int)indicator.TYPE.wt2] = Math.Round(outSma[ii - begIdx], 2);
            }

            return 1;
        }




    }


}
