/*
 * Reads and writes the program's plain-text files: a one-value LastBating.txt in the working
 * directory, log and result files on the user's desktop, and a hidden attribute on Setting.ini.
 * Every writer uses Encoding.Unicode and closes its StreamWriter before returning. Desktop file
 * names are built from the current time with separators removed, so calls in different seconds get
 * different files.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;

namespace CytaLor
{
    /// <summary>
    /// Holds only static methods and no fields.
    /// </summary>
    class FileClass
    {
        public static int SaveLastBatingFile(string InData)
        {
            // Passing false overwrites the file, so only the latest value is kept. The relative
            // name resolves against the current directory. The method always returns 0.
            StreamWriter writer = new StreamWriter("LastBating.txt", false, Encoding.Unicode);

            writer.WriteLine(InData);
            writer.Close();

            return 0;
        }

        public static string ReadLastBatingFile()
        {
            string path = "LastBating.txt";
            string ReValue="";
            FileInfo fileInfo=new FileInfo(path);
            
            // 파일이 존재하지 않을 때..
            if (fileInfo.Exists == false)
            {
                return "";
            }

            // The default StreamReader detects the UTF-16 byte order mark written by
            // SaveLastBatingFile.
            StreamReader reader = new StreamReader(path);



            // Each ReadLine overwrites ReValue, so only the last line is returned; an empty file
            // returns "".
            while (reader.Peek() >= 0)
            {
                ReValue = reader.ReadLine();
            }
            reader.Close();
            
            return ReValue;
        }

        public static int SaveLogFile(string InLog)
        {
            StreamWriter writer;

                // The stamp follows the current culture's date format; only colons, dashes,
                // slashes and spaces are removed, so other separators stay.
                string tmp = System.DateTime.Now.ToString();
                tmp = tmp.Replace(":", "");
                tmp = tmp.Replace("-", "");
                tmp = tmp.Replace("/", "");
                tmp = tmp.Replace(" ", "");

                string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                string path = System.IO.Path.Combine(desktop, "CytaLor_(" + tmp + ").csv");

                // The name ends in ".csv.txt". Append mode means several calls within the same
                // second add to one file.
                writer = new StreamWriter(path + ".txt", true, Encoding.Unicode);
            

            // Each entry is the current time, the log text, and a line holding a lone carriage
            // return.
            writer.WriteLine(System.DateTime.Now.ToString());
            writer.WriteLine(InLog);
            writer.WriteLine("\r");
            writer.Close();
            return 0;
        }

        public static void saveLogCSVFile(DataTable indt, int Language)
        {
            string tmp = System.DateTime.Now.ToString();
            tmp = tmp.Replace(":", "");
            tmp = tmp.Replace("-", "");
            tmp = tmp.Replace("/", "");
            tmp = tmp.Replace(" ", "");

            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            // Both CSV writers build the same name pattern, so calls within one second share a
            // path, and the later write replaces the earlier one.
            string path = System.IO.Path.Combine(desktop, "CytaLor_(" + tmp + ").csv");

            // A null table returns after the name is built, with no file created.
            if (indt == null)
            {
                return;
            }

            // Columns are separated by tabs despite the .csv extension.
            StreamWriter writer = new StreamWriter(path, false, Encoding.Unicode);

            // Language 0 selects the Korean header; any other value selects English.
            if (Language == 0)
            { 
                writer.WriteLine("로그\t시간");
            }
            else
            { 
                writer.WriteLine("Log\tTime");
            }
            string tmpStr;

            for (int ii = 0; ii < indt.Rows.Count; ii++)
            {
                // Only the first two columns are written, each followed by a tab.
                tmpStr = indt.Rows[ii][0].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][1].ToString() + "\t";

                writer.WriteLine(tmpStr);
            }

            writer.Close();
        }

        public static void saveCSVFile(string UserSetting, DataTable indt, string TotalGain, string WinLose, string startMoney, string finalMoney, string WinRate, int Language)
        {
            string tmp = System.DateTime.Now.ToString();
            tmp = tmp.Replace(":", "");
            tmp = tmp.Replace("-", "");
            tmp = tmp.Replace("/", "");
            tmp = tmp.Replace(" ", "");

            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            string path = System.IO.Path.Combine(desktop, "CytaLor_(" + tmp + ").csv");

            if (indt == null)
            {
                return;
            }

            StreamWriter writer = new StreamWriter(path, false, Encoding.Unicode);
            writer.WriteLine("");
            writer.WriteLine("");
            if (Language == 0)
            {
                writer.WriteLine("\t설정값");
            }
            else
            {
                writer.WriteLine("\tSetting value");
            }
            // Settings are split on CRLF only, so a bare line feed stays inside a line.
            string[] settingLines = Regex.Split(UserSetting, "\r\n");
            for (int ii = 0; ii < settingLines.Length; ii++)
            {
                writer.WriteLine(settingLines[ii]);
            }
            
            writer.WriteLine("");

            if (Language == 0)
            {
                // The summary values are written exactly as the caller formatted them.
                writer.WriteLine("\t" + "수익률" + "\t" + TotalGain + "\t" + "승패" + "\t" + WinLose + "\t" + "승률" + "\t" + WinRate);
                writer.WriteLine("\t" + "시작잔고" + "\t" + startMoney + "\t" + "현재잔고" + "\t" + finalMoney);
            }
            else
            {
                writer.WriteLine("\t" + "Rate of return" + "\t" + TotalGain + "\t" + "WinLose" + "\t" + WinLose + "\t" + "Winning rate" + "\t" + WinRate);
                writer.WriteLine("\t" + "Starting balance" + "\t" + startMoney + "\t" + "Current balance" + "\t" + finalMoney);
            }
            writer.WriteLine("");

            if (Language == 0)
            {
                writer.WriteLine("종목\t포지션\t진입수량\t진입가격\t실현손익\t잔고\t레버리지\t거래시간");
            }
            else
            {
                writer.WriteLine("Coin\tPosition\tQuantity\tPrice\tPL\tBalance\tLeverage\tTime");
            }
            string tmpStr;

            // Each row must have at least eight columns, or the index access throws.
            for (int ii = 0; ii < indt.Rows.Count; ii++)
            {
                tmpStr = indt.Rows[ii][0].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][1].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][2].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][3].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][4].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][5].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][6].ToString() + "\t";
                tmpStr = tmpStr + indt.Rows[ii][7].ToString();
                writer.WriteLine(tmpStr);
            }

            writer.Close();
        }
        /// <summary>
        /// 세팅파일 숨기기
        /// </summary>
        public static void HideSettingFile()
        {
            // Setting.ini is looked up in the current directory, not the executable's folder.
            string tmpFile = System.IO.Path.Combine(Environment.CurrentDirectory, "Setting.ini");

            // 해당 프로그램이 실행되는 경로에 Setting.ini가 없다면 빠져나간다.
            if (System.IO.File.Exists(tmpFile) == false)
            {
                return;
            }
            // SetAttributes replaces the whole attribute set with Hidden, which clears any others
            // such as ReadOnly.
            System.IO.File.SetAttributes(tmpFile, FileAttributes.Hidden); //파일숨기기
        }
    }
}
