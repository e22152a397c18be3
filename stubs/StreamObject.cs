// Stand-in for the framework's data layer (Dot.StreamObject), which can't be had: a small
// working replacement on SQLite through Mono.Data.Sqlite, with only the members the screen calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using Ixlelin.Framework.Util;

namespace Dot.StreamObject {
    public class EntityObject {
        /// <summary>True once the row was read from or written to the database.</summary>
        public bool Verified { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        /// <summary>The field name, where the mapping describes a query column.</summary>
        public string Name { get; set; }
    }

    public class LogisticException : Exception {
        public LogisticException(string Name, string Logistic, string Refx)
            : base(Name + " " + Logistic + " " + Refx) {
            this.Name = Name;
            this.Logistic = Logistic;
            this.Refx = Refx;
        }
        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    public static class ZZTrace {
        public static bool IXLELIN_DEBUG_LOG = false;
        public static void Debug(string file, string text) {
            if (IXLELIN_DEBUG_LOG) {
                Console.Error.WriteLine(file + " DEBUG " + text);
            }
        }
        public static void Error(string file, object error) {
            Console.Error.WriteLine(file + " ERROR " + error);
        }
    }

    /// <summary>
    /// One connection to the database. Writeable = true begins a transaction; what is not
    /// committed is rolled back on Close.
    /// </summary>
    public class StreamContext {
        /// <summary>How a date is stored, read back and shown.</summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        /// <summary>The values that ZZQLite.Make leaves for the next QueryRows.Open.</summary>
        internal List<object> Parameters = new List<object>();

        public StreamContext(string DbName) {
            _Connection = new SqliteConnection("Data Source=" + DbName);
            _Connection.Open();
        }

        public bool Writeable {
            get { return _Transaction != null; }
            set {
                if (value && _Transaction == null) {
                    _Transaction = _Connection.BeginTransaction();
                }
            }
        }

        public void Commit() {
            if (_Transaction != null) {
                _Transaction.Commit();
                _Transaction = null;
            }
        }

        public void RollBack() {
            if (_Transaction != null) {
                _Transaction.Rollback();
                _Transaction = null;
            }
        }

        public void Close() {
            RollBack();
            _Connection.Close();
        }

        /// <summary>A command whose values are bound as @p0, @p1, ... in their order.</summary>
        internal SqliteCommand Command(string sql, IList<object> args) {
            SqliteCommand cmd = new SqliteCommand(sql, _Connection, _Transaction);
            for (int i = 0; i < args.Count; i++) {
                object v = args[i];
                if (v is DateTime) {
                    v = (DateTime)v == DateTime.MinValue ? null : ((DateTime)v).ToString(DateFormat);
                }
                cmd.Parameters.AddWithValue("@p" + i, v ?? DBNull.Value);
            }
            return cmd;
        }

