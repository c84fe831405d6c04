/*
 * Builds a FileDialogFilter from a name and extensions, copying the extensions into a new list.
 */
using Avalonia.Controls;
using System.Collections.Generic;

namespace BradaVan.Desktop.Dialogs
{
    public static class FileDialogHelper
    {
        public static FileDialogFilter CreateFilter(string name, params string[] extensions)
        {
            return new FileDialogFilter
            {
                Name = name,
                Extensions = new List<string>(extensions)
            };
        }
    }
}
