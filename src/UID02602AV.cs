/*
 * Drives a web maintenance screen for one code table, with a key code and a name, plus a paged
 * grid with a quick lookup filter. OnInit must run first: it reads request state into properties,
 * opens the StreamContext shared by every helper, builds the input form (two fixed fields,
 * configurable extra fields, optional audit captions), sets up the lookup, and registers
 * everything on one Window. setValue copies input text into the entity and getValue copies the
 * entity back into the controls. Render then builds the toolbars, turns the lookup option and text
 * into a grid filter, processes the grid and writes the page through the Window.
 */
namespace Ixlelin.UserPanel
{
	using System ;
	using Ixlelin.Entity ;
	using Ixlelin.Framework ;
	using Ixlelin.Framework.UI ;
	using Ixlelin.Framework.Util ;
	using Ixlelin.Framework.Business ;
	using Dot.StreamObject;
	using System.IO;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	///		[Ixlelin 組織人事部薪資單位代號主檔]維護畫面
	/// </summary>
	public class UID02602AV
	{

		/// <summary>
		/// Tag passed to ZZTrace so log lines from this screen can be told apart.
		/// </summary>
		private const string ZFILE_NAME = "UID02602AV" ;
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// ④ 本類別與WEB的介面物件
		/// </summary>
		private XForm oXForm ;
		private StreamContext Trans ;
		private WebPanels objWebPanels = new WebPanels();

		/// <summary>
		/// ④ 事件處理介面物件與私用工具
		/// </summary>
		private XEventArgs objXEventArgs = new XEventArgs() ;
		/// <summary>
		/// Decides in OnInit whether the audit and security captions are added to the form at all.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission() ;
		/// <summary>
		/// Request and status store: filled in OnInit, read for IsPostBack in setValue, written
		/// with the view codes in Render, then handed to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus() ;
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();
		private Window oWindow = new Ixlelin.Framework.UI.Window();
		private WebBTNS objWebBTNS = new WebBTNS() ;

		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

		private WebCaption objZNOPTHDM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objZNOPTHDM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objZNOPTHDM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objZNOPTHDM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objZNOPTHDM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objZNOPTHDM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objZNOPTHDM_UZADD_DATE = new WebCaption();
		private WebCaption objZNOPTHDM_UZADD_USER = new WebCaption();
		private WebCaption objZNOPTHDM_UZCHG_DATE = new WebCaption();
		private WebCaption objZNOPTHDM_UZCHG_USER = new WebCaption();
		private WebCaption objZNOPTHDM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objZNOPTHDM_USTAGE_CODE = new WebCaption();
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		private WebCaption objZNOPTHDM_XUID_CODE = new WebCaption();

		/// <summary>
		/// Holds every configurable field control built in the OnInit loop, in the order the ZZCDF
		/// rows are read.
		/// </summary>
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();

		/// <summary>
		/// Handed to the window just before it renders.
		/// </summary>
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<Dot.StreamObject.LogisticException>() ;
		private string _ATVT_CODE = "";
		private string UID_CODE = "UID02602A" ;
		private string _DbName = "" ;
		/// <summary>
		/// Starts as "NONE"; this is separate from the entity's DATA_STATUS_CODE, which the
		/// toolbars read.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		/// <summary>
		/// 區分中英文的登入變數
		/// </summary>
		private string _LOGON_LANG = "" ;
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "" ;
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "" ;
		/// <summary>
		/// 登入者id
		/// </summary>
		private string _ZZLOGON_ID = "";

		/// <summary>
		/// ③ 本類別與EUI其他類別共享之物件
		/// </summary>
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();

		/// <summary>
		/// [Ixlelin 組織人事部薪資單位代號主檔]的類別物件
		/// </summary>
		private UID02602AE _UID02602AEntity =  new UID02602AE();

