namespace com.renranex.MoneyMessage.OutlookAddin {
	partial class RecipientSelection {
		private void InitializeComponent() {
			this.lblRecipient = new System.Windows.Forms.Label();
			this.cboRecipient = new System.Windows.Forms.ComboBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblRecipient.AutoSize = true;
			this.lblRecipient.Location = new System.Drawing.Point(12, 15);
			this.lblRecipient.Name = "lblRecipient";
			this.lblRecipient.Text = "Tip for";
			this.cboRecipient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRecipient.Location = new System.Drawing.Point(90, 12);
			this.cboRecipient.Name = "cboRecipient";
			this.cboRecipient.Size = new System.Drawing.Size(260, 21);
			this.btnOk.Location = new System.Drawing.Point(194, 50);
			this.btnOk.Name = "btnOk";
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(275, 50);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(364, 85);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblRecipient, this.cboRecipient, this.btnOk, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecipientSelection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose the recipient";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblRecipient;
		private System.Windows.Forms.ComboBox cboRecipient;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
	}
}
