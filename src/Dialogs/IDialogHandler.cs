namespace BradaVan.Desktop.Dialogs
{
    /// <summary>
    /// Creates the host that shows a dialog.
    /// </summary>
    public interface IDialogHandler
    {
        IDialogHost CreateHostForDialog(Dialog dialog);
    }
}
