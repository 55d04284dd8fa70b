/*
 * Supplies the Outlook mail-compose ribbon for tipping. Outlook calls GetCustomUI for the XML and
 * Ribbon_Load to hand over the ribbon, then calls the Get callbacks for images, labels and
 * tooltips, and the On callbacks when a control is clicked. Tooltips read the account last passed
 * to SetAccount and convert amounts through the shared MoneyConverter when it holds the needed
 * rate. Clicks only raise the matching .NET events, so the work is done by whoever subscribes.
 */
using System;
using System.Drawing;
using com.renranex.MoneyMessage.Common;
using com.renranex.MoneyMessage.OutlookAddin.CurrencyExchange;
using com.renranex.MoneyMessage.OutlookAddin.Properties;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;
using Microsoft.Office.Core;

namespace com.renranex.MoneyMessage.OutlookAddin {
	[System.Runtime.InteropServices.ComVisible(true)]
	public class AppendRibbonButton : IRibbonExtensibility {
		/// <summary>
		/// Null until Outlook calls Ribbon_Load; SetAccount allows for that, but RefreshRibbonView
		/// requires it to be set.
		/// </summary>
		IRibbonUI _ribbon;
		/// <summary>
		/// May be null, in which case tooltips fall back to Account.DefaultMoney and the
		/// balance-unknown text.
		/// </summary>
		Account _accountOrDefault;
		private readonly MoneyConverter _moneyConverter;
		private EventHandler<EventArgs> _tipClicked;
		private EventHandler<EventArgs> _tipSpecificAmountClicked;
		private EventHandler<EventArgs> _openSettingsClicked;
		
		internal Config Config { get; set; }

		internal AppendRibbonButton(MoneyConverter moneyConverter) {
			_moneyConverter = moneyConverter ?? throw new ArgumentNullException(nameof(moneyConverter));
		}

		public string GetCustomUI(string ribbonId) {
			// Only the mail compose inspector gets this ribbon; an empty string gives every other
			// window no custom UI.
			if (ribbonId != "Microsoft.Outlook.Mail.Compose") {
				return string.Empty;
			}

			return ResourceReader.ReadText("com.renranex.MoneyMessage.OutlookAddin.AppendRibbonButton.xml");
		}

		public void Ribbon_Load(IRibbonUI ribbonUi) {
			_ribbon = ribbonUi;
		}

		public Bitmap GetImage(IRibbonControl control) {
			switch (control.Id) {
				case "cmdAppendTip":
				case "cmdTipSpecificAmount":
					return Resources.ProductIcon.ToBitmap();
				case "cmdSettings":
					return Resources.Settings.ToBitmap();
			}

			return null;
		}

		public string GetLabel(IRibbonControl control) {
			switch (control.Id) {
				case "moneyMessageGroup":
					return "MoneyMessage";
				default:
					return null;
			}
		}

		public string GetScreentip(IRibbonControl control) {
			switch (control.Id) {
				case "cmdAppendTip":
					// For an XRP default amount with an XRP/USD rate loaded, the tip reads as the
					// amount followed by the approximate USD value in parentheses.
					return Res.cmdAppendTip_ScreenTip + " " + GetFormattedWithSuffix(GetAccountDefaultAmountOrFallback());
				case "cmdSettings":
					return Res.cmdSettings_ScreenTip;
				default:
					return null;
			}
		}

		private Money GetAccountDefaultAmountOrFallback() {
			return _accountOrDefault?.DefaultAmount ?? Account.DefaultMoney;
		}

		private string GetFormattedWithSuffix(Money amount) {
			// The USD hint is added only for XRP amounts, and only when the converter holds the
			// XRP/USD pair, so no conversion is attempted without a rate.
			if (amount.Currency == Currency.Xrp.Iso && _moneyConverter.Contains(CurrencyPair.XrpUsd)) {
				var inUsd = _moneyConverter.Convert(amount, Currency.Usd);
				return amount.DisplayText + " (" + GetFormattedApprox(inUsd) + ")";
			}

			return amount.DisplayText;
		}

		/// <summary>
		/// Shows a balance in the currency of the account's default amount: it is shown unchanged
		/// if the currencies match or no rate for that pair is loaded, and otherwise converted and
		/// prefixed with a tilde.
		/// </summary>
		private string GetFormatted(Money amount) {
			var m = GetAccountDefaultAmountOrFallback();
			var currencyDefault = Currency.From(m.Currency);
			var pair = new CurrencyPair(Currency.From(amount.Currency), currencyDefault);
			if (amount.Currency == m.Currency || !_moneyConverter.Contains(pair)) {
				return amount.DisplayText;
			}

			return GetFormattedApprox(_moneyConverter.Convert(amount, currencyDefault));
		}

		private string GetFormattedApprox(Money amount) {
			return "~" + amount.DisplayText;
		}

		public string GetSupertip(IRibbonControl control) {
			switch (control.Id) {
				case "cmdAppendTip":
					var balance = Res.cmdAppendTip_BalanceUnknown;
					// Only the first balance entry is shown; an empty balance array keeps the
					// unknown text.
					if (_accountOrDefault != null && _accountOrDefault.XrpTipBot.Balance.Length != 0) {
						balance = GetFormatted(_accountOrDefault.XrpTipBot.Balance[0]);
					}
					return string.Format(Res.cmdAppendTip_SuperTip, balance);
			}

			return null;
		}

		public void RefreshRibbonView() {
			_ribbon.Invalidate();
		}

		internal void SetAccount(Account account) {
			_accountOrDefault = account;
			// Invalidate makes Outlook query every callback again so tooltips reflect the new
			// account; it is skipped before Ribbon_Load.
			_ribbon?.Invalidate();
		}

		public void OnSplitButtonClicked(IRibbonControl control) {
			OnTipClicked(EventArgs.Empty);
		}

		public event EventHandler<EventArgs> TipClicked {
			add => _tipClicked += value;
			remove => _tipClicked -= value;
		}

		/// <summary>
		/// A null subscriber list makes this a no-op; being virtual, a subclass can override it.
		/// </summary>
		protected virtual void OnTipClicked(EventArgs e) {
			_tipClicked?.Invoke(this, e);
		}
		
		/// <summary>
		/// Ribbon callback; the overload that takes EventArgs raises the event.
		/// </summary>
		public void OnTipSpecificAmountClicked(IRibbonControl control) {
			OnTipSpecificAmountClicked(EventArgs.Empty);
		}

		public event EventHandler<EventArgs> TipSpecificAmountClicked {
			add => _tipSpecificAmountClicked += value;
			remove => _tipSpecificAmountClicked -= value;
		}

		protected virtual void OnTipSpecificAmountClicked(EventArgs e) {
			_tipSpecificAmountClicked?.Invoke(this, e);
		}

		public void OnSettingsClicked(IRibbonControl control) {
			OnOpenSettingsClicked(EventArgs.Empty);
		}

		public event EventHandler<EventArgs> OpenSettingsClicked {
			add => _openSettingsClicked += value;
			remove => _openSettingsClicked -= value;
		}

		protected virtual void OnOpenSettingsClicked(EventArgs e) {
			_openSettingsClicked?.Invoke(this, e);
		}
	}
}
