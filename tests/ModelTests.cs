/*
 * Drives UID02602AM directly, without a page. Each call builds a model for a logon id on its own
 * StreamContext and checks the entity it returns: OPT_CODE after a move, and the exceptions joined
 * as "name logistic". The expected codes rest on the script's ZNOPTHDM rows, sixteen in all per
 * the COUNT check, with A1 first and S7 last in code order.
 */
using System.Linq;
using Xunit;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

/// <summary>The rules of UID02602AM's jobs, on its own StreamContext.</summary>
public class ModelTests : Database {
    private static UID02602AM Model(string logonId) {
        UID02602AM model = new UID02602AM();
        model.Trans = new StreamContext(ZZGeneral.DbName());
        // Trans and ZZLOGON_ID are set before Initialize.
        model.ZZLOGON_ID = logonId;
        model.Initialize();
        return model;
    }

    /// <summary>
    /// UDEF_CODE names the move and OPT_CODE the record it starts from, always as ADMIN.
    /// </summary>
    private static UID02602AE Retrieve(string code, string current) {
        XEventArgs args = new XEventArgs();
        args.UDEF_CODE = code;
        UID02602AE entity = new UID02602AE();
        entity.OPT_CODE = current;
        return Model("ADMIN").Retrieves(args, entity);
    }

    /// <summary>
    /// Returns "" when there are no exceptions.
    /// </summary>
    private static string Errors(UID02602AE entity) {
        return string.Join(",", entity.Exceptions.Select(e => e.Name + " " + e.Logistic));
    }

    /// <summary>
    /// CANCEL from C3 expects A1, and every move expects the entity to come back Verified.
    /// </summary>
    [Theory]
    [InlineData("FIRST", "B2", "A1")]
    [InlineData("LAST", "A1", "S7")]
    [InlineData("PREV", "C3", "B2")]
    [InlineData("CANCEL", "C3", "A1")]
    public void Retrieves_moves_in_code_order(string code, string current, string expected) {
        UID02602AE entity = Retrieve(code, current);
        Assert.Equal(expected, entity.OPT_CODE);
        Assert.Equal("Verified", entity.DATA_STATUS_CODE);
    }

    [Fact]
    public void Retrieves_in_descending_order_when_the_setting_says_so() {
        // With ZZOrderByAsc set to NO the order reverses: NEXT from B2 goes back to A1, and FIRST
        // lands on S7.
        Sql("UPDATE ZZSETTING SET SET_VALUE = 'NO' WHERE SET_CODE = 'ZZOrderByAsc'");
        Assert.Equal("A1", Retrieve("NEXT", "B2").OPT_CODE);
        Assert.Equal("S7", Retrieve("FIRST", "").OPT_CODE);
    }

    [Fact]
    public void Retrieves_reports_the_ends_and_an_empty_table() {
        // PREV at A1 and NEXT at S7 report the two ends; LAST on the emptied table reports
        // DataBlank, yet CANCEL there still expects Verified.
        Assert.Equal("OPT_CODE DataBOF", Errors(Retrieve("PREV", "A1")));
        Assert.Equal("OPT_CODE DataEOF", Errors(Retrieve("NEXT", "S7")));
        Sql("DELETE FROM ZNOPTHDM");
        Assert.Equal("OPT_CODE DataBlank", Errors(Retrieve("LAST", "")));
        Assert.Equal("Verified", Retrieve("CANCEL", "").DATA_STATUS_CODE);
    }

    [Fact]
    public void Retrieves_skips_rows_outside_the_users_data_rights() {
        // B3 sorts between B2 and C3 but carries ZSECURITY_CODE1 BR, while ADMIN's own adds are
        // stamped HQ. So NEXT from B2 expects to skip it, and Update expects DataNotFd with the
        // name left as Branch.
        Sql("INSERT INTO ZNOPTHDM (OPT_CODE, OPT_NAME1, ZSECURITY_CODE1) VALUES ('B3', 'Branch', 'BR')");
        Assert.Equal("C3", Retrieve("NEXT", "B2").OPT_CODE);
        UID02602AE entity = new UID02602AE();
        entity.OPT_CODE = "B3";
        entity.OPT_NAME1 = "Changed";
        Assert.Equal("OPT_CODE DataNotFd", Errors(Model("ADMIN").Update(entity)));
        Assert.Equal("Branch", Sql("SELECT OPT_NAME1 FROM ZNOPTHDM WHERE OPT_CODE = 'B3'"));
    }

    [Fact]
    public void AddNew_refuses_a_missing_name_a_taken_code_and_a_user_without_the_right() {
        UID02602AE entity = new UID02602AE();
        // The padded code draws no error of its own; only the missing name is reported.
        entity.OPT_CODE = " T8 ";
        Assert.Equal("OPT_NAME1 DataMiss", Errors(Model("ADMIN").AddNew(entity)));
        entity = new UID02602AE();
        entity.OPT_CODE = "A1";
        entity.OPT_NAME1 = "Again";
        Assert.Equal("OPT_CODE DataExist", Errors(Model("ADMIN").AddNew(entity)));
        entity = new UID02602AE();
        entity.OPT_CODE = "T8";
        entity.OPT_NAME1 = "Thread";
        Assert.Equal("UID02602A NotAddnewRight", Errors(Model("VIEWER").AddNew(entity)));
        // None of the three refused adds reached the table.
        Assert.Equal("16", Sql("SELECT COUNT(*) FROM ZNOPTHDM"));
    }

    [Fact]
    public void Update_and_Delete_refuse_a_missing_code_and_a_user_without_the_right() {
        UID02602AE entity = new UID02602AE();
        entity.OPT_CODE = "Z9";
        entity.OPT_NAME1 = "None";
        Assert.Equal("OPT_CODE DataNotFd", Errors(Model("ADMIN").Delete(entity)));
        entity = new UID02602AE();
        entity.OPT_CODE = "A1";
        Assert.Equal("UID02602A NotUpdateRight", Errors(Model("VIEWER").Update(entity)));
        // Exceptions collect on the entity, so they are cleared between the two VIEWER calls to
        // read each on its own.
        entity.Exceptions.Clear();
        Assert.Equal("UID02602A NotDeleteRight", Errors(Model("VIEWER").Delete(entity)));
        Assert.Equal("Colour", Sql("SELECT OPT_NAME1 FROM ZNOPTHDM WHERE OPT_CODE = 'A1'"));
    }

    [Fact]
    public void Search_lists_rows_with_their_key_and_filters_on_a_column() {
        XEventArgs args = new XEventArgs();
        // Top 12 expects 13 rows.
        args.Top = 12;
        Wxf rows = Model("ADMIN").Search(args, new UID02602AE()).Wxf;
        Assert.Equal(13, rows.Rows.Count);
        // PK_DATA is the Base64 of "OPT_CODE=value", the form VContexts.Join writes and Spliter
        // with DecodeBase64 reads.
        Assert.Equal(ZZGeneral.Base64Encoder("OPT_CODE=B2"), rows.Rows[1]["PK_DATA"]);
        // T1 names the column and V1 the text. By AddXWhereClause this becomes OPT_NAME1 LIKE
        // '%iz%', which leaves only B2.
        args.Data["T1"] = "ZNOPTHDM.OPT_NAME1";
        args.Data["V1"] = "iz";
        rows = Model("ADMIN").Search(args, new UID02602AE()).Wxf;
        Assert.Equal("B2", rows.Rows.Single()["OPT_CODE"]);
        Assert.Equal("UID02602A NotAccessRight", Errors(Model("NOBODY").Search(args, new UID02602AE())));
    }
}
