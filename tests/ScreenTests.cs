/*
 * Runs the screen one request at a time through Database.Page and checks the rendered HTML: field
 * values, exact input markup that shows read-only state, grid rows, and the database after a save.
 * A request without IsPostBack=1 is a first load. Admin posts as LB-ADMIN, ZZEventArgs names the
 * job, and ZZEventStatus and ZZVIEW_STATUS_CODE carry the view state. Quotes inside attributes are
 * HTML-encoded, hence &#39; in the zz(...) calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Each job of the screen, through UID02602AUI as the start calls it, reading the page.</summary>
public class ScreenTests : Database {
    private const string Code = "Txt_ZNOPTHDM_OPT_CODE", Name = "Txt_ZNOPTHDM_OPT_NAME1";

    [Fact]
    public void First_request_shows_the_first_record_or_the_linked_one() {
        // A first load shows A1 read-only, and lnk_ZNOPTHDM_OPT_CODE picks another record.
        string page = Page("ZZLiveBlock=LB-ADMIN");
        Assert.Equal("A1", Field(page, Code));
        Assert.Equal("Colour", Field(page, Name));
        Assert.Contains("name=\"" + Code + "\" value=\"A1\" size=\"20\" readonly>", page);
        Assert.Equal("B2", Field(Page("ZZLiveBlock=LB-ADMIN&lnk_ZNOPTHDM_OPT_CODE=B2"), Code));
    }

    [Fact]
    public void NEXT_shows_the_next_record() {
        string page = Page(Admin + "ZZEventArgs=NEXT&ZZEventStatus=VIEW&" + Code + "=A1");
        Assert.Equal("Size", Field(page, Name));
        Assert.Equal("VIEW", Field(page, "ZZVIEW_STATUS_CODE"));
    }

    [Fact]
    public void A_postback_shows_the_record_of_the_code_and_not_the_link() {
        // On a postback the posted code C3 wins over the link, and grid rows carry the pointer
        // class.
        string page = Page(Admin + "lnk_ZNOPTHDM_OPT_CODE=B2&" + Code + "=C3");
        Assert.Equal("Material", Field(page, Name));
        Assert.Contains("<tr class=\"pointer\"", page);
    }

    [Fact]
    public void DEFAULT_opens_an_empty_record_for_adding() {
        // The code input is empty and editable, while the name comes prefilled with New option.
        string page = Page(Admin + "ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW");
        Assert.Equal("New option", Field(page, Name));
        Assert.Contains("name=\"" + Code + "\" value=\"\" size=\"20\">", page);
        Assert.Contains("zz(&#39;ADDNEW&#39;,&#39;VIEW&#39;", page);
    }

    [Fact]
    public void ADDNEW_saves_the_record_with_its_stamps() {
        // The saved row is stamped with ZADD_USER ADMIN, ZSECURITY_CODE1 HQ and ZSECURITY_RIGHT
        // 50. The code then turns read-only, and the audit span shows the user.
        string page = Page(Admin + "ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&" + Code + "=T8&" + Name + "=Thread");
        Assert.Equal("Thread|ADMIN|HQ|50", Sql("SELECT OPT_NAME1 || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT FROM ZNOPTHDM WHERE OPT_CODE = 'T8'"));
        Assert.Contains("name=\"" + Code + "\" value=\"T8\" size=\"20\" readonly>", page);
        Assert.Contains("<span id=\"Txt_ZNOPTHDM_UZADD_USER\">ADMIN</span>", page);
    }

    [Fact]
    public void A_refused_ADDNEW_lists_its_exceptions_and_stays_editable() {
        // A taken code keeps the page in ADDNEW with the posted name still editable and lists
        // DataExist with the code, while A1 keeps Colour.
        string page = Page(Admin + "ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&" + Code + "=A1&" + Name + "=Again");
        Assert.Contains("<li>OPT_CODE DataExist A1</li>", page);
        Assert.Equal("ADDNEW", Field(page, "ZZVIEW_STATUS_CODE"));
        Assert.Contains("name=\"" + Name + "\" value=\"Again\" size=\"40\">", page);
        Assert.Equal("Colour", Sql("SELECT OPT_NAME1 FROM ZNOPTHDM WHERE OPT_CODE = 'A1'"));
    }

    [Fact]
    public void UPDATE_changes_the_name() {
        string page = Page(Admin + "ZZEventArgs=UPDATE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=UPDATE&" + Code + "=B2&" + Name + "=Mass");
        Assert.Equal("Mass|ADMIN", Sql("SELECT OPT_NAME1 || '|' || ZCHG_USER FROM ZNOPTHDM WHERE OPT_CODE = 'B2'"));
        Assert.Equal("Mass", Field(page, Name));
    }

    [Fact]
    public void DELETE_removes_the_record_and_its_lines_and_shows_the_next() {
        // Deleting A1 is expected to remove its lines in ZNOPTDTM too, leaving one line, and the
        // page moves on to B2.
        string page = Page(Admin + "ZZEventArgs=DELETE&ZZEventStatus=VIEW&" + Code + "=A1");
        Assert.Equal("0", Sql("SELECT COUNT(*) FROM ZNOPTHDM WHERE OPT_CODE = 'A1'"));
        Assert.Equal("1", Sql("SELECT COUNT(*) FROM ZNOPTDTM"));
        Assert.Equal("B2", Field(page, Code));
    }

    [Fact]
    public void Another_event_goes_to_the_user_defined_handler() {
        // PRINT is not one of the built-in jobs, so the posted name is kept and no Edit control is
        // rendered.
        string page = Page(Admin + "ZZEventArgs=PRINT&ZZEventStatus=VIEW&" + Code + "=A1&" + Name + "=Posted");
        Assert.Equal("Posted", Field(page, Name));
        Assert.Equal("VIEW", Field(page, "ZZVIEW_STATUS_CODE"));
        Assert.DoesNotContain(">Edit<", page);
    }

    [Fact]
    public void An_unknown_live_block_has_no_access() {
        // The exception item has empty text after its logistic, and no record is shown.
        string page = Page("ZZLiveBlock=LB-NONE");
        Assert.Contains("<li>UID02602A NotAccessRight </li>", page);
        Assert.Equal("", Field(page, Code));
        Assert.DoesNotContain(">Edit<", page);
    }

    [Fact]
    public void A_user_without_the_security_right_sees_no_audit_captions() {
        // LB-VIEWER still sees records but not the audit span.
        string page = Page("ZZLiveBlock=LB-VIEWER");
        Assert.Equal("A1", Field(page, Code));
        Assert.DoesNotContain("Txt_ZNOPTHDM_UZADD_USER", page);
    }

    [Fact]
    public void PICKUP_of_a_grid_row_shows_its_record_and_a_bad_key_changes_nothing() {
        // The key is the last quoted argument of the zz(...) call on the grid row whose first cell
        // is C3; it is sent back URL-escaped as ZZEventOpts.
        string key = Regex.Match(Page("ZZLiveBlock=LB-ADMIN"), "&#39;([^&]*)&#39;\\)\"><td>C3<").Groups[1].Value;
        string page = Page(Admin + "ZZEventArgs=PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + Uri.EscapeDataString(key));
        Assert.Equal("Material", Field(page, Name));
        Assert.Contains("<tr class=\"pointer\" onclick=\"zz(&#39;PICKUP&#39;,&#39;VIEW&#39;,&#39;ZZEventOpts&#39;,&#39;" + key, page);
        // %25%25 arrives as "%%", which is not Base64, so the page keeps A1 and ZZVIEW_STATUS_CODE
        // comes back empty.
        page = Page(Admin + "ZZEventArgs=PICKUP&ZZEventStatus=VIEW&ZZEventOpts=%25%25&" + Code + "=A1");
        Assert.Equal("A1", Field(page, Code));
        Assert.Equal("", Field(page, "ZZVIEW_STATUS_CODE"));
    }

    [Fact]
    public void LOOKUP_on_one_column_finds_the_record_and_filters_the_grid() {
        string page = Page(Admin + "ZZEventArgs=LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=ZNOPTHDM.OPT_NAME1&Txt_Quick_Text=ize");
        Assert.Equal("B2", Field(page, Code));
        // The first row match is taken as the header, so Skip(1) counts data rows: only B2's name
        // contains "ize".
        Assert.Single(Regex.Matches(page, "<tr[ >]").Cast<Match>().Skip(1));
    }

    [Fact]
    public void LOOKUP_on_any_column_matches_a_name_as_well_as_a_code() {
        // With no column posted, Txt_Quick_Field comes back as ZZLOOKUP_ANY_COLUMN, and "ater"
        // matches Material, so C3 is shown and Colour is filtered out.
        string page = Page(Admin + "ZZEventArgs=LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Text=ater");
        Assert.Equal("ZZLOOKUP_ANY_COLUMN", Field(page, "Txt_Quick_Field"));
        Assert.Equal("C3", Field(page, Code));
        Assert.Contains("<td>Material</td>", page);
        Assert.DoesNotContain("<td>Colour</td>", page);
    }

    [Fact]
    public void ACTIVETAB_after_a_LOOKUP_with_no_column_restores_the_search_as_chosen() {
        // With ZZLOOKUP_ANY_COLUMN turned off, an empty column choice is kept as chosen. ZZPanels
        // from the LOOKUP page then brings back both the text B and the empty choice under
        // ACTIVETAB.
        Sql("UPDATE ZZSETTING SET SET_VALUE = 'NO' WHERE SET_CODE = 'ZZLOOKUP_ANY_COLUMN'");
        string page = Page(Admin + "ZZEventArgs=LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Text=B");
        Assert.Equal("B2", Field(page, Code));
        page = Page(Admin + "ZZEventArgs=ACTIVETAB&ZZEventStatus=VIEW&ZZPanels=" + Uri.EscapeDataString(Field(page, "ZZPanels")));
        Assert.Equal("B2", Field(page, Code));
        Assert.Equal("B", Field(page, "Txt_Quick_Text"));
        Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"\" selected>", page);
    }

    [Fact]
    public void The_grid_pages_by_fifteen_rows() {
        string page = Page("ZZLiveBlock=LB-ADMIN");
        // Sixteen rows give fifteen on page 0 and one on Wxf_PAGE=1, which is S7; Count - 1 drops
        // the header.
        Assert.Equal(15, Regex.Matches(page, "<tr[ >]").Count - 1);
        Assert.Contains(">Next page<", page);
        page = Page(Admin + "ZZEventArgs=ACTIVETAB&ZZEventStatus=VIEW&Wxf_PAGE=1");
        Assert.Equal(1, Regex.Matches(page, "<tr[ >]").Count - 1);
        Assert.Contains("<td>S7</td>", page);
        Assert.Contains(">Previous page<", page);
    }

    [Fact]
    public void The_custom_fields_are_shown_as_their_kind_of_input() {
        // Each CDF_ field renders as its kind of input (date, checkbox, number, text), and Rate's
        // label carries a star.
        string page = Page("ZZLiveBlock=LB-ADMIN");
        Assert.Contains("<label>Valid from <input type=\"date\" name=\"Txt_CDF_VALID_FROM\"", page);
        Assert.Contains("<label>Active <input type=\"checkbox\" name=\"Txt_CDF_ACTIVE\"", page);
        Assert.Contains("<label>Rate * <input type=\"number\" name=\"Txt_CDF_RATE\"", page);
        Assert.Contains("<label>Remark <input type=\"text\" name=\"Txt_CDF_REMARK\"", page);
    }
}
