namespace CytaLor
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Texts of the program from Str.resx (Korean) and Str.en.resx (English); Culture picks the
    /// language and is set once at start from Setting.INI.
    /// </summary>
    internal class Str
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CytaLor.Str", typeof(Str).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string After => ResourceManager.GetString("After", Culture);
        internal static string alarmTerm => ResourceManager.GetString("alarmTerm", Culture);
        internal static string alarmUse => ResourceManager.GetString("alarmUse", Culture);
        internal static string APIEncrypt => ResourceManager.GetString("APIEncrypt", Culture);
        internal static string APIEnMsg => ResourceManager.GetString("APIEnMsg", Culture);
        internal static string ApiSetting => ResourceManager.GetString("ApiSetting", Culture);
        internal static string AvgPrice => ResourceManager.GetString("AvgPrice", Culture);
        internal static string BackTest => ResourceManager.GetString("BackTest", Culture);
        internal static string Balance => ResourceManager.GetString("Balance", Culture);
        internal static string BitmexMember => ResourceManager.GetString("BitmexMember", Culture);
        internal static string BTBacktestError1 => ResourceManager.GetString("BTBacktestError1", Culture);
        internal static string BTEnterQty => ResourceManager.GetString("BTEnterQty", Culture);
        internal static string BTFinish => ResourceManager.GetString("BTFinish", Culture);
        internal static string BTliquidation => ResourceManager.GetString("BTliquidation", Culture);
        internal static string BTNoItemMsg => ResourceManager.GetString("BTNoItemMsg", Culture);
        internal static string BTPause => ResourceManager.GetString("BTPause", Culture);
        internal static string BTSavedesktop => ResourceManager.GetString("BTSavedesktop", Culture);
        internal static string BTStart => ResourceManager.GetString("BTStart", Culture);
        internal static string BybitMember => ResourceManager.GetString("BybitMember", Culture);
        internal static string Close => ResourceManager.GetString("Close", Culture);
        internal static string Coin => ResourceManager.GetString("Coin", Culture);
        internal static string EndTime => ResourceManager.GetString("EndTime", Culture);
        internal static string EnterType => ResourceManager.GetString("EnterType", Culture);
        internal static string Fee => ResourceManager.GetString("Fee", Culture);
        internal static string Fix => ResourceManager.GetString("Fix", Culture);
        internal static string HomePage => ResourceManager.GetString("HomePage", Culture);
        internal static string InfoUpdate => ResourceManager.GetString("InfoUpdate", Culture);
        internal static string IsEnter => ResourceManager.GetString("IsEnter", Culture);
        internal static string IsTestNet => ResourceManager.GetString("IsTestNet", Culture);
        internal static string KRW => ResourceManager.GetString("KRW", Culture);
        internal static string lblHour => ResourceManager.GetString("lblHour", Culture);
        internal static string LeveIosCross => ResourceManager.GetString("LeveIosCross", Culture);
        internal static string LeveIoslation => ResourceManager.GetString("LeveIoslation", Culture);
        internal static string Leverage => ResourceManager.GetString("Leverage", Culture);
        internal static string LeverageSetting => ResourceManager.GetString("LeverageSetting", Culture);
        internal static string LogDelete => ResourceManager.GetString("LogDelete", Culture);
        internal static string LogFileSave => ResourceManager.GetString("LogFileSave", Culture);
        internal static string LogText => ResourceManager.GetString("LogText", Culture);
        internal static string mainError10 => ResourceManager.GetString("mainError10", Culture);
        internal static string mainError11 => ResourceManager.GetString("mainError11", Culture);
        internal static string mainError12 => ResourceManager.GetString("mainError12", Culture);
        internal static string mainError13 => ResourceManager.GetString("mainError13", Culture);
        internal static string mainError14 => ResourceManager.GetString("mainError14", Culture);
        internal static string mainError15 => ResourceManager.GetString("mainError15", Culture);
        internal static string mainError16 => ResourceManager.GetString("mainError16", Culture);
        internal static string mainError17 => ResourceManager.GetString("mainError17", Culture);
        internal static string mainError18 => ResourceManager.GetString("mainError18", Culture);
        internal static string mainError4 => ResourceManager.GetString("mainError4", Culture);
        internal static string mainError5 => ResourceManager.GetString("mainError5", Culture);
        internal static string mainError6 => ResourceManager.GetString("mainError6", Culture);
        internal static string mainError7 => ResourceManager.GetString("mainError7", Culture);
        internal static string mainError8 => ResourceManager.GetString("mainError8", Culture);
        internal static string mainError9 => ResourceManager.GetString("mainError9", Culture);
        internal static string mainInfo1 => ResourceManager.GetString("mainInfo1", Culture);
        internal static string mainInfo10 => ResourceManager.GetString("mainInfo10", Culture);
        internal static string mainInfo11 => ResourceManager.GetString("mainInfo11", Culture);
        internal static string mainInfo12 => ResourceManager.GetString("mainInfo12", Culture);
        internal static string mainInfo13 => ResourceManager.GetString("mainInfo13", Culture);
        internal static string mainInfo14 => ResourceManager.GetString("mainInfo14", Culture);
        internal static string mainInfo15 => ResourceManager.GetString("mainInfo15", Culture);
        internal static string mainInfo16 => ResourceManager.GetString("mainInfo16", Culture);
        internal static string mainInfo17 => ResourceManager.GetString("mainInfo17", Culture);
        internal static string mainInfo18 => ResourceManager.GetString("mainInfo18", Culture);
        internal static string mainInfo2 => ResourceManager.GetString("mainInfo2", Culture);
        internal static string mainInfo3 => ResourceManager.GetString("mainInfo3", Culture);
        internal static string mainInfo4 => ResourceManager.GetString("mainInfo4", Culture);
        internal static string mainInfo5 => ResourceManager.GetString("mainInfo5", Culture);
        internal static string mainInfo6 => ResourceManager.GetString("mainInfo6", Culture);
        internal static string mainInfo7 => ResourceManager.GetString("mainInfo7", Culture);
        internal static string mainInfo8 => ResourceManager.GetString("mainInfo8", Culture);
        internal static string mainInfo9 => ResourceManager.GetString("mainInfo9", Culture);
        internal static string mainProcessError1 => ResourceManager.GetString("mainProcessError1", Culture);
        internal static string mainProcessError10 => ResourceManager.GetString("mainProcessError10", Culture);
        internal static string mainProcessError11 => ResourceManager.GetString("mainProcessError11", Culture);
        internal static string mainProcessError12 => ResourceManager.GetString("mainProcessError12", Culture);
        internal static string mainProcessError13 => ResourceManager.GetString("mainProcessError13", Culture);
        internal static string mainProcessError16 => ResourceManager.GetString("mainProcessError16", Culture);
        internal static string mainProcessError17 => ResourceManager.GetString("mainProcessError17", Culture);
        internal static string mainProcessError18 => ResourceManager.GetString("mainProcessError18", Culture);
        internal static string mainProcessError2 => ResourceManager.GetString("mainProcessError2", Culture);
        internal static string mainProcessError3 => ResourceManager.GetString("mainProcessError3", Culture);
        internal static string mainProcessError4 => ResourceManager.GetString("mainProcessError4", Culture);
        internal static string mainProcessError5 => ResourceManager.GetString("mainProcessError5", Culture);
        internal static string mainProcessError6 => ResourceManager.GetString("mainProcessError6", Culture);
        internal static string mainProcessError7 => ResourceManager.GetString("mainProcessError7", Culture);
        internal static string mainProcessError8 => ResourceManager.GetString("mainProcessError8", Culture);
        internal static string mainProcessError9 => ResourceManager.GetString("mainProcessError9", Culture);
        internal static string mainText1 => ResourceManager.GetString("mainText1", Culture);
        internal static string mainText2 => ResourceManager.GetString("mainText2", Culture);
        internal static string mainText3 => ResourceManager.GetString("mainText3", Culture);
        internal static string MarginCallPrice => ResourceManager.GetString("MarginCallPrice", Culture);
        internal static string market => ResourceManager.GetString("market", Culture);
        internal static string MyWallet => ResourceManager.GetString("MyWallet", Culture);
        internal static string NowBalance => ResourceManager.GetString("NowBalance", Culture);
        internal static string Oscillator => ResourceManager.GetString("Oscillator", Culture);
        internal static string PartialProfitSetting => ResourceManager.GetString("PartialProfitSetting", Culture);
        internal static string PartialProfitType => ResourceManager.GetString("PartialProfitType", Culture);
        internal static string PartProfitUpdate => ResourceManager.GetString("PartProfitUpdate", Culture);
        internal static string Pause => ResourceManager.GetString("Pause", Culture);
        internal static string Percent => ResourceManager.GetString("Percent", Culture);
        internal static string PL => ResourceManager.GetString("PL", Culture);
        internal static string Position => ResourceManager.GetString("Position", Culture);
        internal static string Price => ResourceManager.GetString("Price", Culture);
        internal static string Progress => ResourceManager.GetString("Progress", Culture);
        internal static string ProgressRate => ResourceManager.GetString("ProgressRate", Culture);
        internal static string Qtysetting => ResourceManager.GetString("Qtysetting", Culture);
        internal static string Quantity => ResourceManager.GetString("Quantity", Culture);
        internal static string Rateofreturn => ResourceManager.GetString("Rateofreturn", Culture);
        internal static string Save => ResourceManager.GetString("Save", Culture);
        internal static string SignalMarket => ResourceManager.GetString("SignalMarket", Culture);
        internal static string Situationboard => ResourceManager.GetString("Situationboard", Culture);
        internal static string SlUpdate => ResourceManager.GetString("SlUpdate", Culture);
        internal static string Start => ResourceManager.GetString("Start", Culture);
        internal static string StartBalance => ResourceManager.GetString("StartBalance", Culture);
        internal static string StartTime => ResourceManager.GetString("StartTime", Culture);
        internal static string StoplossFix => ResourceManager.GetString("StoplossFix", Culture);
        internal static string StoplossMaginCall => ResourceManager.GetString("StoplossMaginCall", Culture);
        internal static string StoplossPer => ResourceManager.GetString("StoplossPer", Culture);
        internal static string StoplossSetting => ResourceManager.GetString("StoplossSetting", Culture);
        internal static string Strategy1 => ResourceManager.GetString("Strategy1", Culture);
        internal static string Strategy2 => ResourceManager.GetString("Strategy2", Culture);
        internal static string TabApikey => ResourceManager.GetString("TabApikey", Culture);
        internal static string TabDefaultSet => ResourceManager.GetString("TabDefaultSet", Culture);
        internal static string Tabindicator => ResourceManager.GetString("Tabindicator", Culture);
        internal static string TelegramSetting => ResourceManager.GetString("TelegramSetting", Culture);
        internal static string TelegramTestMsg => ResourceManager.GetString("TelegramTestMsg", Culture);
        internal static string Term => ResourceManager.GetString("Term", Culture);
        internal static string TextUse => ResourceManager.GetString("TextUse", Culture);
        internal static string TgMsg1 => ResourceManager.GetString("TgMsg1", Culture);
        internal static string TgMsg2 => ResourceManager.GetString("TgMsg2", Culture);
        internal static string TgMsg3 => ResourceManager.GetString("TgMsg3", Culture);
        internal static string Time => ResourceManager.GetString("Time", Culture);
        internal static string TimeError => ResourceManager.GetString("TimeError", Culture);
        internal static string Timesetting => ResourceManager.GetString("Timesetting", Culture);
        internal static string Timetype => ResourceManager.GetString("Timetype", Culture);
        internal static string WinLose => ResourceManager.GetString("WinLose", Culture);
    }
}
