/*
 * Fallback handler: one shared instance that gives every dialog its own ownerless DialogWindow,
 * centred on screen.
 */
using BradaVan.Desktop.Controls;

namespace BradaVan.Desktop.Dialogs
{
    public class GlobalDialogHandler : IDialogHandler
    {
        public static GlobalDialogHandler Instance { get; } = new GlobalDialogHandler();

        private GlobalDialogHandler() { }
        
        public IDialogHost CreateHostForDialog(Dialog dialog)
        {
            return new DialogWindow(dialog);
        }
    }
}