		private WebTextBox objZNOPTHDM_OPT_CODE = new WebTextBox();
		private WebTextBox objZNOPTHDM_OPT_NAME1 = new WebTextBox();
		/// <summary>
		///  將輸入塊中的資料讀到_UID02602AEntity物件
		/// </summary>
		public void setValue(){
			// The typed code is taken first so the link value below can override it.
			_UID02602AEntity.OPT_CODE = _Convert.ToString(objZNOPTHDM_OPT_CODE.Text);
			// Only on the first request (IsPostBack empty) does a non-empty lnk_ZNOPTHDM_OPT_CODE
			// request value replace the typed code; for example, opening the screen with "A01" in
			// that value gives OPT_CODE "A01" even if the box is blank. On postbacks the box text
			// is kept.
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_ZNOPTHDM_OPT_CODE") != "") {
					_UID02602AEntity.OPT_CODE = ZZGeneral.XRequest("lnk_ZNOPTHDM_OPT_CODE") ;
				}
			}
			_UID02602AEntity.OPT_NAME1 = _Convert.ToString(objZNOPTHDM_OPT_NAME1.Text);

		}

		/// <summary>
		///  [Ixlelin 組織人事部薪資單位代號主檔]的類別物件_UID02602AEntity讀出資料放到輸入塊中
		/// </summary>
		public void getValue(){

			// Also publishes the current code into the UID02602A panel slot XOPT_CODE, in addition
			// to the text box.
			objWebPanels["UID02602A","XOPT_CODE"] = _Convert.ToString(_UID02602AEntity.OPT_CODE);
			objZNOPTHDM_OPT_CODE.Text = _Convert.ToString(_UID02602AEntity.OPT_CODE);
			objZNOPTHDM_OPT_NAME1.Text = _Convert.ToString(_UID02602AEntity.OPT_NAME1);

			// The security and audit captions are filled here whether or not OnInit added them to
			// the form.
			objZNOPTHDM_USECURITY_CODE1.Text= _UID02602AEntity.USECURITY_CODE1 ;
			objZNOPTHDM_USECURITY_CODE2.Text= _UID02602AEntity.USECURITY_CODE2 ;
			objZNOPTHDM_USECURITY_CODE3.Text= _UID02602AEntity.USECURITY_CODE3 ;
			objZNOPTHDM_USECURITY_CODE4.Text= _UID02602AEntity.USECURITY_CODE4 ;
			objZNOPTHDM_USECURITY_CODE5.Text= _UID02602AEntity.USECURITY_CODE5 ;
			objZNOPTHDM_USECURITY_CODE6.Text= _UID02602AEntity.USECURITY_CODE6 ;
			objZNOPTHDM_USECURITY_RIGHT.Text= _UID02602AEntity.USECURITY_RIGHT.ToString() ;
			objZNOPTHDM_UZADD_DATE.Text= _UID02602AEntity.UZADD_DATE ;
			objZNOPTHDM_UZADD_USER.Text= _UID02602AEntity.UZADD_USER ;
			objZNOPTHDM_UZCHG_DATE.Text= _UID02602AEntity.UZCHG_DATE ;
			objZNOPTHDM_UZCHG_USER.Text= _UID02602AEntity.UZCHG_USER ;
		}


		/// <summary>
		/// 初始化，設畫面欄位參數
		/// </summary>
		/// <param name="objHttpContext"></param>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE = "UID02602A" ;
			this.DbName = ZZGeneral.DbName();
			_STATUS_DATA.OnInit( objHttpContext );
			// Stores the screen code and the query code QID02602A in the status store; the grid
			// set up later in OnInit uses the same query code.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02602A";
			// Copies the request's event and view values into properties; Render later writes the
			// two view codes back into the store.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"] ;
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"] ;
			ZZEventStage = _STATUS_DATA["ZZEventStage"] ;
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"] ;
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"] ;
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"] ;


			// 初始化 DB 連線
			Trans = new StreamContext(DbName)  ;
			// The live block read here selects the session entry that supplies the logon id and,
			// if needed, the language.
			Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			Ixlelin.Framework.XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

			// A language already in the status store wins; only when it is empty is the session
			// value used.
			if( LOGON_LANG =="" )
			{
				LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			//_Convert
			_Convert.ZZLiveBlock=ZZLiveBlock;
			_Convert.Trans = Trans  ;
	
			//_Captions
			_Captions = new ZZCaptions();
			_Captions.DbName  = DbName ;

			_DocsPermission.Trans = Trans  ; 
			
			// The tab form's panels replace the panels created with the field, so this must come
			// before oWindow.AddPanels.
			dbTab TabForm = new dbTab();
			TabForm.UID_CODE = UID_CODE; 
			TabForm.Trans = Trans; 
			TabForm.Create(); 
			objWebPanels = TabForm.Panels;   

			oWindow.AddPanels( objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG ;

			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			
			// Captions must be loaded before the first Caption call below.
			_Captions.LoadCaption();
			
			
			// The quick-field selector starts visible in VIEW state; when ZZLOOKUP_ANY_COLUMN is
			// on ("YES" is passed as the default), an any-column entry is added and the selector
			// is hidden.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";

			bool IsLookupAnyColumn = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			if (IsLookupAnyColumn)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			
			// Option values are table.column names; Render passes the chosen one to the grid as
			// the filter column.
			_WebOption.Add("ZNOPTHDM.OPT_CODE", _Captions.Caption(UID_CODE,"lbl_OPT_CODE"));
			_WebOption.Add("ZNOPTHDM.OPT_NAME1", _Captions.Caption(UID_CODE,"lbl_OPT_NAME1"));
			

			_WebLookup.UGET_CODE = "QDD02602A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			// The lookup is given the option list, so the lookup text and the selected option are
			// paired.
			_WebLookup.XWebOption = _WebOption;


			oWindow.AddLookUp( _WebLookup);

			// 初始化相關之工具
			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE ;
			objXOption.Trans = Trans  ;

			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans  ;

			ZZCDF objZZCDF = new ZZCDF() ;
			objZZCDF.UID_CODE = UID_CODE ;
			objZZCDF.Trans = Trans  ;

			this.oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;


			// The key code can only be typed in ADDNEW state, is required and holds 20 characters;
			// Index 104000 places it after the hidden directory box (102002) and before the name
			// (105000).
			objZNOPTHDM_OPT_CODE.Name = "Txt_ZNOPTHDM_OPT_CODE";
			objZNOPTHDM_OPT_CODE.OnBlurEvents = "" ;
			objZNOPTHDM_OPT_CODE.Length = 20;
			objZNOPTHDM_OPT_CODE.Height = 0;
			objZNOPTHDM_OPT_CODE.Decimal_Point = 0;
			objZNOPTHDM_OPT_CODE.STATUS_CODE = "ADDNEW";
			objZNOPTHDM_OPT_CODE.Compulsory = true;
			objZNOPTHDM_OPT_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_OPT_CODE");
			objZNOPTHDM_OPT_CODE.COLSPAN = 1;
			objZNOPTHDM_OPT_CODE.ROWSPAN = 1;
			objZNOPTHDM_OPT_CODE.Index = 104000;
			objZNOPTHDM_OPT_CODE.NEW_LINE = true;
			objZNOPTHDM_OPT_CODE.NEW_CELL = true;
			objZNOPTHDM_OPT_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objZNOPTHDM_OPT_CODE);


			// The name is editable in both ADDNEW and UPDATE states, is required and holds 40
			// characters.
			objZNOPTHDM_OPT_NAME1.Name = "Txt_ZNOPTHDM_OPT_NAME1";
			objZNOPTHDM_OPT_NAME1.OnBlurEvents = "" ;
			objZNOPTHDM_OPT_NAME1.Length = 40;
			objZNOPTHDM_OPT_NAME1.Height = 0;
			objZNOPTHDM_OPT_NAME1.Decimal_Point = 0;
			objZNOPTHDM_OPT_NAME1.STATUS_CODE = "ADDNEW,UPDATE";
			objZNOPTHDM_OPT_NAME1.Compulsory = true;
			objZNOPTHDM_OPT_NAME1.Caption = _Captions.Caption(UID_CODE,"lbl_OPT_NAME1");
			objZNOPTHDM_OPT_NAME1.COLSPAN = 1;
			objZNOPTHDM_OPT_NAME1.ROWSPAN = 1;
			objZNOPTHDM_OPT_NAME1.Index = 105000;
			objZNOPTHDM_OPT_NAME1.NEW_LINE = true;
			objZNOPTHDM_OPT_NAME1.NEW_CELL = true;
			objZNOPTHDM_OPT_NAME1.LINE_REVEAL = false;
			oXForm.AddObject(objZNOPTHDM_OPT_NAME1);



			AComponent objWebBase ;
			// 附加之 欄位 (CDF)
			objZZCDF.Process();
			// One control per configurable field row: CDF_TP_CODE "D" gives a date box, "L" a
			// check box, "N" a number box, and any other value a text box.
			foreach (VContexts objAttrE in objZZCDF.ZZCDFS)
			{

				if (objAttrE.getValue("CDF_TP_CODE")=="D" )					//日期
				{
					objWebBase = new WebDateBox();
				}
				else if (objAttrE.getValue("CDF_TP_CODE")=="L" )					//是非
				{
					objWebBase = new WebCheckBox();
				}
				else if (objAttrE.getValue("CDF_TP_CODE")=="N" )					//數字
				{
					objWebBase = new WebFloatBox();	
				}
				else
				{
					objWebBase = new WebTextBox();
				}
				// A row with CDF_CODE "X1" gets the control name "Txt_CDF_X1".
				objWebBase.Name = "Txt_CDF_" + objAttrE.getValue("CDF_CODE");			
				objWebBase.Length = objAttrE.getInteger("CDF_LENGTH");
				objWebBase.Height = 1;
				objWebBase.Decimal_Point = objAttrE.getInteger("DECIMAL_POINT");
				objWebBase.STATUS_CODE = objAttrE.getValue("STATUS_CODE");
				// Required exactly when the column is not nullable.
				objWebBase.Compulsory = !objAttrE.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up as a screen caption; otherwise the row's own
				// CDF_NAME01 text is used.
				if (objAttrE.getValue("LABEL_ID") != "" ) {
					objWebBase.Caption = _Captions.Caption(UID_CODE, objAttrE.getValue("LABEL_ID"));
				}
				else {
					objWebBase.Caption = objAttrE.getValue("CDF_NAME01");
				}
				objWebBase.COLSPAN = 1;
				objWebBase.ROWSPAN = 1;
				// ORDINAL sets where the field sits among the fixed fields, which use 104000 and
				// 105000.
				objWebBase.Index = objAttrE.getInteger("ORDINAL");
				objWebBase.NEW_LINE = true;
				objWebBase.NEW_CELL = true;
				objWebBase.LINE_REVEAL = false;
				_ZZCDFElect.Add(objWebBase);
				oXForm.AddObject( objWebBase);
			}


			// 額外加上 
			if (_DocsPermission.AccessRight( UID_CODE , ZZLOGON_ID,"SECURITY_CODE")) 
			{
				// NEW_LINE on the odd members makes the six codes appear as three pairs on
				// separate lines.
				objZNOPTHDM_USECURITY_CODE1.NEW_LINE = true;
				objZNOPTHDM_USECURITY_CODE1.Name = "Txt_ZNOPTHDM_USECURITY_CODE1";
				objZNOPTHDM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_CODE1);

				objZNOPTHDM_USECURITY_CODE2.Name = "Txt_ZNOPTHDM_USECURITY_CODE2";
				objZNOPTHDM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_CODE2);

				objZNOPTHDM_USECURITY_CODE3.NEW_LINE = true;
				objZNOPTHDM_USECURITY_CODE3.Name = "Txt_ZNOPTHDM_USECURITY_CODE3";
				objZNOPTHDM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_CODE3);

				objZNOPTHDM_USECURITY_CODE4.Name = "Txt_ZNOPTHDM_USECURITY_CODE4";
				objZNOPTHDM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_CODE4);

				objZNOPTHDM_USECURITY_CODE5.NEW_LINE = true;
				objZNOPTHDM_USECURITY_CODE5.Name = "Txt_ZNOPTHDM_USECURITY_CODE5";
				objZNOPTHDM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_CODE5);

				objZNOPTHDM_USECURITY_CODE6.Name = "Txt_ZNOPTHDM_USECURITY_CODE6";
				objZNOPTHDM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_CODE6);

				objZNOPTHDM_USECURITY_RIGHT.NEW_LINE = true;
				objZNOPTHDM_USECURITY_RIGHT.Name = "Txt_ZNOPTHDM_USECURITY_RIGHT";
				objZNOPTHDM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objZNOPTHDM_USECURITY_RIGHT);

				// NEW_LINE false keeps the stage caption on the same line as the security right
				// caption.
				objZNOPTHDM_USTAGE_CODE.NEW_LINE = false;
				objZNOPTHDM_USTAGE_CODE.Name = "Txt_ZNOPTHDM_USTAGE_CODE";
				objZNOPTHDM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
				oXForm.AuthObject(objZNOPTHDM_USTAGE_CODE);


				objZNOPTHDM_UZADD_DATE.NEW_LINE = true;
				objZNOPTHDM_UZADD_DATE.Name = "Txt_ZNOPTHDM_UZADD_DATE";
				objZNOPTHDM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
				oXForm.AuthObject(objZNOPTHDM_UZADD_DATE);


				objZNOPTHDM_UZADD_USER.Name = "Txt_ZNOPTHDM_UZADD_USER";
				objZNOPTHDM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
				oXForm.AuthObject(objZNOPTHDM_UZADD_USER);


				objZNOPTHDM_UZCHG_DATE.NEW_LINE = true;
				objZNOPTHDM_UZCHG_DATE.Name = "Txt_ZNOPTHDM_UZCHG_DATE";
				objZNOPTHDM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
				oXForm.AuthObject(objZNOPTHDM_UZCHG_DATE);


				objZNOPTHDM_UZCHG_USER.Name = "Txt_ZNOPTHDM_UZCHG_USER";
				objZNOPTHDM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
				oXForm.AuthObject(objZNOPTHDM_UZCHG_USER);
			}



			// Added for every user as a hidden field.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);


			// The screen-code caption is added for every user, with its text fixed to the screen
			// code.
			objZNOPTHDM_XUID_CODE.NEW_LINE = true;
			objZNOPTHDM_XUID_CODE.Name = "Txt_ZNOPTHDM_XUID_CODE";
			objZNOPTHDM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			objZNOPTHDM_XUID_CODE.Text= "UID02602A" ;
			oXForm.AuthObject(objZNOPTHDM_XUID_CODE);

  			_Captions.Caption(UID_CODE,"lbl_XUID_CODE");



			// Dependencies are processed after every field is on the form and passed to it in one
			// call.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);


			// The form joins the window only once all its fields are in place.
			oWindow.AddWebForm( oXForm);


