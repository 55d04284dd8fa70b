namespace com.renranex.MoneyMessage.OutlookAddin {
	partial class AccountSettingForm {
		private void InitializeComponent() {
			this.lblDisplayName = new System.Windows.Forms.Label();
			this.txtDisplayName = new System.Windows.Forms.TextBox();
			this.lblMail = new System.Windows.Forms.Label();
			this.txtMail = new System.Windows.Forms.TextBox();
			this.lblToken = new System.Windows.Forms.Label();
			this.txtToken = new System.Windows.Forms.TextBox();
			this.lblAmount = new System.Windows.Forms.Label();
			this.txtAmount = new System.Windows.Forms.TextBox();
			this.cboCurrency = new System.Windows.Forms.ComboBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblDisplayName.AutoSize = true;
			this.lblDisplayName.Location = new System.Drawing.Point(12, 15);
			this.lblDisplayName.Name = "lblDisplayName";
			this.lblDisplayName.Text = "Display name";
			this.txtDisplayName.Location = new System.Drawing.Point(150, 12);
			this.txtDisplayName.Name = "txtDisplayName";
			this.txtDisplayName.Size = new System.Drawing.Size(220, 20);
			this.lblMail.AutoSize = true;
			this.lblMail.Location = new System.Drawing.Point(12, 45);
			this.lblMail.Name = "lblMail";
			this.lblMail.Text = "Sender mail";
			this.txtMail.Location = new System.Drawing.Point(150, 42);
			this.txtMail.Name = "txtMail";
			this.txtMail.Size = new System.Drawing.Size(220, 20);
			this.lblToken.AutoSize = true;
			this.lblToken.Location = new System.Drawing.Point(12, 75);
			this.lblToken.Name = "lblToken";
			this.lblToken.Text = "XRP Tip Bot token";
			this.txtToken.Location = new System.Drawing.Point(150, 72);
			this.txtToken.Name = "txtToken";
			this.txtToken.Size = new System.Drawing.Size(220, 20);
			this.lblAmount.AutoSize = true;
			this.lblAmount.Location = new System.Drawing.Point(12, 105);
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.Text = "Default tip";
			this.txtAmount.Location = new System.Drawing.Point(150, 102);
			this.txtAmount.Name = "txtAmount";
			this.txtAmount.Size = new System.Drawing.Size(140, 20);
			this.cboCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCurrency.Location = new System.Drawing.Point(296, 102);
			this.cboCurrency.Name = "cboCurrency";
			this.cboCurrency.Size = new System.Drawing.Size(74, 21);
			this.btnOk.Location = new System.Drawing.Point(214, 170);
			this.btnOk.Name = "btnOk";
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(295, 170);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 205);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblDisplayName, this.txtDisplayName, this.lblMail, this.txtMail, this.lblToken, this.txtToken,
				this.lblAmount, this.txtAmount, this.cboCurrency, this.btnOk, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AccountSettingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblDisplayName;
		protected System.Windows.Forms.TextBox txtDisplayName;
		private System.Windows.Forms.Label lblMail;
		protected System.Windows.Forms.TextBox txtMail;
		protected System.Windows.Forms.Label lblToken;
		protected System.Windows.Forms.TextBox txtToken;
		private System.Windows.Forms.Label lblAmount;
		protected System.Windows.Forms.TextBox txtAmount;
		protected System.Windows.Forms.ComboBox cboCurrency;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
	}
}
