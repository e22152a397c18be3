/*
 * Gives each test class a database rebuilt from the script ZNOPTHDM.sql before every test, since
 * xUnit makes a new instance per test and the constructor deletes and re-runs it. Parallel runs
 * are turned off because all tests share one database file and HttpContext.Current.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Mono.Data.Sqlite;
using Xunit;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh database, made from the script, in the file tests/App.config names.</summary>
public abstract class Database {
    /// <summary>
    /// The trailing '&amp;' lets callers append their own fields.
    /// </summary>
    protected const string Admin = "ZZLiveBlock=LB-ADMIN&IsPostBack=1&";

    protected Database() {
        // File.Delete does nothing when the file is absent, so the first run also starts clean.
        File.Delete(ZZGeneral.DbName());
        Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZNOPTHDM.sql")));
    }

    /// <summary>
    /// Returns the first column of the first row as text, or "" when there is none.
    /// </summary>
    protected static string Sql(string sql) {
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + ZZGeneral.DbName())) {
            connection.Open();
            return Convert.ToString(new SqliteCommand(sql, connection).ExecuteScalar());
        }
    }

    /// <summary>One request, as the start makes it, and the page it renders.</summary>
    protected static string Page(string query) {
        // Form stays empty, so XRequest finds every value in the query string.
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/UID02602A", query), new HttpResponse(TextWriter.Null));
        UID02602AUI action = new UID02602AUI();
        action.OnInit(HttpContext.Current);
        action.Process();
        StringWriter page = new StringWriter();
        action.Render(new HtmlTextWriter(page));
        return page.ToString();
    }

    protected static string Field(string page, string name) {
        // Returns the raw, HTML-encoded value of the input with exactly this name, or "" when
        // there is none; tests use "" to check that a field is absent.
        return Regex.Match(page, "name=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
    }
}
