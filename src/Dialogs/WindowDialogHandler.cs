/*
 * Hosts each dialog in a new DialogWindow owned by the window given at construction.
 */
using Avalonia.Controls;

namespace BradaVan.Desktop.Dialogs;

public class WindowDialogHandler: IDialogHandler
{
	private readonly Window window;

	public WindowDialogHandler(Window window)
	{
		this.window = window;
	}

	public IDialogHost CreateHostForDialog(Dialog dialog)
		=> new DialogWindow(dialog, window);
}
