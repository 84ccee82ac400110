using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Exchange;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CytaLor.Tests
{
    /// <summary>
    /// Shared test setup: one stand-in exchange server on a free port with WINHTTP_REDIRECT
    /// pointing at it, and a Form1 made as the program makes it, from the Setting.INI the test wrote.
    /// </summary>
    static class TestEnv
    {
        /// <summary>
        /// A fresh stand-in exchange server on a free port, with WINHTTP_REDIRECT pointing at it,
        /// and the default wave prices.
        /// </summary>
        public static StandInServer NewServer()
        {
            StandInServer server = new StandInServer();
            server.Start(0);
            Environment.SetEnvironmentVariable("WINHTTP_REDIRECT", "http://127.0.0.1:" + server.Port);
            Prices.Curve = t => 30000 + 1000 * Math.Sin(t / 36000.0);
            return server;
        }

        /// <summary>
        /// Sets the stand-in's prices to move 100 USD a bar against the jump, 300 more in the bar
        /// before the last closed bar, until one minute into the last closed bar of the timeframe
        /// and then jump, so the trend turns on that bar. It first waits for the next bar when
        /// fewer than margin seconds of this one are left.
        /// </summary>
        public static void TurnOnLastClosedBar(int minutes, double jump, int margin = 180)
        {
            long step = minutes * 60L;
            // 테스트가 끝나기 전에 봉이 바뀌지 않도록, 봉 끝 margin 초 전이면 다음 봉까지 기다린다.
            if (step - Prices.Now % step < margin)
            {
                System.Threading.Thread.Sleep((int)(step - Prices.Now % step + 5) * 1000);
            }
            long turn = Prices.Now / step * step - step;
            // WaveTrend levels off in a steady move; the extra 300 moves wt1 clearly past wt2, against the jump, before the turn.
            Prices.Curve = t => t < turn + 60 ? 30000 + Math.Sign(jump) * ((turn - t) * 100.0 / step - (t >= turn - step ? 300 : 0)) : 30000 + jump;
        }

        public static string SettingPath => Path.Combine(Application.StartupPath, "Setting.INI");

        // Setting.INI 를 새로 쓰고 폼을 연다.
        public static Form1 OpenForm(params string[] settings)
        {
            File.Delete(SettingPath);
            File.Delete(Path.Combine(Application.StartupPath, "PositionInfo.INI"));
            File.Delete("LastBating.txt");
            foreach (string setting in settings)
            {
                string[] kv = setting.Split(new[] { '=' }, 2);
                CommonFunc.SetIniValue("UserInfo", kv[0], kv[1], SettingPath);
            }
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static readonly System.Collections.Generic.List<string> MessageBoxes = new System.Collections.Generic.List<string>();
        private static Timer _messageBoxCloser;

        /// <summary>
        /// Answers every message box with OK as soon as it opens, keeping its text in MessageBoxes,
        /// so code paths that show one run on without a person.
        /// </summary>
        public static void AnswerMessageBoxes()
        {
            MessageBoxes.Clear();
            if (_messageBoxCloser != null)
            {
                return;
            }
            _messageBoxCloser = new Timer { Interval = 50 };
            _messageBoxCloser.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    MessageBoxes.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    box.DialogResult = DialogResult.OK;
                }
            };
            _messageBoxCloser.Start();
        }

        // DataSort.InputDataTable 과 같은 열의 빈 캔들 표.
        public static DataTable CandleTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("DateTime", typeof(DateTime));
            dt.Columns.Add("openPrice");
            dt.Columns.Add("closePrice");
            dt.Columns.Add("highPrice");
            dt.Columns.Add("lowPrice");
            return dt;
        }

        // 폼의 private 메서드 호출 (타이머, 버튼 처리기).
        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target, args);
        }
    }
}
