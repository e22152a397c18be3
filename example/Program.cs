// The start: does the web host's part for one request to screen UID02602A. The request's fields
// come as one query string argument; the page is printed.
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using Mono.Data.Sqlite;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

class Program {
    static void Main(string[] args) {
        string db = ZZGeneral.DbName();
        if (!File.Exists(db)) {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + db)) {
                connection.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZNOPTHDM.sql")), connection).ExecuteNonQuery();
            }
        }
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/UID02602A", args.Length > 0 ? args[0] : ""), new HttpResponse(TextWriter.Null));
        UID02602AUI action = new UID02602AUI();
        action.OnInit(HttpContext.Current);
        action.Process();
        HtmlTextWriter writer = new HtmlTextWriter(Console.Out);
        action.Render(writer);
        writer.Flush();
        Console.WriteLine();
    }
}
