// Stand-in for the Jet text driver (Microsoft.Jet.OLEDB.4.0, "Text;HDR=Yes;FMT=CSVDelimited"),
// which exists only on Windows. It reads the CSV file named in a query's FROM clause in the
// connection's Data Source folder and applies the WHERE clause through a DataView's RowFilter.
// Compiled into the program's own assembly, these classes take precedence over System.Data's.
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.FileIO;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal string ConnectionString;
        internal bool IsOpen;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal string DataSource
        {
            get { return (string)new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"]; }
        }

        public void Open()
        {
            if (!Directory.Exists(DataSource)) throw new DirectoryNotFoundException("Could not find folder '" + DataSource + "'.");
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }
    }

    public class OleDbCommand
    {
        /// <summary>
        /// Only the form Select [col], ... from [file] with an optional where clause is understood,
        /// and other statements throw or are misread. Jet runs fuller SQL, such as ORDER BY or
        /// joins.
        /// </summary>
        private static readonly Regex Query = new Regex(@"^\s*Select\s+(?<columns>.+?)\s+from\s+\[(?<file>[^\]]+)\](\s+where\s+(?<where>.+))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        internal string CommandText;
        public OleDbConnection Connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            if (!Connection.IsOpen) throw new InvalidOperationException("The connection is not open.");
            Match m = Query.Match(CommandText);
            if (!m.Success) throw new InvalidOperationException("Syntax error in query: " + CommandText);
            // Only bracketed names are taken from the column list, so a bare column name is left
            // out of the result, where Jet would return it.
            string[] columns = Regex.Matches(m.Groups["columns"].Value, @"\[([^\]]+)\]").Cast<Match>().Select(c => c.Groups[1].Value).ToArray();

            DataView view = new DataView(ReadCsv(Path.Combine(Connection.DataSource, m.Groups["file"].Value)));
            // The where text must also be a valid DataView RowFilter expression; Jet evaluates it
            // as its own SQL, which has functions and syntax that RowFilter lacks.
            if (m.Groups["where"].Success) view.RowFilter = m.Groups["where"].Value;
            DataTable result = view.ToTable(false, columns);
            return new OleDbDataReader(result.CreateDataReader(), behavior == CommandBehavior.CloseConnection ? Connection : null);
        }

        // The first line holds the column names. A column whose cells are all numbers (or empty)
        // is typed as a number, as the driver types it; an empty cell reads as DBNull.
        private static DataTable ReadCsv(string path)
        {
            var rows = new System.Collections.Generic.List<string[]>();
            using (var parser = new TextFieldParser(path))
            {
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                while (!parser.EndOfData) rows.Add(parser.ReadFields());
            }
            DataTable table = new DataTable();
            for (int c = 0; c < rows[0].Length; c++)
            {
                var cells = rows.Skip(1).Select(r => c < r.Length ? r[c] : "").Where(s => s != "").ToList();
                double d;
                // Every cell of the column is checked here, whereas Jet guesses a column's type
                // from its leading rows unless a schema.ini describes the file.
                bool numeric = cells.Count > 0 && cells.All(s => double.TryParse(s, Globalization.NumberStyles.Float, Globalization.CultureInfo.InvariantCulture, out d));
                table.Columns.Add(rows[0][c], numeric ? typeof(double) : typeof(string));
            }
            foreach (string[] r in rows.Skip(1))
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < table.Columns.Count && c < r.Length; c++)
                {
                    if (r[c] == "") row[c] = DBNull.Value;
                    else if (table.Columns[c].DataType == typeof(double)) row[c] = double.Parse(r[c], Globalization.CultureInfo.InvariantCulture);
                    else row[c] = r[c];
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }

    // The selected columns in the order the query names them. The chart binds to it by
    // enumerating it as a DbDataReader.
    public class OleDbDataReader : DbDataReader
    {
        private readonly DataTableReader inner;
        private readonly OleDbConnection closeWith;

        public OleDbDataReader(DataTableReader inner, OleDbConnection closeWith)
        {
            this.inner = inner;
            this.closeWith = closeWith;
        }

        public override void Close()
        {
            inner.Close();
            if (closeWith != null) closeWith.Close();
        }

        public override bool Read() { return inner.Read(); }
        public override object this[string name] { get { return inner[name]; } }
        public override object this[int ordinal] { get { return inner[ordinal]; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int Depth { get { return 0; } }
        public override int RecordsAffected { get { return -1; } }
        public override bool NextResult() { return false; }
        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
    }
}
