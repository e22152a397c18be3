// Stand-in for the framework's tools (Ixlelin.Framework.Util), which can't be had: a small working
// replacement that reads the framework's tables of the database script, with only the members the
// screen calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util {
    public static class ZZGeneral {
        public static string Base64Encoder(string text) {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>The request's value, or "".</summary>
        public static string XRequest(string name) {
            HttpRequest request = HttpContext.Current.Request;
            return request.Form[name] ?? request.QueryString[name] ?? "";
        }

        /// <summary>
        /// The database file of the setting DbName in the program's .config, beside the program when
        /// relative. The .config is opened by name: once System.Web is loaded, AppSettings asks a web host.
        /// </summary>
        public static string DbName() {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, config.AppSettings.Settings["DbName"].Value);
        }
    }

    public static class Util {
        public static bool IsNullOrEmpty(string text) {
            return string.IsNullOrEmpty(text);
        }
    }

    /// <summary>Name to text; a missing name reads "".</summary>
    public class VContexts : Dictionary<string, string> {
        public new string this[string name] {
            get {
                string value;
                return TryGetValue(name, out value) ? value ?? "" : "";
            }
            set { base[name] = value; }
        }
        public string getValue(string name) {
            return this[name];
        }
        public int getInteger(string name) {
            int value;
            int.TryParse(this[name], out value);
            return value;
        }
        public bool getBoolean(string name) {
            return this[name] == "YES";
        }
        /// <summary>The pieces "name=value", each Base64-encoded, joined by '|': as Spliter reads them.</summary>
        internal string Join() {
            return string.Join("|", this.Select(v => ZZGeneral.Base64Encoder(v.Key + "=" + v.Value)));
        }
    }

    public class XConvert {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ToString(string text) {
            return text ?? "";
        }
        public string ToDateTimeString(DateTime date) {
            return date == DateTime.MinValue ? "" : date.ToString(StreamContext.DateFormat);
        }
    }

    /// <summary>The page's status fields.</summary>
    public class XStatus : VContexts {
        internal static readonly string[] Names = { "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE",
            "IsPostBack", "ZZXUID_CODE", "ZZUSQL_CODE", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };
        public void OnInit(HttpContext objHttpContext) {
            foreach (string name in Names) {
                this[name] = ZZGeneral.XRequest(name);
            }
        }
    }

    /// <summary>Separator-joined pieces, each (Base64-decoded when DecodeBase64) "name" Separatorb "value".</summary>
    public class Spliter : VContexts {
        private string _Text;
        public char Separator = '|';
        public char Separatorb = '=';
        public bool DecodeBase64 = false;

        public Spliter(string text) {
            _Text = text ?? "";
        }

        public void Split() {
            foreach (string piece in _Text.Split(Separator)) {
                string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(piece)) : piece;
                int at = pair.IndexOf(Separatorb);
                if (at > 0) {
                    this[pair.Substring(0, at)] = pair.Substring(at + 1);
                }
            }
        }
    }

    public class ZZCaptions {
        private VContexts _Captions = new VContexts();
        public string DbName { get; set; }

        public void LoadCaption() {
            StreamContext trans = new StreamContext(DbName);
            foreach (VContexts row in trans.Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION")) {
                _Captions[row["UID_CODE"] + "." + row["LABEL_ID"]] = row["CAPTION"];
            }
            trans.Close();
        }

        /// <summary>The label's caption, or the label id itself when there is none.</summary>
        public string Caption(string uid, string labelId) {
            string caption = _Captions[uid + "." + labelId];
            return caption == "" ? labelId : caption;
        }
    }

    public class ZZSetting {
        public string ZZLOGON_ID { get; set; }
        public StreamContext Trans { get; set; }
        /// <summary>The setting's row, else the default; "YES" is true.</summary>
        public bool getBoolean(string code, string defaultValue) {
            List<VContexts> rows = Trans.Rows("SELECT SET_VALUE FROM ZZSETTING WHERE SET_CODE = @p0", code);
            return (rows.Count > 0 ? rows[0]["SET_VALUE"] : defaultValue) == "YES";
        }
    }

    public class ZZDefault {
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }
        /// <summary>The screen's configured default for the column when current is empty, else current.</summary>
        public string getDefault(string column, string current) {
            if (!Util.IsNullOrEmpty(current)) {
                return current;
            }
            List<VContexts> rows = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column);
            return rows.Count > 0 ? rows[0]["DEFAULT_VALUE"] : current;
        }
    }

    public class ZZDocsPermission {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        /// <summary>True when the rights table grants the user the right on the screen.</summary>
        public bool AccessRight(string uid, string logonId, string right) {
            return Trans.Rows("SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", uid, logonId, right).Count > 0;
        }
    }

    public class ZZDataPermission {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string TABLE_NAME { get; set; }
        public string ZZLOGON_ID { get; set; }
        /// <summary>SECURITY_CODE1..6 and SECURITY_RIGHT of the user's data rights on the table.</summary>
        public VContexts ACCESS_AUTH = new VContexts();

        public void DataAccessRight() {
            List<VContexts> rows = Trans.Rows("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
                + " FROM ZZDATA_RIGHT WHERE TABLE_NAME = @p0 AND LOGON_ID = @p1", TABLE_NAME, ZZLOGON_ID);
            ACCESS_AUTH = rows.Count > 0 ? rows[0] : new VContexts();
        }

        /// <summary>Only rows whose ZSECURITY_CODEn equal the user's non-empty SECURITY_CODEn.</summary>
        public void AccessCondition(Condition condition) {
            for (int n = 1; n <= 6; n++) {
                if (ACCESS_AUTH["SECURITY_CODE" + n] != "") {
                    condition.Equals("ZSECURITY_CODE" + n, ACCESS_AUTH["SECURITY_CODE" + n]);
                }
            }
        }
        public void UpdateCondition(Condition condition) {
            AccessCondition(condition);
        }
        public void DeleteCondition(Condition condition) {
            AccessCondition(condition);
        }
    }

    /// <summary>Loads a query's definition, its columns, from the script's ZZQUERY rows.</summary>
    public class ZZSQLStatement {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        /// <summary>Most rows; 0 for no limit.</summary>
        public int Restrict { get; set; }
        public ZZQLite oZZQLite;

        public void Process(string usqlCode) {
            oZZQLite = new ZZQLite(Trans, Restrict);
            foreach (VContexts row in Trans.Rows("SELECT TABLE_NAME, COLUMN_NAME, FIELD_NAME FROM ZZQUERY WHERE USQL_CODE = @p0 ORDER BY ORDINAL", usqlCode)) {
                oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = row["TABLE_NAME"], ColumnName = row["COLUMN_NAME"], Name = row["FIELD_NAME"] });
            }
        }
    }

    public class ZZQLite {
        private StreamContext _Trans;
        private int _Restrict;
        private List<string> _Where = new List<string>();
        private List<object> _Values = new List<object>();
        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement = "";

        internal ZZQLite(StreamContext Trans, int Restrict) {
            _Trans = Trans;
            _Restrict = Restrict;
        }

        /// <summary>
        /// Kind "": the column contains value; kind "ZZLOOKUP_ANY_COLUMN": any column of the ';' list
        /// does. A column that is not one of the query's, or an empty value, adds nothing.
        /// </summary>
        public void AddXWhereClause(string kind, string columns, string value) {
            if (Util.IsNullOrEmpty(value) || Util.IsNullOrEmpty(columns)) {
                return;
            }
            List<string> any = new List<string>();
            foreach (string column in kind == "ZZLOOKUP_ANY_COLUMN" ? columns.Split(';') : new string[] { columns }) {
                AttributeMapping m = AttributeMappings.FirstOrDefault(a => column == a.TableName + "." + a.ColumnName || column == a.ColumnName);
                if (m != null) {
                    any.Add(m.TableName + "." + m.ColumnName + " LIKE @p" + _Values.Count);
                    _Values.Add("%" + value + "%");
                }
            }
            if (any.Count > 0) {
                _Where.Add("(" + string.Join(" OR ", any) + ")");
            }
        }

        /// <summary>Builds SQLStatement, and leaves its values with the StreamContext for QueryRows.Open.</summary>
        public void Make() {
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(a => a.TableName + "." + a.ColumnName))
                + " FROM " + string.Join(", ", AttributeMappings.Select(a => a.TableName).Distinct())
                + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "")
                + " ORDER BY " + string.Join(", ", AttributeMappings.Select(a => a.TableName + "." + a.ColumnName))
                + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
            _Trans.Parameters = _Values;
        }
    }

    public class ZZCOLUMN {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT;
        /// <summary>Reads the column's description from the table's schema.</summary>
        public void getDefault(string table, string column) {
            PK_COLUMN_BIT = Trans.Rows("SELECT pk FROM pragma_table_info(@p0) WHERE name = @p1", table, column).Any(r => r["pk"] != "0");
        }
    }

    public class ZZHDKeyLib {
        public StreamContext Trans { get; set; }
    }
}
