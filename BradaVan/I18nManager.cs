using System.Collections.Generic;
using System.Globalization;

namespace BradaVan
{
	/// <summary>
	/// Holds the messages of one language by key, such as "Dialog.Title.Info".
	/// </summary>
	public class I18nManager
	{
		private readonly IDictionary<string, string> messages;

		public CultureInfo Culture { get; }

		public I18nManager(IDictionary<string, string> messages, CultureInfo? culture = null)
		{
			this.messages = messages;
			Culture = culture ?? CultureInfo.CurrentUICulture;
		}

		/// <summary>
		/// Gets the message of a key; a missing key comes back as the key itself.
		/// </summary>
		public string Localize(string key, params object[] format)
		{
			string message = messages.TryGetValue(key, out var value) ? value : key;
			return format.Length == 0 ? message : string.Format(Culture, message, format);
		}

		/// <summary>
		/// Gets a message that stays bound to this manager.
		/// </summary>
		public LocalizedMessage GetMessage(string key, params object[] format) => new(this, key, format);
	}
}
