// Stand-in for CSLA .NET (Csla.Data): ConnectionManager, which hands out a connection for a named connection string
// from the application's configuration; written from its callers. With no such connection string (no database here),
// the connection is left unopened and a command run on it fails.
using System;
using System.Configuration;
using System.Data;

namespace Csla.Data
{
    public class ConnectionManager<C> : IDisposable where C : IDbConnection, new()
    {
        private ConnectionManager(string name)
        {
            Connection = new C();
            var setting = ConfigurationManager.ConnectionStrings[name];
            if (setting != null)
            {
                Connection.ConnectionString = setting.ConnectionString;
                Connection.Open();
            }
        }

        public C Connection { get; }

        public static ConnectionManager<C> GetManager(string databaseName) => new ConnectionManager<C>(databaseName);

        public void Dispose() => Connection.Dispose();
    }
}
