using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using com.renranex.MoneyMessage.Common;
using com.renranex.MoneyMessage.OutlookAddin;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using com.renranex.MoneyMessage.OutlookAddin.Model;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;
using NLog;
using Factory = Microsoft.Office.Tools.Outlook.Factory;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        private bool IsAccountLoaded => _account != null;
        // Tips already paid, by uuid, so that sending a cancelled mail again does not pay them twice.
        private readonly HashSet<Guid> _paidTips = new HashSet<Guid>();
        
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            _ribbonButton = new AppendRibbonButton(_moneyConverter);
            _ribbonButton.TipClicked += _ribbonButton_TipClicked;
            _ribbonButton.TipSpecificAmountClicked += _ribbonButton_TipSpecificAmountClicked;
            _ribbonButton.OpenSettingsClicked += _ribbonButton_OpenSettingsClicked;
            return _ribbonButton;
        }

        private void _ribbonButton_OpenSettingsClicked(object sender, EventArgs e)
        {
            ShowSettingsOrCreateAccount();
        }

        private void ShowSettingsOrCreateAccount()
        {
            if (_config.Exists())
            {
                ShowSettings();
                return;
            }

            using (var frm = new CreateAccount(Utils.GetSmtpAddress(Application.Session.CurrentUser)))
            {
                frm.AccountCreated += Frm_AccountCreated;
                if (ShowFormAndReloadConfig(frm) != DialogResult.OK) return;
                ShowSettings();
            }
        }

        private void Frm_AccountCreated(object sender, DataEventArgs<WebServiceApi.Account> e)
        {
            var save = new Config(Application.Session.CurrentUser)
            {
                ApiKey = e.Data.Id
            };
            save.Save();
        }

        private DialogResult ShowFormAndReloadConfig(Form frm)
        {
            var dlgResult = frm.ShowDialog();

            if (dlgResult != DialogResult.OK) return dlgResult;
            
            _config.Load();
            LoadAccount();
            _ribbonButton.RefreshRibbonView();
            return dlgResult;
        }

        private void ShowSettings()
        {
            if (_account == null)
            {
                ApplicationMessageBox.Show(Res.AddIn_AccountNotLoaded, MessageBoxIcon.Asterisk);
                return;
            }

            var smtpAddress = Utils.GetSmtpAddress(Application.Session.CurrentUser.AddressEntry);
            using (var frm = new Settings(new Config(Application.Session.CurrentUser), _account, _moneyConverter, Application.Session.CurrentUser.Name, smtpAddress))
            {
                ShowFormAndReloadConfig(frm);
            }
        }

        private void _ribbonButton_TipClicked(object sender, EventArgs e)
        {
            if (!ShowUiIfNotReady()) return;
            AppendToMail(_account.DefaultAmount);
        }

        private void _ribbonButton_TipSpecificAmountClicked(object sender, EventArgs e)
        {
            if (!ShowUiIfNotReady()) return;

            using (var frm = new AppendSpecificAmount(_account))
            {
                if (frm.ShowDialog() != DialogResult.OK) return;
                AppendToMail(frm.Selected);
            }
        }

        private bool ShowUiIfNotReady()
        {
            if (!_config.Exists())
            {
                ShowSettingsOrCreateAccount();
                return false;
            }
            
            if (!ShowMessageIfAccountNotLoadedYet()) return false;
            return true;
        }

        private void AppendToMail(Money amount)
        {
            var mail = Application.ActiveInspector().CurrentItem as MailItem;
            if (mail == null) return;

            if (mail.Recipients.Count == 0)
            {
                MessageBox.Show(Res.AddIn_NoRecipients, AppName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            var recipient = GetRecipient(mail);
            if (recipient == null) return;
            var recipientSmtpAddress = Utils.GetSmtpAddress(recipient);

            if (!ShowMessageIfAccountNotLoadedYet()) return;

            if (MoneyHelper.GetSumXrp(_moneyConverter, new[] {amount}).Amount > _account.XrpTipBot.MaxSendAmount.Amount)
            {
                var maxSendAmount = _moneyConverter.Convert(_account.XrpTipBot.MaxSendAmount, Currency.From(amount.Currency));
                MessageBox.Show(
                    string.Format(Res.AddIn_MaxSendAmount, WebServiceApi.PaymentProviderTypeHelper.GetText(_account.XrpTipBot.Type),
                        maxSendAmount.DisplayText), AppName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            var att = new MoneyAttachment(mail);
            att.Create(recipientSmtpAddress, amount);
        }

        private static Recipient GetRecipient(MailItem mail)
        {
            if (mail.Recipients.Count == 1) return mail.Recipients[1];

            using (var frm = new RecipientSelection(mail.Recipients))
            {
                if (frm.ShowDialog() != DialogResult.OK || frm.Selected == null) return null;
                return frm.Selected;
            }
        }

        private void _exchangeRateTimer_Tick(object sender, EventArgs e)
        {
            RefreshExchangeRatesAsync();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();
            logger.Error(e.ExceptionObject);
        }

        private void LoadAccount()
        {
            ApplicationMessageBox.ShowOnError(LoadAccountAsync().Result);
        }

        private System.Threading.Tasks.Task<ErrorResponse> LoadAccountAsync()
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                var svc = new ServiceApi(_config, _moneyConverter);
                _account = svc.GetAccount(out var err);
                if (err == null)
                {
                    // Only update ribbon button is no error happen.
                    _ribbonButton.SetAccount(_account);
                }

                return err;
            });
        }

        private void RefreshExchangeRatesAsync()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                var exchange = new BitstampExchange();
                return exchange.GetRates(new[] {CurrencyPair.XrpUsd, CurrencyPair.XrpEur});
            }).ContinueWith(t =>
            {
                _moneyConverter.Add(t.Result);
                _ribbonButton.RefreshRibbonView();
            });
        }

        private void CheckForUpdatesAsync()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                var updater = new Updater();
                updater.CheckAndInstall();
            });
        }

        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            var mail = Item as MailItem;
            if (mail == null) return;

            var att = new MoneyAttachment(mail);
            var amounts = att.List();
            if (amounts.Length == 0) return;

            if (!ShowMessageIfAccountNotLoadedYet())
            {
                Cancel = true;
                return;
            }

            var balanceInXrp = MoneyHelper.GetSumXrp(_moneyConverter, _account.XrpTipBot.Balance);
            var amountInXrp = MoneyHelper.GetSumXrp(_moneyConverter, amounts);
            if (balanceInXrp.Amount < amountInXrp.Amount)
            {
                MessageBox.Show(string.Format(Res.AddIn_SendMoney_BalanceToSmall, balanceInXrp.DisplayText, amountInXrp.DisplayText), AppName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                Cancel = true;
                return;
            }


            var svc = new ServiceApi(_config, _moneyConverter);
            var errMsgs = new System.Text.StringBuilder();
            foreach (var amount in amounts)
            {
                if (_paidTips.Contains(amount.Uuid)) continue;
                svc.SendMoney(amount, out var err);
                if (err != null) errMsgs.AppendLine(err.Message);
                else _paidTips.Add(amount.Uuid);
            }

            if (errMsgs.Length == 0) return;
            var dlgResult = MessageBox.Show(string.Format(Res.AddIn_SendMoney_Messages, errMsgs), AppName, MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);
            Cancel = dlgResult != DialogResult.Yes;
        }

        private bool ShowMessageIfAccountNotLoadedYet()
        {
            if (IsAccountLoaded) return true;
            MessageBox.Show(Res.AddIn_AccountNotLoaded, AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        #region VSTO generierter Code

        private static void ApplicationObject_Quit()
        {
            try
            {
                if (System.IO.Directory.Exists(Utils.GetTempPath()))
                {
                    System.IO.Directory.Delete(Utils.GetTempPath(), true);
                }
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Factory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            _moneyConverter = new MoneyConverter();
            _exchangeRateTimer = new System.Windows.Forms.Timer();
            missing = Type.Missing;
            Globals.Factory = factory;
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = GetHostItem<Microsoft.Office.Interop.Outlook.Application>(
                typeof(Microsoft.Office.Interop.Outlook.Application),
                "Application");
            global::com.renranex.MoneyMessage.OutlookAddin.Globals.ThisAddIn = this;
            global::System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }


        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
                return;
            if (this.DataHost.IsCacheInitialized)
                this.DataHost.FillCachedData(this);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        /// <summary>
        /// Startet das Zwischenspeichern von benannten Daten ausgehend von einem Stammobjekt auf oberster Ebene.
        /// Die Daten werden zwischengespeichert, damit sie auch gebunden werden können, wenn die Anwendung offline ist.
        /// </summary>
        /// <param name="MemberName">Der Name der Eigenschaft oder der Domain, die zwischengespeichert werden soll.</param>
        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(System.String MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        /// <summary>
        /// Endet das Zwischenspeichern von benannten Daten, die ausgehend von einem Stammobjekt auf oberster Ebene aufgerufen werden.
        /// Beendet die Zwischenspeicherung von Daten, für die <see cref="StartCaching"/> aufgerufen wurde.
        /// </summary>
        /// <param name="MemberName">Der Name der Eigenschaft oder der Domain, für die die Zwischenspeicherung beendet werden soll.</param>
        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(System.String MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        /// <summary>
        /// Bestimmt anhand des zwischengespeicherten Werts, ob für die Eigenschaft oder Domain ein Abruf erfolgen soll.
        /// </summary>
        /// <param name="MemberName">Der Name der Eigenschaft oder der Domain im zwischengespeicherten Datenbestand.</param>
        /// <returns><c>true</c>, wenn der Wert zwischengespeichert wird, andernfalls <c>false</c>.</returns>
        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.Boolean IsCached(System.String MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.CustomTaskPanes = ((Microsoft.Office.Tools.Factory)(global::com.renranex.MoneyMessage.OutlookAddin.Globals.Factory)).CreateCustomTaskPaneCollection(((global::System.IServiceProvider)(null)), ((Microsoft.Office.Tools.IHostItemProvider)(null)), "CustomTaskPanes", "CustomTaskPanes", this);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        /// <summary>
        /// Bestimmt, ob für die Eigenschaft oder Domain ein Aktualisierung erforderlich ist oder ob das zwischengespeicherte Ergebnis verwendet werden kann.
        /// </summary>
        /// <param name="MemberName">Der Name der Eigenschaft oder der Domain im zwischengespeicherten Datenbestand.</param>
        /// <returns><c>true</c>, wenn eine Aktualisierung erforderlich ist, andernfalls <c>false</c>.</returns>
        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.Boolean NeedsFill(System.String MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            ((System.IDisposable)(this.CustomTaskPanes)).Dispose();
            base.OnShutdown();
        }
        #endregion
    }
}
