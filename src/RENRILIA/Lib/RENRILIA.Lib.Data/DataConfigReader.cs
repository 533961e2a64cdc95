using System.Data.Odbc;
using System.IO;

namespace RENRILIA.Lib.Data
{
    /// <summary>
    /// Reads a data config (such as a task list) from its source.
    /// </summary>
    public class DataConfigReader
    {
        /// <summary>
        /// Source type: File.
        /// </summary>
        private const string FILE_SOURCE = "File";

        /// <summary>
        /// Source type: Database.
        /// </summary>
        private const string DATABASE_SOURCE = "Database";

        /// <summary>
        /// Source type (File or Database).
        /// </summary>
        public string SourceType { get; set; }

        /// <summary>
        /// ODBC connection string of a database source.
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// Table of a database source.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Key column of a database source.
        /// </summary>
        public string KeyColumnName { get; set; }

        /// <summary>
        /// Key value of a database source.
        /// </summary>
        public string KeyValue { get; set; }

        /// <summary>
        /// Column holding the config of a database source.
        /// </summary>
        public string SrcColumnName { get; set; }

        /// <summary>
        /// Folder of a file source.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Loads a data config.
        /// </summary>
        /// <param name="name">Config name (file name for a file source).</param>
        /// <returns>Config text, or null if not found.</returns>
        public object LoadDataConfig(string name)
        {
            // The comparison is ordinal and case-sensitive, so "file" or "database" matches
            // neither source and the method returns null.
            if (SourceType == FILE_SOURCE)
            {
                // Path.Combine returns name unchanged when name is rooted, and Path is then
                // ignored.
                string file = System.IO.Path.Combine(Path, name);
                // A missing file gives null, the same result as an unknown source type, rather
                // than an exception.
                return File.Exists(file) ? File.ReadAllText(file) : null;
            }
            if (SourceType == DATABASE_SOURCE)
            {
                using (OdbcConnection connection = new OdbcConnection(DataSource))
                using (OdbcCommand command = new OdbcCommand(
                    "SELECT " + SrcColumnName + " FROM " + TableName + " WHERE " + KeyColumnName + " = ?", connection))
                {
                    // ODBC parameters are positional, so KeyValue fills the single "?" placeholder
                    // and the name "key" is never matched.
                    command.Parameters.AddWithValue("key", KeyValue);
                    connection.Open();
                    // ExecuteScalar gives the first column of the first row, null when no row
                    // matches, and DBNull.Value when that column is NULL.
                    return command.ExecuteScalar();
                }
            }
            // Reached for any other SourceType, including null.
            return null;
        }
    }
}
