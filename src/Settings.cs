/*
 * Edits the settings of an existing account and also shows its XRP Tip Bot balance. Empty display
 * name and mail fall back to the user's name and SMTP address. Save checks the sender mail first,
 * then reloads the config and sends the settings through ServiceApi. The form closes only when
 * ShowOnError returns true.
 */
using System;
using System.Net.Mail;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;

namespace com.renranex.MoneyMessage.OutlookAddin {
	internal partial class Settings : AccountSettingForm {
		private readonly Config _config;
		private readonly MoneyConverter _moneyConverter;

		/// <summary>
		/// The user's name and SMTP address stand in for a display name and sender mail the
		/// account does not have yet.
		/// </summary>
		public Settings(Config config, Account account, MoneyConverter moneyConverter, string userName, string smtpAddress) {
			_config = config ?? throw new ArgumentNullException(nameof(config));
			_moneyConverter = moneyConverter ?? throw new ArgumentNullException(nameof(moneyConverter));
			InitializeComponent();
			txtDisplayName.Text = string.IsNullOrEmpty(account.DisplayName) ? userName : account.DisplayName;
			txtMail.Text = string.IsNullOrEmpty(account.MailAddress) ? smtpAddress : account.MailAddress;
			txtToken.Text = account.XrpTipBot.ExternalToken;
			MoneyInput.Fill(txtAmount, cboCurrency, account.DefaultAmount);
			lblBalanceValue.Text = Utils.ToString(account.XrpTipBot.Balance);
		}

		protected override bool Save(AccountSetting setting) {
			if (!IsMailValid(setting.SenderMail)) {
				ApplicationMessageBox.Show(Res.Settings_MailInvalid);
				return false;
			}

			// Load runs on every save, just before the ServiceApi is built, rather than once when
			// the form opens.
			_config.Load();
			new ServiceApi(_config, _moneyConverter).SetAccountSetting(setting.ToDictionary(), out var error);
			return ApplicationMessageBox.ShowOnError(error);
		}

		private static bool IsMailValid(string text) {
			try {
				return new MailAddress(text).Address == text;
			} catch (Exception ex) when (ex is FormatException || ex is ArgumentException) {
				return false;
			}
		}
	}
}
