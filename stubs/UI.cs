// Stand-in for the framework's page renderer (Ixlelin.Framework.UI), which can't be had: a plain
// replacement that reads the posted fields into the screen's components and writes the page as one
// HTML form that posts back to itself, with only the members the screen calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI {
    public class AComponent {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public string STATUS_CODE { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }
        protected string InputType = "text";

        /// <summary>Editable when STATUS_CODE lists the view status, read-only otherwise; a hidden input for HIDDEN.</summary>
        internal virtual void Render(HtmlTextWriter w, string viewStatus) {
            if (STATUS_CODE == "HIDDEN") {
                Window.Hidden(w, Name, Text);
                return;
            }
            bool editable = (STATUS_CODE ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Contains(viewStatus);
            w.Write((NEW_LINE ? "\n<br>" : " ") + "<label>" + Window.Enc(Caption) + (Compulsory ? " *" : "") + " " + Input() + (editable ? "" : " readonly") + "></label>");
        }

        protected virtual string Input() {
            return "<input type=\"" + InputType + "\" name=\"" + Window.Enc(Name) + "\" value=\"" + Window.Enc(Text) + "\" size=\"" + Length + "\"";
        }
    }

    public class WebTextBox : AComponent {
        public string OnBlurEvents { get; set; }
    }

    public class WebDateBox : AComponent {
        public WebDateBox() { InputType = "date"; }
    }

    public class WebFloatBox : AComponent {
        public WebFloatBox() { InputType = "number"; }
        protected override string Input() {
            return base.Input() + " step=\"" + Math.Pow(10, -Decimal_Point) + "\"";
        }
    }

    public class WebCheckBox : AComponent {
        protected override string Input() {
            return "<input type=\"checkbox\" name=\"" + Window.Enc(Name) + "\" value=\"YES\"" + (Text == "YES" ? " checked" : "") + " onclick=\"return !this.readOnly\"";
        }
    }

    public class WebHideBox : AComponent {
        internal override void Render(HtmlTextWriter w, string viewStatus) {
            Window.Hidden(w, Name, Text);
        }
    }

    /// <summary>Read-only text.</summary>
    public class WebCaption : AComponent {
        internal override void Render(HtmlTextWriter w, string viewStatus) {
            w.Write((NEW_LINE ? "\n<br>" : " ") + "<label>" + Window.Enc(Caption) + " <span id=\"" + Window.Enc(Name) + "\">" + Window.Enc(Text) + "</span></label>");
        }
    }

    public class XForm {
        internal List<AComponent> Objects = new List<AComponent>();
        internal List<WebCaption> Auths = new List<WebCaption>();
        public string UID_CODE { get; set; }
        public string DbName { get; set; }
        public void AddObject(AComponent component) { Objects.Add(component); }
        public void AuthObject(WebCaption caption) { Auths.Add(caption); }
        public void AddXDepend(List<string> Depends) { }
    }

    /// <summary>The screen's field dependencies: this screen has none.</summary>
    public class XDepend {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<string> Depends = new List<string>();
        public void Process() { }
    }

    public class XOption {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
    }

    /// <summary>The screen's custom fields, from the script's ZZCDF rows.</summary>
    public class ZZCDF {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS = new List<VContexts>();
        public void Process() {
            ZZCDFS = Trans.Rows("SELECT CDF_CODE, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, LABEL_ID, CDF_NAME01, ORDINAL"
                + " FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>Values kept by panel and key, carried in the page from one request to the next.</summary>
    public class WebPanels : VContexts {
        public string this[string panel, string key] {
            get { return this[panel + "." + key]; }
            set { this[panel + "." + key] = value; }
        }
        public VContexts getVContexts(string panel, string key) {
            Spliter values = new Spliter(this[panel, key]);
            values.DecodeBase64 = true;
            values.Split();
            return values;
        }
        public void setValue(string panel, string key, VContexts values) {
            this[panel, key] = values.Join();
        }
    }

    public class dbTab {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels;
        public void Create() { Panels = new WebPanels(); }
    }

    public class WebOption {
        internal List<string[]> Items = new List<string[]>();
        public string Name { get; set; }
        public string STATUS_CODE { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        /// <summary>The chosen value.</summary>
        public string Text { get; set; }
        public void Add(string value, string caption) { Items.Add(new string[] { value, caption }); }
    }

    public class WebLookup {
        public string UGET_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public WebOption XWebOption { get; set; }
        /// <summary>The quick-search text.</summary>
        public string Text { get; set; }
    }

    /// <summary>The grid: one page of the rows of query USQL_CODE; each row posts PICKUP with its PK_DATA.</summary>
    public class WebCellsPanel {
        private List<string[]> _Where = new List<string[]>();
        private int _Page;
        private bool _More;
        private Wxf _Wxf = new Wxf();
        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; }
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; }
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public string DbName { get; set; }
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public VContexts VIEW_STATUS = new VContexts();
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string ZZEventArgs { get; set; }
        /// <summary>The PK_DATA of the row to mark.</summary>
        public string Pointer_Value { get; set; }

        /// <summary>Reads the page asked for.</summary>
        public void OnInit(HttpContext objHttpContext) {
            int.TryParse(ZZGeneral.XRequest(Name + "_PAGE"), out _Page);
            VIEW_STATUS["PAGE"] = _Page.ToString();
        }

        public void AddXWhereClause(string kind, string columns, string value) {
            _Where.Add(new string[] { kind, columns, value });
        }

        public void Process() {
            ZZSQLStatement statement = new ZZSQLStatement();
            statement.Trans = Trans;
            statement.UID_CODE = UID_CODE;
            statement.Restrict = (_Page + 1) * PageSize + 1;
            statement.Process(USQL_CODE);
            ZZQLite query = statement.oZZQLite;
            foreach (string[] where in _Where) {
                query.AddXWhereClause(where[0], where[1], where[2]);
            }
            query.Make();
            QueryRows rows = new QueryRows(Trans);
            rows.CommandText = query.SQLStatement;
            rows.Top = statement.Restrict;
            rows.Open();
            _Wxf.XDeclareStart();
            query.AttributeMappings.ForEach(_Wxf.XDeclare);
            _Wxf.XDeclareFinal();
            ZZCOLUMN column = new ZZCOLUMN();
            column.Trans = Trans;
            for (int n = 0; !rows.EOF; n++, rows.MoveNext()) {
                if (n >= (_Page + 1) * PageSize) {
                    _More = true;
                    break;
                }
                if (n < _Page * PageSize) {
                    continue;
                }
                string PK_DATA = "";
                _Wxf.AddNew();
                for (int i = 0; i < query.AttributeMappings.Count; i++) {
                    AttributeMapping mapping = query.AttributeMappings[i];
                    _Wxf[mapping.Name] = rows[i];
                    column.getDefault(mapping.TableName, mapping.ColumnName);
                    if (column.PK_COLUMN_BIT) {
                        PK_DATA += (PK_DATA == "" ? "" : "|") + ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]);
                    }
                }
                _Wxf.PK_DATA = PK_DATA;
                _Wxf.Update();
            }
            rows.Close();
        }

        internal void Render(HtmlTextWriter w) {
            w.Write("\n<table class=\"grid\"><tr>" + string.Concat(_Wxf.Fields.Select(f => "<th>" + Window.Enc(f.Name) + "</th>")) + "</tr>");
            foreach (VContexts row in _Wxf.Rows) {
                w.Write("\n<tr" + (row["PK_DATA"] == Pointer_Value ? " class=\"pointer\"" : "") + " onclick=\"" + Window.Post("PICKUP", "VIEW", "ZZEventOpts", row["PK_DATA"]) + "\">"
                    + string.Concat(_Wxf.Fields.Select(f => "<td>" + Window.Enc(row[f.Name]) + "</td>")) + "</tr>");
            }
            w.Write("</table>");
            Window.Hidden(w, Name + "_PAGE", _Page.ToString());
            if (_Page > 0) {
                Window.Button(w, "Previous page", Window.Post("ACTIVETAB", VIEW_STATUS_CODE, Name + "_PAGE", (_Page - 1).ToString()));
            }
            if (_More) {
                Window.Button(w, "Next page", Window.Post("ACTIVETAB", VIEW_STATUS_CODE, Name + "_PAGE", (_Page + 1).ToString()));
            }
        }
    }

    /// <summary>The toolbar's buttons: caption, ZZEventArgs, ZZEventStatus, and the view status it shows in ("" for any).</summary>
    public class WebBTNS : List<string[]> {
        internal void Add(string caption, string args, string status, string shownIn) {
            Add(new string[] { caption, args, status, shownIn });
        }
    }

    public class dbToolbar {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public WebBTNS XWebBTNS = new WebBTNS();

        /// <summary>The basic buttons; Edit and Delete only for a Verified record.</summary>
        public void Process() {
            XWebBTNS.Add("First", "FIRST", "VIEW", "");
            XWebBTNS.Add("Previous", "PREV", "VIEW", "");
            XWebBTNS.Add("Next", "NEXT", "VIEW", "");
            XWebBTNS.Add("Last", "LAST", "VIEW", "");
            XWebBTNS.Add("Cancel", "CANCEL", "VIEW", "");
            XWebBTNS.Add("Add", "DEFAULT", "ADDNEW", "");
            if (DATA_STATUS_CODE == "Verified") {
                XWebBTNS.Add("Edit", "", "UPDATE", "");
                XWebBTNS.Add("Delete", "DELETE", "VIEW", "");
            }
            XWebBTNS.Add("Save", "ADDNEW", "VIEW", "ADDNEW");
            XWebBTNS.Add("Save", "UPDATE", "VIEW", "UPDATE");
        }
    }

    /// <summary>The screen's function and print buttons: the screen does nothing with them, and none are set up.</summary>
    public class ZZBTNS {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public WebBTNS BTNS;
        public void Process() { }
    }

    public class Window {
        private WebPanels _Panels;
        private WebLookup _LookUp;
        private XForm _Form;
        private WebCellsPanel _Grid;
        private WebBTNS _ToolBar = new WebBTNS();
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string LOGON_LANG { get; set; }
        public string DbName { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public XStatus WindowsStatus { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public List<LogisticException> Exceptions { get; set; }

        public void AddPanels(WebPanels panels) { _Panels = panels; }
        public void AddLookUp(WebLookup lookup) { _LookUp = lookup; }
        public void AddWebForm(XForm form) { _Form = form; }
        public void AddWxfPanel(WebCellsPanel grid) { _Grid = grid; }
        public void AddToolBar(WebBTNS buttons) { _ToolBar = buttons; }

        internal static string Enc(string text) {
            return HttpUtility.HtmlEncode(text ?? "");
        }
        internal static void Hidden(HtmlTextWriter w, string name, string value) {
            w.Write("<input type=\"hidden\" name=\"" + Enc(name) + "\" value=\"" + Enc(value) + "\">");
        }
        internal static void Button(HtmlTextWriter w, string caption, string onclick) {
            w.Write("\n<button type=\"button\" onclick=\"" + onclick + "\">" + Enc(caption) + "</button>");
        }
        /// <summary>The script that posts the event, its view status and one more field.</summary>
        internal static string Post(string args, string status, string field, string value) {
            return Enc("zz('" + args + "','" + status + "','" + field + "','" + value + "')");
        }

        /// <summary>Reads the posted values into the form's components, the lookup, its option and the panels.</summary>
        public void OnInit(HttpContext objHttpContext) {
            foreach (AComponent component in _Form.Objects) {
                component.Text = ZZGeneral.XRequest(component.Name);
            }
            WebOption option = _LookUp.XWebOption;
            _LookUp.Text = ZZGeneral.XRequest("Txt_Quick_Text");
            option.Text = ZZGeneral.XRequest(option.Name);
            if (option.Text == "" && option.STATUS_CODE == "HIDDEN" && option.Items.Count > 0) {
                option.Text = option.Items[0][0];
            }
            Spliter panels = new Spliter(ZZGeneral.XRequest("ZZPanels"));
            panels.DecodeBase64 = true;
            panels.Split();
            foreach (KeyValuePair<string, string> value in panels) {
                _Panels[value.Key] = value.Value;
            }
        }

        public void Render(HtmlTextWriter w) {
            w.Write("<html><head><title>" + Enc(UID_CODE) + "</title><style>.pointer{font-weight:bold}</style><script>function zz(a,s,n,v){var f=document.forms[0];"
                + "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;if(n)f[n].value=v;f.submit();}</script></head><body><form method=\"post\" action=\"\">");
            WindowsStatus["ZZLiveBlock"] = ZZLiveBlock;
            WindowsStatus["LOGON_LANG"] = LOGON_LANG;
            WindowsStatus["IsPostBack"] = "1";
            WindowsStatus["ZZEventStage"] = VIEW_STAGEU_CODE;
            WindowsStatus["ZZEventArgs"] = WindowsStatus["ZZEventStatus"] = WindowsStatus["ZZEventOpts"] = "";
            foreach (KeyValuePair<string, string> status in WindowsStatus) {
                Hidden(w, status.Key, status.Value);
            }
            Hidden(w, "ZZPanels", _Panels.Join());
            foreach (string[] button in _ToolBar.Where(b => b[3] == "" || b[3] == VIEW_STATUS_CODE)) {
                Button(w, button[0], Post(button[1], button[2], "", ""));
            }
            WebOption option = _LookUp.XWebOption;
            if (option.STATUS_CODE == "HIDDEN") {
                Hidden(w, option.Name, option.Text);
            }
            else {
                w.Write("<br><select name=\"" + Enc(option.Name) + "\"><option value=\"\"" + (option.Text == "" ? " selected" : "") + "></option>"
                    + string.Concat(option.Items.Select(o => "<option value=\"" + Enc(o[0]) + "\"" + (o[0] == option.Text ? " selected" : "") + ">" + Enc(o[1]) + "</option>"))
                    + "</select>");
            }
            w.Write(" <input type=\"text\" name=\"Txt_Quick_Text\" value=\"" + Enc(_LookUp.Text) + "\">");
            Button(w, "Search", Post("LOOKUP", "VIEW", "", ""));
            w.Write("\n<ul class=\"exceptions\">" + string.Concat(Exceptions.Select(e => "<li>" + Enc(e.Name) + " " + Enc(e.Logistic) + " " + Enc(e.Refx) + "</li>")) + "</ul>");
            foreach (AComponent component in _Form.Objects.OrderBy(c => c.Index)) {
                component.Render(w, VIEW_STATUS_CODE);
            }
            foreach (WebCaption caption in _Form.Auths) {
                caption.Render(w, VIEW_STATUS_CODE);
            }
            if (_Grid != null && _Grid.IsRender) {
                _Grid.Render(w);
            }
            w.Write("</form></body></html>");
        }
    }
}
