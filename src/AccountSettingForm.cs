using System;
using System.Windows.Forms;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;

namespace com.renranex.MoneyMessage.OutlookAddin {
	/// <summary>
	/// The fields of an AccountSetting, shared by CreateAccount and Settings; OK closes the form
	/// once Save succeeds.
	/// </summary>
	internal partial class AccountSettingForm : Form {
		public AccountSettingForm() {
			InitializeComponent();
		}

		protected virtual bool Save(AccountSetting setting) {
			return true;
		}

		private void btnOk_Click(object sender, EventArgs e) {
			var amount = MoneyInput.Read(txtAmount, cboCurrency);
			if (amount == null) {
				return;
			}

			var setting = new AccountSetting {
				DisplayText = txtDisplayName.Text,
				SenderMail = txtMail.Text,
				XrpTipBotToken = txtToken.Text,
				DefaultAmount = amount
			};
			if (Save(setting)) {
				DialogResult = DialogResult.OK;
			}
		}
	}
}
