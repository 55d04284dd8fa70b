namespace com.renranex.MoneyMessage.OutlookAddin {
	partial class CreateAccount {
		private void InitializeComponent() {
			this.SuspendLayout();
			this.Name = "CreateAccount";
			this.Text = "Create your MoneyMessage account";
			this.ResumeLayout(false);
		}
	}
}
