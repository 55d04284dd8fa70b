namespace com.renranex.MoneyMessage.OutlookAddin {
	partial class Settings {
		private void InitializeComponent() {
			this.lblBalance = new System.Windows.Forms.Label();
			this.lblBalanceValue = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.lblBalance.AutoSize = true;
			this.lblBalance.Location = new System.Drawing.Point(12, 135);
			this.lblBalance.Name = "lblBalance";
			this.lblBalance.Text = "Balance";
			this.lblBalanceValue.AutoSize = true;
			this.lblBalanceValue.Location = new System.Drawing.Point(147, 135);
			this.lblBalanceValue.Name = "lblBalanceValue";
			this.Controls.Add(this.lblBalance);
			this.Controls.Add(this.lblBalanceValue);
			this.Name = "Settings";
			this.Text = "MoneyMessage settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblBalance;
		private System.Windows.Forms.Label lblBalanceValue;
	}
}
