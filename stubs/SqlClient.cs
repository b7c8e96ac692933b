// Stand-in for System.Data.SqlClient, SQL Server's client: only the members that src/ calls, handed on
// to Npgsql and a PostgreSQL server (stubs/sqlserver.sh starts it). The connection string keeps SQL
// Server's form, with its Max Pool Size and Connect Timeout. As in SqlClient, a connection holds a
// pooled server connection from Open to Close; a command reads its rows at once.
using System.Collections.Generic;
using System.Data.Common;
using Npgsql;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection
    {
        internal readonly string cadena;
        internal NpgsqlConnection abierta;

        public SqlConnection(string connectionString)
        {
            var sql = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string[] servidor = sql["Data Source"].ToString().Trim().Split(',');
            var npgsql = new NpgsqlConnectionStringBuilder
            {
                Host = servidor[0].Trim(),
                Port = servidor.Length > 1 ? int.Parse(servidor[1]) : 1433,
                Username = sql["user id"].ToString(),
                Password = sql["password"].ToString(),
                Database = sql["Initial Catalog"].ToString(),
            };
            if (sql.TryGetValue("Max Pool Size", out object maximo)) npgsql.MaxPoolSize = int.Parse(maximo.ToString());
            if (sql.TryGetValue("Connect Timeout", out object espera)) npgsql.Timeout = int.Parse(espera.ToString());
            cadena = npgsql.ConnectionString;
        }

        /// <summary>
        /// Calling Open on a connection that is already open opens a second server connection and
        /// keeps only that one, whereas SqlClient throws InvalidOperationException.
        /// </summary>
        public void Open() => abierta = Abrir();

        public void Close()
        {
            abierta?.Dispose();
            abierta = null;
        }

        public SqlCommand CreateCommand() => new SqlCommand(null, this);

        internal NpgsqlConnection Abrir()
        {
            var con = new NpgsqlConnection(cadena);
            try { con.Open(); }
            catch (NpgsqlException e) { con.Dispose(); throw new SqlException(e.Message, e); }
            return con;
        }
    }

    public sealed class SqlCommand
    {
        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public object ExecuteScalar()
        {
            var filas = Ejecutar();
            return filas.Count > 0 ? filas[0][0] : null;
        }

        public SqlDataReader ExecuteReader() => new SqlDataReader(Ejecutar());

        List<object[]> Ejecutar()
        {
            if (Connection == null) throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            if (Connection.abierta == null) throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            using var cmd = new NpgsqlCommand(CommandText, Connection.abierta);
            foreach (var p in Parameters.valores) cmd.Parameters.AddWithValue(p.Key, p.Value);
            var filas = new List<object[]>();
            try
            {
                using var lector = cmd.ExecuteReader();
                while (lector.Read())
                {
                    var fila = new object[lector.FieldCount];
                    lector.GetValues(fila);
                    filas.Add(fila);
                }
            }
            catch (NpgsqlException e) { throw new SqlException(e.Message, e); }
            return filas;
        }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly Dictionary<string, object> valores = new Dictionary<string, object>();
        /// <summary>
        /// Returns nothing, whereas SqlClient returns the added SqlParameter.
        /// </summary>
        public void AddWithValue(string parameterName, object value) => valores[parameterName] = value;
    }

    public sealed class SqlDataReader
    {
        readonly List<object[]> filas;
        int actual = -1;

        internal SqlDataReader(List<object[]> filas) => this.filas = filas;

        public bool Read() => ++actual < filas.Count;
        /// <summary>
        /// Columns are read by position only; SqlClient's reader also takes a column name.
        /// </summary>
        public object this[int i] => filas[actual][i];
    }

    public sealed class SqlException : DbException
    {
        internal SqlException(string message, Exception inner) : base(message, inner) { }
    }
}
