/*
 * Android implementation of IFilePath, registered with the Xamarin.Forms DependencyService by the
 * assembly attribute, giving the current UI culture name and the local database file path.
 */
using System;
using Xamarin.Forms;
using System.IO;
using Fennoza.Dependency;

[assembly: Dependency(typeof(Fennoza.Droid.Dependency.FilePath))]
namespace Fennoza.Droid.Dependency
{
    public class FilePath : IFilePath
    {

        public string GetLenguages()
        {
            try
            {
                return System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            catch (Exception)
            {
                // Callers get null instead of an exception when the culture lookup fails.
                return null;
            }

        }

        public string GetPath()
        {
            try
            {
                string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The path is only built here; nothing creates or checks the file.
                return Path.Combine(docFolder, "fennoza.db3");
            }
            catch (Exception)
            {
                return null;
            }

        }
    }
}
