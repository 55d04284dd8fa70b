/*
 * Asks for one tip amount, prefilled from the account's default amount and currency; OK closes the
 * dialog only once the amount parses, and Selected then holds it.
 */
using System;
using System.Windows.Forms;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;

namespace com.renranex.MoneyMessage.OutlookAddin {
	internal partial class AppendSpecificAmount : Form {
		public AppendSpecificAmount(Account account) {
			InitializeComponent();
			MoneyInput.Fill(txtAmount, cboCurrency, account.DefaultAmount);
		}

		public Money Selected { get; private set; }

		private void btnOk_Click(object sender, EventArgs e) {
			Selected = MoneyInput.Read(txtAmount, cboCurrency);
			if (Selected != null) {
				DialogResult = DialogResult.OK;
			}
		}
	}
}
