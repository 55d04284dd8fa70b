/*
 * Keeps the API key in an encrypted JSON file under the user's roaming application data folder,
 * with the current Outlook user's entry ID as the encryption secret. Load does nothing when the
 * file is absent. Save merges into any existing JSON, so other properties in the file are kept.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.renranex.MoneyMessage.OutlookAddin {
	public class Config {
		private readonly Recipient _currentUser;
		public string ApiKey { get; set; }
		public DisplayTexts DisplayText { get; } = new DisplayTexts();

		public Config(Recipient currentUser) {
			_currentUser = currentUser ?? throw new ArgumentNullException(nameof(currentUser));
		}

		public void Load() {
			if (!Exists()) {
				return;
			}

			var content = ReadFile();
			// Decryption succeeds only for the same Outlook user who saved the file, because the
			// secret is that user's entry ID.
			ApiKey = StringCipher.Decrypt(content["ApiKey"].ToString(), GetSecret());
		}

		private string GetSecret() {
			// Encrypt api key with outlooks user entry id.
			return _currentUser.EntryID;
		}

		private static JObject ReadFile() {
			return JObject.Parse(File.ReadAllText(GetFilePath()));
		}

		public void Save() {
			var json = new JObject();
			if (Exists()) {
				json = ReadFile();
			}

			json["ApiKey"] = StringCipher.Encrypt(ApiKey, GetSecret());

			// The folder may not exist on the first save, and WriteAllText cannot create it.
			if (!Directory.Exists(GetFolderPath())) {
				Directory.CreateDirectory(GetFolderPath());
			}

			File.WriteAllText(GetFilePath(), json.ToString(Formatting.Indented));
		}

		public bool Exists() {
			return File.Exists(GetFilePath());
		}

		private static string GetFolderPath() {
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MoneyMessage");
		}

		private static string GetFilePath() {
			return Path.Combine(GetFolderPath(), "config.json");
		}

		public class DisplayTexts {
			/// <summary>
			/// The product's name as users see it.
			/// </summary>
			public string Client => "MoneyMessage";
		}
	}
}