        internal List<VContexts> Rows(string sql, params object[] args) {
            List<VContexts> rows = new List<VContexts>();
            using (SqliteDataReader r = Command(sql, args).ExecuteReader()) {
                while (r.Read()) {
                    VContexts row = new VContexts();
                    for (int i = 0; i < r.FieldCount; i++) {
                        object v = r.GetValue(i);
                        row[r.GetName(i)] = v is DateTime ? ((DateTime)v).ToString(DateFormat) : Convert.ToString(v, CultureInfo.InvariantCulture);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static List<KeyValuePair<PropertyInfo, AttributeMapping>> Mappings(Type type) {
            List<KeyValuePair<PropertyInfo, AttributeMapping>> list = new List<KeyValuePair<PropertyInfo, AttributeMapping>>();
            foreach (PropertyInfo p in type.GetProperties()) {
                AttributeMapping m = (AttributeMapping)Attribute.GetCustomAttribute(p, typeof(AttributeMapping));
                if (m != null) {
                    list.Add(new KeyValuePair<PropertyInfo, AttributeMapping>(p, m));
                }
            }
            return list;
        }

        /// <summary>"K1=@pn AND K2=@pm" on the table's PRIMARY KEY, with the entity's values.</summary>
        private string KeyWhere(EntityObject entity, List<object> args) {
            List<KeyValuePair<PropertyInfo, AttributeMapping>> map = Mappings(entity.GetType());
            List<string> terms = new List<string>();
            foreach (VContexts key in Rows("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0", map[0].Value.TableName)) {
                PropertyInfo p = map.First(m => m.Value.ColumnName == key["name"]).Key;
                terms.Add(key["name"] + " = @p" + args.Count);
                args.Add(p.GetValue(entity, null));
            }
            return string.Join(" AND ", terms);
        }

        private List<EntityObject> Read(Type type, string where, string tail, List<object> args) {
            List<KeyValuePair<PropertyInfo, AttributeMapping>> map = Mappings(type);
            string sql = "SELECT " + string.Join(", ", map.Select(m => m.Value.ColumnName)) + " FROM " + map[0].Value.TableName
                + (where == "" ? "" : " WHERE " + where) + tail;
            List<EntityObject> list = new List<EntityObject>();
            foreach (VContexts row in Rows(sql, args.ToArray())) {
                EntityObject entity = (EntityObject)Activator.CreateInstance(type);
                foreach (KeyValuePair<PropertyInfo, AttributeMapping> m in map) {
                    string text = row[m.Value.ColumnName];
                    if (text != "" || m.Key.PropertyType == typeof(string)) {
                        m.Key.SetValue(entity, Convert.ChangeType(text, m.Key.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                }
                entity.Verified = true;
                list.Add(entity);
            }
            return list;
        }

        /// <summary>Reads the row of the entity's primary key into it.</summary>
        public void RetrieveEntity(EntityObject entity) {
            List<object> args = new List<object>();
            List<EntityObject> found = Read(entity.GetType(), KeyWhere(entity, args), "", args);
            if (found.Count > 0) {
                foreach (KeyValuePair<PropertyInfo, AttributeMapping> m in Mappings(entity.GetType())) {
                    m.Key.SetValue(entity, m.Key.GetValue(found[0], null), null);
                }
                entity.Verified = true;
            }
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve criteria) {
            return RetrieveEntitys(criteria).FirstOrDefault();
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria) {
            List<string> columns = Mappings(criteria.EntityType).Select(m => m.Value.ColumnName).ToList();
            List<object> args = new List<object>();
            string where = criteria.Condition == null ? "" : criteria.Condition.Sql(columns, args);
            string order = Condition.Column(criteria.OrderColumn, columns);
            string tail = (order == "" ? "" : " ORDER BY " + order + (criteria.Ascending ? "" : " DESC"))
                + (criteria.Top > 0 ? " LIMIT " + criteria.Top : "");
            return Read(criteria.EntityType, where, tail, args);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject {
            return RetrieveEntitys(criteria).Cast<T>().ToList();
        }

        /// <summary>INSERTs an entity not yet Verified, else UPDATEs it by its key.</summary>
        public void SaveChanges(EntityObject entity) {
            List<KeyValuePair<PropertyInfo, AttributeMapping>> map = Mappings(entity.GetType());
            List<object> args = map.Select(m => m.Key.GetValue(entity, null)).ToList();
            string table = map[0].Value.TableName;
            if (!entity.Verified) {
                Command("INSERT INTO " + table + " (" + string.Join(", ", map.Select(m => m.Value.ColumnName))
                    + ") VALUES (" + string.Join(", ", map.Select((m, i) => "@p" + i)) + ")", args).ExecuteNonQuery();
            }
            else {
                string set = string.Join(", ", map.Select((m, i) => m.Value.ColumnName + " = @p" + i));
                Command("UPDATE " + table + " SET " + set + " WHERE " + KeyWhere(entity, args), args).ExecuteNonQuery();
            }
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity) {
            List<object> args = new List<object>();
            string where = KeyWhere(entity, args);
            Command("DELETE FROM " + Mappings(entity.GetType())[0].Value.TableName + " WHERE " + where, args).ExecuteNonQuery();
        }
    }

    public class CriteriaRetrieve {
        internal Type EntityType;
        internal Condition Condition;
        internal string OrderColumn = "";
        internal bool Ascending = true;
        /// <summary>Most rows read; 0 reads all.</summary>
        public int Top { get; set; }

        public CriteriaRetrieve(Type EntityType) {
            this.EntityType = EntityType;
        }

        public Condition NewCondition() {
            Condition = new Condition();
            return Condition;
        }

        public void OrderBy(string column, bool ascending) {
            OrderColumn = column;
            Ascending = ascending;
        }
    }

    /// <summary>
    /// Its terms are ANDed; its sub-conditions are ORed with each other, and that group is ANDed
    /// with the terms. An empty or unknown column adds nothing.
    /// </summary>
    public class Condition {
        private List<string[]> _Terms = new List<string[]>();
        private List<object> _Values = new List<object>();
        private List<Condition> _Subs = new List<Condition>();

        public void Equals(string column, object value) { Add(column, " = ", value); }
        public void GreaterThan(string column, object value) { Add(column, " > ", value); }
        public void LessThan(string column, object value) { Add(column, " < ", value); }
        /// <summary>The column contains the text.</summary>
        public void Expression(string column, string text) { Add(column, " LIKE ", "%" + text + "%"); }

        public Condition NewCondition() {
            Condition sub = new Condition();
            _Subs.Add(sub);
            return sub;
        }

        private void Add(string column, string op, object value) {
            _Terms.Add(new string[] { column, op });
            _Values.Add(value);
        }

        /// <summary>The column without its table, when it is one of the columns; else "".</summary>
        internal static string Column(string column, List<string> columns) {
            string name = (column ?? "").Substring((column ?? "").LastIndexOf('.') + 1);
            return columns.Contains(name) ? name : "";
        }

        internal string Sql(List<string> columns, List<object> args) {
            List<string> parts = new List<string>();
            for (int i = 0; i < _Terms.Count; i++) {
                string name = Column(_Terms[i][0], columns);
                if (name != "") {
                    parts.Add(name + _Terms[i][1] + "@p" + args.Count);
                    args.Add(_Values[i]);
                }
            }
            List<string> any = _Subs.Select(s => s.Sql(columns, args)).Where(s => s != "").ToList();
            if (any.Count > 0) {
                parts.Add("(" + string.Join(" OR ", any) + ")");
            }
            return string.Join(" AND ", parts);
        }
    }

    /// <summary>Reads the rows of CommandText, with the values that ZZQLite left on the context.</summary>
    public class QueryRows {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Position;

        public QueryRows(StreamContext Trans) {
            _Trans = Trans;
        }

        public string CommandText { get; set; }
        /// <summary>Most rows read; 0 reads all.</summary>
        public int Top { get; set; }

        public void Open() {
            SqliteCommand cmd = _Trans.Command(CommandText, _Trans.Parameters);
            _Trans.Parameters = new List<object>();
            using (SqliteDataReader r = cmd.ExecuteReader()) {
                while ((Top <= 0 || _Rows.Count < Top) && r.Read()) {
                    object[] row = new object[r.FieldCount];
                    r.GetValues(row);
                    _Rows.Add(row);
                }
            }
            _Position = 0;
        }

        public bool EOF {
            get { return _Position >= _Rows.Count; }
        }

        public object this[int index] {
            get { return _Rows[_Position][index]; }
        }

        public void MoveNext() {
            _Position++;
        }

        public void Close() {
            _Rows.Clear();
        }
    }

    /// <summary>The grid's data: the declared fields and the rows, each with its PK_DATA.</summary>
    public class Wxf {
        public List<AttributeMapping> Fields = new List<AttributeMapping>();
        public List<VContexts> Rows = new List<VContexts>();
        private VContexts _Row;

        public void XDeclareStart() {
            Fields.Clear();
            Rows.Clear();
        }
        public void XDeclare(AttributeMapping field) {
            Fields.Add(field);
        }
        public void XDeclareFinal() {
        }
        public void AddNew() {
            _Row = new VContexts();
        }
        public object this[string name] {
            set { _Row[name] = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }
        public string PK_DATA {
            set { _Row["PK_DATA"] = value; }
        }
        public void Update() {
            Rows.Add(_Row);
        }
    }
}
