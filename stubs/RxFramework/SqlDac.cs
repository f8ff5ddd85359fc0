// Stand-in for the outside ORM's data access object: one PostgreSQL connection, one reusable command and
// at most one transaction, shared by every repository of a DbContext. It rewrites the T-SQL forms that
// the project's SQL and configuration rows use into PostgreSQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;
using Wavegram.RxControls.Data.Entity;

namespace Wavegram.RxEntityFramework.DbDac
{
    public class ExecuteDatasetEventArgs : EventArgs
    {
    }

    public class SqlDac
    {
        NpgsqlConnection connection;
        NpgsqlTransaction transaction;
        string connectionString;

        /// <summary>The shared command; CommandType and parameters stay until changed or cleared.</summary>
        public NpgsqlCommand Command { get; } = new NpgsqlCommand();

        public string CommandText { get; set; }

        public event EventHandler<ExecuteDatasetEventArgs> OnExecuteDataset;

        /// <summary>Setting the same string again keeps the open connection and transaction.</summary>
        public string ConnectionString
        {
            get => connectionString;
            set
            {
                if (value == connectionString) return;
                connectionString = value;
                if (transaction == null && connection != null)
                {
                    connection.Dispose();
                    connection = null;
                }
            }
        }

        internal NpgsqlConnection Connection
        {
            get
            {
                if (connection == null) connection = new NpgsqlConnection(connectionString);
                if (connection.State != ConnectionState.Open) connection.Open();
                return connection;
            }
        }

        internal NpgsqlCommand NewCommand(string sql)
        {
            return new NpgsqlCommand(sql, Connection, transaction);
        }

        public bool IsBeginTran()
        {
            return transaction != null;
        }

        /// <summary>Starts the transaction; while one is open, this does nothing.</summary>
        public void BeginTran()
        {
            if (transaction == null) transaction = Connection.BeginTransaction();
        }

        public void Commit()
        {
            if (transaction == null) return;
            transaction.Commit();
            transaction.Dispose();
            transaction = null;
        }

        public void RollBack()
        {
            if (transaction == null) return;
            transaction.Rollback();
            transaction.Dispose();
            transaction = null;
        }

        /// <summary>Adds a parameter to the shared command, replacing one of the same name.</summary>
        public void AddParameter(string name, object value)
        {
            var key = name.TrimStart('@', ':');
            for (int i = Command.Parameters.Count - 1; i >= 0; i--)
                if (string.Equals(Command.Parameters[i].ParameterName.TrimStart('@', ':'), key, StringComparison.OrdinalIgnoreCase))
                    Command.Parameters.RemoveAt(i);
            Command.Parameters.Add(new NpgsqlParameter(key, ToDb(value)));
        }

        public void ClearParameter()
        {
            Command.Parameters.Clear();
        }

        NpgsqlCommand Prepare()
        {
            Command.Connection = Connection;
            Command.Transaction = transaction;
            if (Command.CommandType == CommandType.StoredProcedure)
            {
                var args = string.Join(", ", Command.Parameters.Select(p => "@" + p.ParameterName));
                Command.CommandText = $"SELECT * FROM {TSql.Name(CommandText.Trim())}({args})";
            }
            else
            {
                Command.CommandText = TSql.Translate(CommandText);
            }
            return Command;
        }

        /// <summary>Runs the command, keeping the type it was given (a stored procedure is called as a function).</summary>
        T Run<T>(Func<NpgsqlCommand, T> run)
        {
            var type = Command.CommandType;
            var cmd = Prepare();
            try
            {
                cmd.CommandType = CommandType.Text;
                return run(cmd);
            }
            finally
            {
                cmd.CommandType = type;
            }
        }

        public object ExecuteScalar()
        {
            return Run(cmd => cmd.ExecuteScalar());
        }

        public Task<object> ExecuteScalarAsync()
        {
            return Task.FromResult(ExecuteScalar());
        }

        public int ExecuteNonQuery()
        {
            return Run(cmd => cmd.ExecuteNonQuery());
        }

        public Task<int> ExecuteNonQueryAsync()
        {
            return Task.FromResult(ExecuteNonQuery());
        }

        /// <summary>Maps each row to a new T by column name = property name, ignoring case.</summary>
        public Task<List<T>> ExecuteModels<T>() where T : new()
        {
            return Task.FromResult(Run(cmd =>
            {
                var result = new List<T>();
                using (var reader = cmd.ExecuteReader())
                {
                    var props = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                        .ToArray();
                    while (reader.Read())
                    {
                        var item = new T();
                        var loaded = new Dictionary<string, object>();
                        for (int i = 0; i < props.Length; i++)
                        {
                            if (props[i] == null) continue;
                            var value = EntityMeta.FromDb(reader.GetValue(i), props[i].PropertyType);
                            EntityMeta.SetValue(item, props[i], value);
                            loaded[props[i].Name] = value;
                        }
                        if (item is BaseEntity entity) entity.__Loaded = loaded;
                        result.Add(item);
                    }
                }
                return result;
            }));
        }

        internal static object ToDb(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case bool b: return (short)(b ? 1 : 0);
                case Enum e: return Convert.ToInt32(e);
                default: return value;
            }
        }
    }

    /// <summary>The T-SQL forms that occur in the project's SQL and configuration rows, rewritten for PostgreSQL.</summary>
    internal static class TSql
    {
        static readonly Regex Bracket = new Regex(@"\[([^\]]+)\]");
        static readonly Regex Exec = new Regex(@"^\s*EXEC(?:UTE)?\s+([\w\.\[\]""]+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Top = new Regex(@"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex NextValue = new Regex(@"NEXT\s+VALUE\s+FOR\s+""([^""]+)""", RegexOptions.IgnoreCase);
        static readonly Regex DeleteWhere = new Regex(@"\bdelete\s+(?!from\b)([\w\.""]+)\s+where\b", RegexOptions.IgnoreCase);
        static readonly Regex SecondStatement = new Regex(@"(?<![;\s])(\s+)(?=(insert|update)\s)", RegexOptions.IgnoreCase);
        static readonly Regex GetDate = new Regex(@"\bgetdate\s*\(\s*\)", RegexOptions.IgnoreCase);

        /// <summary>A schema-qualified name in lower case, quoted.</summary>
        public static string Name(string name)
        {
            return string.Join(".", name.Split('.').Select(p => "\"" + p.Trim('[', ']', '"', ' ').ToLowerInvariant() + "\""));
        }

        public static string Translate(string sql)
        {
            var text = Bracket.Replace(sql, m => "\"" + m.Groups[1].Value.ToLowerInvariant() + "\"");
            var exec = Exec.Match(text);
            if (exec.Success)
                return $"SELECT * FROM {Name(exec.Groups[1].Value)}({exec.Groups[2].Value})";
            text = NextValue.Replace(text, m => $"CAST(nextval('\"{m.Groups[1].Value}\"') AS integer)");
            text = GetDate.Replace(text, "localtimestamp");
            text = DeleteWhere.Replace(text, m => $"delete from {m.Groups[1].Value} where");
            if (Regex.IsMatch(text, @"^\s*delete\s", RegexOptions.IgnoreCase) && !text.Contains(';'))
                text = SecondStatement.Replace(text, ";$1");
            var top = Top.Match(text);
            if (top.Success)
                text = $"{top.Groups[1].Value}{top.Groups[3].Value} LIMIT {top.Groups[2].Value}";
            return text;
        }
    }
}
