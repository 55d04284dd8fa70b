/*
 * Pairs a key with display text; combo boxes show Text through ToString.
 */
namespace com.renranex.MoneyMessage.OutlookAddin {
	public class ComboBoxItem {
		public string Key { get; set; }
		public string Text { get; set; }

		public override string ToString() {
			return Text;
		}
	}
}
