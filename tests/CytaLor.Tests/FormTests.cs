/*
 * Checks form behaviour that needs no exchange. The form starts with defaults when Setting.INI is
 * empty and restores changed settings after it is closed and reopened. API keys are stored
 * encrypted exactly once and read back in plain form through getApiKey. The log list is exported
 * to a CSV on the desktop and can be cleared. OpenForm deletes the settings files first, so every
 * test starts from defaults plus the keys it passes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CytaLor.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartsWithDefaultsAndKeepsSavedSettings()
        {
            // No settings are passed, so every control shows its built-in default.
            Form1 form = TestEnv.OpenForm();
            Assert.True(form.radMarket1.Checked);
            Assert.False(form.radSignal2.Enabled);
            Assert.Equal("4Hour", form.comTimeType.Text);
            Assert.Equal("20", form.txtBuyQty.Text);
            Assert.True(form.radioStrategy1.Checked);
            Assert.False(form.groupBox5.Enabled);
            // A Korean "start" label shows that Korean is the default language.
            Assert.Equal("시작", form.button4.Text);

            form.radMarket2.Checked = true;
            form.comTimeType.Text = "1Hour";
            form.comLanguage.Text = "English";
            // Closing the form must persist the changed market, timeframe and language. The reopen
            // below depends on that.
            form.Close();

            // The form is built directly rather than through OpenForm, because OpenForm would
            // delete the Setting.INI just saved.
            Form1 again = new Form1();
            again.Show();
            // DoEvents lets the Load handlers run so the saved values are applied before the
            // asserts.
            Application.DoEvents();
            Assert.True(again.radMarket2.Checked);
            Assert.Equal("1Hour", again.comTimeType.Text);
            // The English button text confirms that the language choice was reloaded as well.
            Assert.Equal("Start", again.button4.Text);
            again.Close();
        }

        [Fact]
        public void ApiKeysAreEncryptedOnceAndReadBack()
        {
            // Message boxes are closed automatically and their texts recorded, so button1's
            // confirmations cannot block the test.
            TestEnv.AnswerMessageBoxes();
            Form1 form = TestEnv.OpenForm("txtApiId=my-id", "txtApiKey=my-secret");
            TestEnv.Call(form, "button1_Click", null, EventArgs.Empty);
            string savedId = CommonFunc.GetIniValue("UserInfo", "txtApiId", TestEnv.SettingPath);
            // The saved id differs from the typed one, and the textbox now shows the stored,
            // encrypted value.
            Assert.NotEqual("my-id", savedId);
            Assert.Equal(savedId, form.txtApiId.Text);
            // getApiKey turns the shown text back into the plain id (argument 0) or secret
            // (argument 1).
            Assert.Equal("my-id", TestEnv.Call(form, "getApiKey", 0));
            Assert.Equal("my-secret", TestEnv.Call(form, "getApiKey", 1));

            // A second save while the boxes already hold the stored value shows mainInfo2 and
            // leaves the value unchanged, so nothing is encrypted twice.
            TestEnv.Call(form, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(Str.mainInfo2, TestEnv.MessageBoxes.Last());
            Assert.Equal(savedId, form.txtApiId.Text);

            form.txtApiId.Text = "typed-id";
            // Text typed after the save is returned exactly as typed.
            Assert.Equal("typed-id", TestEnv.Call(form, "getApiKey", 0));
            form.Close();
        }

        [Fact]
        public void LogIsSavedToTheDesktopAndCleared()
        {
            TestEnv.AnswerMessageBoxes();
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The desktop folder may not exist in a test environment, and the export needs it.
            Directory.CreateDirectory(desktop);
            Form1 form = TestEnv.OpenForm();
            form.InputListView3("log line");
            // The one-second margin lets a file written within the same second pass the
            // LastWriteTime filter.
            DateTime before = DateTime.Now.AddSeconds(-1);
            TestEnv.Call(form, "button7_Click", null, EventArgs.Empty);
            // Single() over files newer than `before` ignores older exports with the same name
            // pattern and requires exactly one new file.
            string saved = new DirectoryInfo(desktop).GetFiles("CytaLor_(*).csv").Where(f => f.LastWriteTime >= before).Single().FullName;
            Assert.Contains("log line", File.ReadAllText(saved));

            TestEnv.Call(form, "button8_Click", null, EventArgs.Empty);
            Assert.Empty(form.listView3.Items);
            // The export is deleted so no files are left on the desktop.
            File.Delete(saved);
            form.Close();
        }
    }
}
