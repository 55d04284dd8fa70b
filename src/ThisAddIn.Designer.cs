using System;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    public sealed partial class ThisAddIn
    {
        private const string AppName = "MoneyMessage";
        private static readonly TimeSpan ExchangeRateInterval = TimeSpan.FromMinutes(5);

        internal Microsoft.Office.Interop.Outlook.Application Application;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        private object missing;
        private Config _config;
        private Account _account;
        private AppendRibbonButton _ribbonButton;
        private readonly MoneyConverter _moneyConverter;
        private readonly System.Windows.Forms.Timer _exchangeRateTimer;

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            _config = new Config(Application.Session.CurrentUser);
            if (_config.Exists())
            {
                _config.Load();
                LoadAccount();
            }

            RefreshExchangeRatesAsync();
            _exchangeRateTimer.Interval = (int)ExchangeRateInterval.TotalMilliseconds;
            _exchangeRateTimer.Tick += _exchangeRateTimer_Tick;
            _exchangeRateTimer.Start();
            CheckForUpdatesAsync();
            Application.ItemSend += Application_ItemSend;
            Application.Quit += ApplicationObject_Quit;
        }

        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn { get; set; }
        internal static Microsoft.Office.Tools.Outlook.Factory Factory { get; set; }
    }
}
