/*
 * XAML markup extension that derives a localization key from the target's type name, the target
 * property and an optional message, and returns a binding to a LocalizedMessage fed by the "I18n"
 * resource. ProvideValue records the target and property first, since the key depends on them. For
 * targets that are not styled elements it also picks an anchor from the XAML parent stack to
 * supply resources.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.XamlIl.Runtime;

namespace BradaVan.Desktop
{
	/// <summary>
	/// XAML markup extension that binds a localized message looked up through the "I18n" resource,
	/// so it follows resource changes.
	/// </summary>
	public class I18nExtension
	{
		public const string I18nResourceKey = "I18n";

		[ConstructorArgument("message")] public string? Message { get; }
		/// <summary>
		/// Held weakly so the extension does not keep the target alive; once it is collected, the
		/// key falls back to the message alone.
		/// </summary>
		private WeakReference<AvaloniaObject>? targetObject;
		private AvaloniaProperty? targetProperty;
		private object? anchor;

		public I18nExtension() => Message = null;

		public I18nExtension(string message) => Message = message;

		public IBinding ProvideValue(IServiceProvider serviceProvider)
		{
			if (serviceProvider.GetService(typeof(IProvideValueTarget)) is not IProvideValueTarget provider)
			{
				throw new InvalidOperationException("IProvideValueTarget not found");
			}

			targetProperty = provider.TargetProperty as AvaloniaProperty;
			if (provider.TargetObject is not AvaloniaObject targetObj)
			{
				throw new ArgumentException("Invalid target object");
			}

			targetObject = new WeakReference<AvaloniaObject>(targetObj);
			// Other objects get the nearest parent styled element, resource provider or resource
			// host, tried in that order.
			if (targetObj is not StyledElement)
			{
				anchor = GetFirstParent<StyledElement>(serviceProvider)
				         ?? (object?)GetFirstParent<IResourceProvider>(serviceProvider)
				         ?? GetFirstParent<IResourceHost>(serviceProvider);
			}
			return Initiate(targetObj).ToBinding();
		}

		private LocalizedMessage Initiate(AvaloniaObject target)
		{
			// The target's own resource host wins, then the anchor as a host, then the anchor as a
			// provider; with none of them the observable stays null.
			var resourceHost = target as IResourceHost ?? this.anchor as IResourceHost;
			IObservable<object?>? resourceObservable = null;
			if (resourceHost != null)
			{
				resourceObservable = resourceHost.GetResourceObservable(I18nResourceKey);
			}
			else if (this.anchor is IResourceProvider provider)
			{
				resourceObservable = provider.GetResourceObservable(I18nResourceKey);
			}
			return new LocalizedMessage(resourceObservable, null, GetMessageKey());
		}

		private string GetMessageKey()
		{
			// Without a live target and property, the key is the message, or an empty string when
			// there is none.
			if (targetObject == null || targetProperty == null
			                         || !targetObject.TryGetTarget(out var target)) {
				return Message ?? "";
			}
			if (!string.IsNullOrEmpty(Message))
			{
				// For a Button's Content with message "Save" the key is "Button.Save"; for a
				// TextBlock's Text with message "Hint" it is "TextBlock.Text.Hint".
				return targetProperty.Name == "Content"
					? $"{target.GetType().Name}.{Message}"
					: $"{target.GetType().Name}.{targetProperty.Name}.{Message}";
			}
			// Without a message, a TextBlock's Text property gives "TextBlock.Text".
			return $"{target.GetType().Name}.{targetProperty.Name}";
		}

		/// <summary>
		/// Throws when the service provider has no parent stack; otherwise returns the first parent
		/// of type T in the stack's enumeration order, or null.
		/// </summary>
		private T? GetFirstParent<T>(IServiceProvider ctx) where T : class
		{
			var parentStackProvider = ctx.GetService(typeof(IAvaloniaXamlIlParentStackProvider))
				   as IAvaloniaXamlIlParentStackProvider;
			if (parentStackProvider == null)
			{
				throw new InvalidOperationException("IAvaloniaXamlIlParentStackProvider not found");
			}

			return parentStackProvider.Parents.OfType<T>().FirstOrDefault();
		}
	}

}
