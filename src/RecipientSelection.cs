/*
 * Lists a mail's recipients by name and SMTP address and, on OK, gives back the chosen Recipient
 * object.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin {
	internal partial class RecipientSelection : Form {
		private readonly Recipients _recipients;

		public RecipientSelection(Recipients recipients) {
			_recipients = recipients ?? throw new ArgumentNullException(nameof(recipients));
			InitializeComponent();
			// Outlook counts recipients from 1; the key keeps that index.
			for (var i = 1; i <= recipients.Count; i++) {
				cboRecipient.Items.Add(new ComboBoxItem { Key = i.ToString(), Text = $"{recipients[i].Name} <{Utils.GetSmtpAddress(recipients[i])}>" });
			}

			// Preselects the first recipient; with no recipients the list is empty and this
			// assignment throws.
			cboRecipient.SelectedIndex = 0;
		}

		public Recipient Selected { get; private set; }

		private void btnOk_Click(object sender, EventArgs e) {
			Selected = _recipients[int.Parse(((ComboBoxItem)cboRecipient.SelectedItem).Key)];
			DialogResult = DialogResult.OK;
		}
	}
}
