namespace BradaVan.Desktop.Dialogs
{
    public enum DialogIcon
    {
        Information,
        Question,
        Warning,
        Error,
        Shield
    }
}
