using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CytaLor.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartsWithDefaultsAndKeepsSavedSettings()
        {
            Form1 form = TestEnv.OpenForm();
            Assert.True(form.radMarket1.Checked);
            Assert.Equal("4Hour", form.comTimeType.Text);
            Assert.Equal("20", form.txtBuyQty.Text);
            Assert.True(form.radioStrategy1.Checked);
            Assert.Equal("시작", form.button4.Text);

            form.radMarket2.Checked = true;
            form.comTimeType.Text = "1Hour";
            form.comLanguage.Text = "English";
            form.Close();

            Form1 again = new Form1();
            again.Show();
            Application.DoEvents();
            Assert.True(again.radMarket2.Checked);
            Assert.Equal("1Hour", again.comTimeType.Text);
            Assert.Equal("Start", again.button4.Text);
            again.Close();
        }
    }
}
