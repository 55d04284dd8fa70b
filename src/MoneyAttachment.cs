/*
 * Attaches payment files to an Outlook mail item and reads them back. Create writes a JSON file to
 * the temp folder, adds the info text to the mail once, then attaches the file. List scans the
 * attachments by extension and parses the matching copies from the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using com.renranex.MoneyMessage.Common;
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin {
	public class MoneyAttachment {
		static readonly string AttachmentExtension = ".mmi";
		private readonly MailItem _mail;

		public MoneyAttachment(MailItem mail) {
			_mail = mail ?? throw new ArgumentNullException(nameof(mail));
		}

		public void Create(string receiverMail, Money amount) {
			if (!Directory.Exists(Utils.GetTempPath())) {
				Directory.CreateDirectory(Utils.GetTempPath());
			}

			var appender = new MailTextAppender(_mail);
			if (!appender.ExistsInfo()) {
				appender.AppendInfo();
			}

			var displayName = $"{amount.Amount} {amount.Currency} {receiverMail}";
			// The GUID keeps each name unique, so FileMode.CreateNew does not fail on repeated
			// tips with the same amount and receiver.
			var fileName = $"{displayName} {Guid.NewGuid():N}{AttachmentExtension}";
			var path = Path.Combine(Utils.GetTempPath(), fileName);
			using (var fs = new FileStream(path, FileMode.CreateNew)) {
				using (var sw = new StreamWriter(fs)) {
					var f = new MoneyFile(amount, receiverMail);
					sw.Write(f.ToJson());
					sw.Flush();
				}
			}

			_mail.Attachments.Add(path, OlAttachmentType.olByValue, 1, displayName);
		}

		public MoneyFile[] List() {
			var ret = new List<MoneyFile>();
			// Outlook collections are 1-based, so the loop runs from 1 to Count; each attachment
			// is a COM object and is released in finally, even when it is skipped.
			for (var i = 1; i <= _mail.Attachments.Count; i++) {
				var a = _mail.Attachments[i];
				try {
					if (!string.Equals(Path.GetExtension(a.FileName), AttachmentExtension, StringComparison.OrdinalIgnoreCase)) {
						continue;
					}

					// Content is read from the temp folder by file name, so only files still
					// present there can be parsed.
					var content = File.ReadAllText(Path.Combine(Utils.GetTempPath(), a.FileName));
					ret.Add(MoneyFile.Parse(content));
				} finally {
					if (Marshal.IsComObject(a)) Marshal.ReleaseComObject(a);
				}
			}

			return ret.ToArray();
		}
	}
}
