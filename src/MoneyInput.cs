using System;
using System.Windows.Forms;
using com.renranex.MoneyMessage.Common;

namespace com.renranex.MoneyMessage.OutlookAddin {
	/// <summary>
	/// The amount box and currency list that the forms share.
	/// </summary>
	internal static class MoneyInput {
		private static readonly Currency[] Currencies = { Currency.Xrp, Currency.Usd, Currency.Eur };

		public static void Fill(TextBox amount, ComboBox currency, Money value) {
			foreach (var c in Currencies) {
				currency.Items.Add(new ComboBoxItem { Key = c.Iso, Text = c.Iso });
			}

			currency.SelectedIndex = Math.Max(0, Array.FindIndex(Currencies, c => c.Iso == value.Currency));
			amount.Text = value.Amount.ToString();
		}

		/// <summary>
		/// Returns null, and puts the focus on the amount, when it is not a number.
		/// </summary>
		public static Money Read(TextBox amount, ComboBox currency) {
			if (decimal.TryParse(amount.Text, out var value)) {
				return new Money(value, ((ComboBoxItem)currency.SelectedItem).Key);
			}

			amount.Focus();
			amount.SelectAll();
			return null;
		}
	}
}
