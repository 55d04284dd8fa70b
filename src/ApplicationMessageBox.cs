/*
 * Shows messages in a box titled with the add-in name, and turns error outcomes into a boolean
 * success flag for callers.
 */
using System.Windows.Forms;
using com.renranex.MoneyMessage.OutlookAddin.WebServiceApi;
using NLog;

namespace com.renranex.MoneyMessage.OutlookAddin {
	internal static class ApplicationMessageBox {
		public static void Show(string msg, MessageBoxIcon icon = MessageBoxIcon.Asterisk) {
			MessageBox.Show(msg, "MoneyMessage", MessageBoxButtons.OK, icon);
		}

		/// <summary>
		/// Always returns false so a caller can return the result directly as a failure.
		/// </summary>
		public static bool ShowAndLog(System.Exception ex) {
			LogManager.GetCurrentClassLogger().Error(ex, ex.Message);
			MessageBox.Show(ex.Message, "MoneyMessage", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>
		/// Null means no error and yields true; otherwise the message is shown and the result is
		/// false.
		/// </summary>
		public static bool ShowOnError(ErrorResponse error) {
			if (error == null) {
				return true;
			}

			MessageBox.Show(error.Message, "MoneyMessage", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}
}
