using System;
using System.Reactive.Linq;

namespace BradaVan
{
	/// <summary>
	/// The text of a message key, pushed anew each time the I18n resource it follows is replaced.
	/// </summary>
	public class LocalizedMessage : IObservable<object?>
	{
		private readonly IObservable<object?> i18n;
		private readonly I18nManager? fallback;
		private readonly string key;
		private readonly object[] format;

		/// <param name="i18n">The I18nManager values to follow; null shows the key.</param>
		/// <param name="fallback">Used while the followed value is not an I18nManager.</param>
		public LocalizedMessage(IObservable<object?>? i18n, I18nManager? fallback, string key, params object[] format)
		{
			// Never completes, as bindings end with their source.
			this.i18n = i18n ?? Observable.Never<object?>().StartWith((object?)null);
			this.fallback = fallback;
			this.key = key;
			this.format = format;
		}

		public LocalizedMessage(I18nManager i18n, string key, params object[] format) : this(null, i18n, key, format) { }

		public IDisposable Subscribe(IObserver<object?> observer) =>
			i18n.Select(value => (object?)((value as I18nManager ?? fallback)?.Localize(key, format) ?? key))
				.DistinctUntilChanged()
				.Subscribe(observer);
	}
}
