/*
 * Database connection parameters, set either through the full constructor or through the
 * parameterless constructor plus setters. The full constructor's optional arguments supply port,
 * user, password and an empty AppDataBase, while the other path leaves those null. MultiDataBase
 * starts true on both paths, so false only comes from an explicit argument or assignment.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class ConnectionSettings
    {
        public ConnectionSettings(string server, string authDatabase, bool multiDataBase = true,
            string appDataBase = "", string port = "5432", string user = "postgres", string password = "YOUR_DB_PASSWORD")
        {
            Server = server;
            AuthDataBase = authDatabase;
            MultiDataBase = multiDataBase;
            AppDataBase = appDataBase;
            Port = port;
            User = user;
            Password = password;
        }

        public ConnectionSettings()
        {
            MultiDataBase = true;
        }

        public string AuthDataBase { get; set; }
        public string Server { get; set; }
        public string Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string AppDataBase { get; set; }
        public bool MultiDataBase { get; set; }
    }
}
