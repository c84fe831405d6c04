/*
 * Hides OS-specific services behind one lazily created instance chosen by the running OS: service
 * registration, taskbar progress, hotkeys and system sounds. The internal constructor keeps
 * subclasses inside this assembly.
 */
using System;
using System.Runtime.InteropServices;
using BradaVan.Desktop.Hotkeys;
using BradaVan.Desktop.Linux;
using BradaVan.Desktop.Windows;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop
{
	public abstract class DesktopPlatform
	{
		private static DesktopPlatform? currentPlatform;
		internal static DesktopPlatform CurrentPlatform
		{
			get
			{
				// Windows is checked before Linux; on any other OS nothing is cached, so every
				// access throws PlatformNotSupportedException.
				if (currentPlatform == null)
				{
					if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
						currentPlatform = new WindowsPlatform();
					else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
						currentPlatform = new LinuxPlatform();
					else throw new PlatformNotSupportedException();
				}

				return currentPlatform;
			}
		}

		internal DesktopPlatform() { }

		/// <summary>
		/// Public entry point that forwards to the current platform's protected implementation,
		/// asynchronous by default.
		/// </summary>
		public static void PlaySound(SystemSounds sound, bool async = true) => CurrentPlatform.PlaySystemSound(sound, async);

		internal abstract void RegisterServices();
		internal abstract void SetTaskBarProgressState(IntPtr window, ProgressState state);
		internal abstract void SetTaskBarProgressValue(IntPtr window, double value);
		internal abstract void RegisterHotkey(KeyCombo combo);
		internal abstract void UnregisterHotkey(KeyCombo combo);
		protected abstract void PlaySystemSound(SystemSounds sound, bool async);
	}

}
