/*
 * Declares, inside the partial Form1 window class, a private callback delegate type that takes one
 * string and returns nothing.
 */
namespace CytaLor
{
    using System.Net.NetworkInformation;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Web;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;
    using System.Security.Cryptography;

    public partial class Form1 : Form
    {
        private delegate void SetListViewCallback(string text);

    }
}