#region "原动态格子"


			// The grid shows 15 rows per page in VIEW state and uses the same query code stored in
			// the status store above.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02602A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true; 
			_WebCellsPanel.DbName = DbName; 
			_WebCellsPanel.PageSize = 15;
			// The grid's own OnInit runs before lookup mode is switched on.
			_WebCellsPanel.OnInit(objHttpContext );
			_WebCellsPanel.WxfLook_Up = true;

			// USQL_CODE is set just above, so the grid is always added here.
			if (_WebCellsPanel.USQL_CODE  != "") 
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}


			
			oWindow.DbName  = DbName ;
			// The window is initialised last, after panels, lookup, form and grid have all been
			// added.
			oWindow.OnInit(objHttpContext );

#endregion




		}
		/// <summary>
		/// 輸出網頁
		/// </summary>
		/// <param name="objTextWriter"></param>
		public void Render(HtmlTextWriter objTextWriter)
		{

			// Publishes the grid's current view status and the view stage into the UID02602A panel
			// slots.
			objWebPanels.setValue("UID02602A","view_status", _WebCellsPanel.VIEW_STATUS );
			objWebPanels["UID02602A","stage"] = ZZVIEW_STAGEU_CODE ;
			// The BASIC toolbar is built from the entity's data status, and its buttons replace
			// objWebBTNS before being added to the window.
			dbToolbar objToolBar = new dbToolbar();
			objToolBar.BTNS_CODE = "BASIC;";
			objToolBar.UID_CODE = UID_CODE;
			objToolBar.Trans = Trans ;
			objToolBar.DATA_STATUS_CODE = _UID02602AEntity.DATA_STATUS_CODE ;
			objToolBar.Process();	
			objWebBTNS = objToolBar.XWebBTNS;
			

			// Function and print button sets are built from the same entity data status; the print
			// set also receives the view stage.
			ZZBTNS objZZBTNS = new ZZBTNS();
			objZZBTNS.BTNS_CODE = "UID02602A_FUNS;Basic_VFS";
			objZZBTNS.UID_CODE = UID_CODE;
			objZZBTNS.BTN_CLASS_CODE = "FUNS";
			objZZBTNS.Trans = Trans ;
			objZZBTNS.DATA_STATUS_CODE = _UID02602AEntity.DATA_STATUS_CODE ;
			objZZBTNS.Process();	
			if (objZZBTNS.BTNS !=null) 
			{
			}

		

			// 列印伏笔
			
			ZZBTNS objPRT = new ZZBTNS();
			objPRT.BTNS_CODE = "ADVANCE;UID02602A";
			objPRT.UID_CODE = UID_CODE;
			objPRT.BTN_CLASS_CODE = "PRINT";
			objPRT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE ;
			objPRT.Trans = Trans ;
			objPRT.DATA_STATUS_CODE = _UID02602AEntity.DATA_STATUS_CODE ;
			objPRT.Process();	
			if (objPRT.BTNS !=null) 
			{
			}

			oWindow.AddToolBar( objWebBTNS);
			
			// Shows the current view stage in the stage caption.
			objZNOPTHDM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE ;
			
			// Writes the view codes back into the status store, which the window receives below.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE ;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE ;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE ;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE ;
			
			_WebCellsPanel.Trans = Trans ;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE ;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE ;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// Gives the grid the entity's PK_DATA as its pointer value.
			_WebCellsPanel.Pointer_Value = _UID02602AEntity.PK_DATA;
			
			if (_WebCellsPanel.USQL_CODE  != "")  
			{
				// A filter is added only when both the option and the lookup text are non-empty.
				if ( _WebOption.Text !="" && _WebLookup.Text !="") 
				{					
					string xOption =""	;
					// Built only for the any-column case: ";ZNOPTHDM.OPT_CODE;ZNOPTHDM.OPT_NAME1".
					xOption += ";"	+ "ZNOPTHDM.OPT_CODE"			;
					xOption += ";"	+ "ZNOPTHDM.OPT_NAME1"			;	


					Dot.StreamObject.ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					// An option containing ";" is already a column list and is passed as it is in
					// any-column mode.
					if(_WebOption.Text.IndexOf(";")>=0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", xOption, _WebLookup.Text);
					}
					else
					{
						// A single column such as "ZNOPTHDM.OPT_NAME1" with text "abc" is passed
						// with no mode name.
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text , _WebLookup.Text) ;

					}
				}
				
			}

            // The grid is processed only after its pointer value and any filter are set, and
            // before the window renders.
            _WebCellsPanel.Process();			
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE  = "UID02602A";
			oWindow.Template  = "";
			oWindow.Trans  = Trans ;
			oWindow.Exceptions = Exceptions ;
			oWindow.Render(objTextWriter);
		}


		/// <summary>
		/// setValue, getValue and Render all work on whichever entity is current, so replacing it
		/// changes what they read and write.
		/// </summary>
		public UID02602AE Entity
		{
			get{ return _UID02602AEntity;}
			set{ _UID02602AEntity = value;}
		}
		/// <summary>
		/// Passes straight through to the lookup text that Render uses as the filter value.
		/// </summary>
		public string ZZLookup
		{
			get{ return _WebLookup.Text;}
			set{ _WebLookup.Text = value;}
		}
		/// <summary>
		/// Passes straight through to the selected option that Render uses to choose the filter
		/// column.
		/// </summary>
		public string ZZWebOption
		{
			get{ return _WebOption.Text;}
			set{ _WebOption.Text = value;}
		}
		/// <summary>
		/// OnInit replaces these panels with those built by the tab form.
		/// </summary>
		public WebPanels ZZPanels
		{
			get{ return objWebPanels;}
			set{ objWebPanels = value;}
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public string ZZLiveBlock
		{
			get{return _ZZLiveBlock;} set{_ZZLiveBlock=value;}
		}
		
		public string ZZLOGON_ID
		{
			get{return _ZZLOGON_ID;} set{_ZZLOGON_ID=value;}
		}
		public string ZZEventOpts
		{
			get{return _ZZEventOpts;} set{_ZZEventOpts=value;}
		}
		public string ZZVIEW_STATUS_CODE
		{
			get{return _ZZVIEW_STATUS_CODE;} set{_ZZVIEW_STATUS_CODE=value;}
		}
		public string ZZVIEW_STAGEU_CODE
		{
			get{return _ZZVIEW_STAGEU_CODE;} set{_ZZVIEW_STAGEU_CODE=value;}
		}
		public string ZZEventStatus
		{
			get{return _ZZEventStatus;} set{_ZZEventStatus=value;}
		}
		public string ZZEventStage
		{
			get{return _ZZEventStage;} set{_ZZEventStage=value;}
		}
		public string ZZEventArgs
		{
			get{return _ZZEventArgs;} set{_ZZEventArgs=value;}
		}
		public string LOGON_LANG
		{
			get{return _LOGON_LANG;} set{_LOGON_LANG=value;}
		}
		public string ATVT_CODE
		{
			get{ return _ATVT_CODE;} set{_ATVT_CODE=value;}
		}
		/// <summary>
		/// 資料狀態
		/// </summary>
		public string DATA_STATUS_CODE
		{
		    get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
	}
}
