/*
 * Creates a new account with the service from the shared settings form. The mail field starts as
 * the user's SMTP address and the amount as Account.DefaultMoney. Save posts the settings and, on
 * success, raises AccountCreated with an account that has no payment providers yet.
 */
using System;
using com.renranex.MoneyMessage.Common.JsonRequest;
using com.renranex.MoneyMessage.OutlookAddin.Model;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;
using Newtonsoft.Json.Linq;

namespace com.renranex.MoneyMessage.OutlookAddin {
	internal partial class CreateAccount : AccountSettingForm {
		public CreateAccount(string smtpAddress) {
			InitializeComponent();
			lblToken.Text = Res.CreateAccount_Twitter;
			txtMail.Text = smtpAddress;
			MoneyInput.Fill(txtAmount, cboCurrency, Account.DefaultMoney);
		}

		/// <summary>
		/// Raised with the new account, whose Id is its API key.
		/// </summary>
		public event EventHandler<DataEventArgs<Account>> AccountCreated;

		protected override bool Save(AccountSetting setting) {
			var response = new Request().Execute($"{ServiceApi.BaseUri}/account/create/", JObject.FromObject(setting.ToDictionary()), "POST");
			if (ServiceApi.IsError(response, out var json)) {
				// On an error the form closes only if ShowOnError returns true.
				return ApplicationMessageBox.ShowOnError(ServiceApi.ToError(json));
			}

			var account = new Account(json["data"]["apikey"].ToString(), new PaymentProvider[0]) {
				DisplayName = setting.DisplayText,
				MailAddress = setting.SenderMail,
				DefaultAmount = setting.DefaultAmount
			};
			// Raised before Save returns, so handlers run while the dialog is still open.
			AccountCreated?.Invoke(this, new DataEventArgs<Account>(account));
			return true;
		}
	}
}
