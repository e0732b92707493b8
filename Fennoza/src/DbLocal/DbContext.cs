/*
 * Keeps the signed-in user in a local SQLite database whose path the platform supplies. Each
 * instance opens its own connection and makes sure the user table exists.
 */
using Fennoza.Dependency;
using Fennoza.Models;
using SQLite;
using Xamarin.Forms;

namespace Fennoza.DbLocal
{
    public class DbContext
    {
        readonly SQLiteConnection db;

        public DbContext()
        {
            db = new SQLiteConnection(DependencyService.Get<IFilePath>().GetPath());
            db.CreateTable<UsuarioModel>();
        }

        public UsuarioModel GetUsuario()
        {
            // Null when nobody is stored, which the App constructor reads as signed out.
            return db.Table<UsuarioModel>().FirstOrDefault();
        }

        // Only one user is signed in at a time.
        public void SaveUsuario(UsuarioModel usuario)
        {
            db.DeleteAll<UsuarioModel>();
            db.Insert(usuario);
        }

        public void DeleteUsuario()
        {
            db.DeleteAll<UsuarioModel>();
        }
    }
}
