using System.IO;
using RokuRemote.Roku.Client;
using SQLite;

namespace RokuRemote.Sql
{
    /// <summary>
    /// Owns the app's one SQLite database in the files folder and the connection every caller
    /// shares.
    /// </summary>
    class SqlManager
    {
        private const string DatabaseFileName = "rokuremote.db3";

        public static SqlManager Instance { get; } = new SqlManager();

        private readonly object _lock = new object();
        private SQLiteConnection _connection;

        private SqlManager()
        {
        }

        /// <summary>
        /// Creates the tables that are missing; existing rows are kept.
        /// </summary>
        public void Init()
        {
            var db = Connection();
            db.CreateTable<RokuDevice>();
            db.CreateTable<WidgetDeviceObject>();
        }

        /// <summary>
        /// Opens the database on first use, with its tables, and returns the same connection
        /// afterwards.
        /// </summary>
        public SQLiteConnection Connection()
        {
            lock (_lock)
            {
                if (_connection == null)
                {
                    var folder = Android.App.Application.Context.FilesDir.AbsolutePath;
                    Directory.CreateDirectory(folder);
                    var connection = new SQLiteConnection(Path.Combine(folder, DatabaseFileName));
                    connection.CreateTable<RokuDevice>();
                    connection.CreateTable<WidgetDeviceObject>();
                    _connection = connection;
                }
                return _connection;
            }
        }
    }
}
