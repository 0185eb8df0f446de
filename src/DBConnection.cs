/*
 * Creates a new, unopened SQL Server connection from a connection string in the web configuration;
 * callers open and dispose it.
 */
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Configuration;

namespace GARTETEC.UserQuery.Biz
{
    public class DBConnection
    {
        public DBConnection()
        {

        }

        public static SqlConnection GetConnection()
        {
            // A missing configuration entry makes the indexer return null, so this throws
            // NullReferenceException.
            return new SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["DBTQBXConnectionString"].ConnectionString);
        }
    }
}
