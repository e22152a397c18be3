/*
 * Handles page events for the option record screen by passing data between a view object, which
 * holds the entity and screen state, and a model object, which reads and writes the record inside
 * a StreamContext transaction. OnInit copies the database name, event arguments, view status and
 * logon id out of the view, and it must run before Process, which opens the transaction on that
 * database name. Each handler passes the view's entity to a model call and gets back an entity
 * with an Exceptions list. Only when that list is empty does it commit and place the result in the
 * view; the exceptions go to the view either way.
 */
using System;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Service;
using Ixlelin.Framework.UI;

/// <summary>
/// Class User-Interface of Action Event ¨(CustomEvents)
/// </summary>

namespace Ixlelin.UserPanel
{
    public class UID02602AUI : BaseAction
    {
        #region Implementing of Anything in CustomEvents
        /// <summary>
        /// Source name passed with every trace message written here.
        /// </summary>
        private const string ZFILE_NAME = "UID02602AC";

        private const string IXLELIN_EDITION = "MIN";
        #endregion

        #region EventHandler for ¨(Programmer)
        /// <summary>
        /// Shared by OnRetrieve and OnUserDef. Each sets UDEF_CODE before calling the model, which
        /// overwrites the value left by an earlier call.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02602AM _UID02602AM = new UID02602AM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();
        private UID02602AV _UID02602AV = new UID02602AV();
        #endregion

        #region Constructor
        public UID02602AUI() {
        }
        #endregion
        #region Override EventHandler

        public override void OnRetrieve(string cDefined_Code) {
            _XEventArgs.UDEF_CODE = cDefined_Code;

            UID02602AE _CEntity = _UID02602AV.Entity;
            // For LOOKUP, the search text and column go into the event data for the model. They
            // are also saved in the panel state under "UID02602A", so that ACTIVETAB can restore
            // them.
            if (cDefined_Code == "LOOKUP") {
                if (_UID02602AV.ZZWebOption != "") {
                    if (_UID02602AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02602AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02602AV.ZZWebOption;
                        _UID02602AV.ZZPanels["UID02602A", "lookup"] = _UID02602AV.ZZLookup;
                        _UID02602AV.ZZPanels["UID02602A", "column"] = _UID02602AV.ZZWebOption;
                    }
                    else {
                        // An any-column search lists both mapped columns, which gives
                        // ";ZNOPTHDM.OPT_CODE;ZNOPTHDM.OPT_NAME1" with a leading separator. The
                        // panel still stores the marker "ZZLOOKUP_ANY_COLUMN" rather than this
                        // list, so a restored search comes back through this branch.
                        string cLookup_Column_Name = "";
                        cLookup_Column_Name += ";ZNOPTHDM.OPT_CODE";
                        cLookup_Column_Name += ";ZNOPTHDM.OPT_NAME1";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02602AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cLookup_Column_Name;
                        _UID02602AV.ZZPanels["UID02602A", "lookup"] = _UID02602AV.ZZLookup;
                        _UID02602AV.ZZPanels["UID02602A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else {
                    // Without a chosen column the search is on OPT_CODE.
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02602AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "OPT_CODE";
                    _UID02602AV.ZZPanels["UID02602A", "lookup"] = _UID02602AV.ZZLookup;
                    // Saves the empty column choice as it is, so a restored search lands in this
                    // branch again.
                    _UID02602AV.ZZPanels["UID02602A", "column"] = _UID02602AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP") {
                // PICKUP reads the event options as '|'-separated name=value pairs with Base64
                // decoding and keeps only the OPT_CODE entry as the key to load.
                Spliter objEventParams = new Spliter(_UID02602AV.ZZEventOpts);
                objEventParams.Separator = '|';
                objEventParams.Separatorb = '=';
                objEventParams.DecodeBase64 = true;
                objEventParams.Split();

                _CEntity.OPT_CODE = objEventParams["OPT_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB") {
                // ACTIVETAB restores the saved search, column, stage, view status and key; the key
                // comes from the panel entry "XOPT_CODE".
                _UID02602AV.ZZLookup = _UID02602AV.ZZPanels["UID02602A", "lookup"];
                _UID02602AV.ZZWebOption = _UID02602AV.ZZPanels["UID02602A", "column"];
                _UID02602AV.ZZEventStage = _UID02602AV.ZZPanels["UID02602A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02602AV.ZZPanels.getVContexts("UID02602A", "view_status");
                _CEntity.OPT_CODE = _UID02602AV.ZZPanels["UID02602A", "XOPT_CODE"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // Other codes, such as "NEXT" from OnDelete, reach the model with the entity
            // unchanged, and only UDEF_CODE tells the model what to fetch.
            UID02602AE _CEntityTemp = _UID02602AM.Retrieves(_XEventArgs, _CEntity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _CEntityTemp.DATA_STATUS_CODE);
            foreach (LogisticException oLogistic in _CEntityTemp.Exceptions) {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLogistic.Name + " - " + oLogistic.Logistic + " - " + oLogistic.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _CEntityTemp.Exceptions.Count);

            ZZTrace.Debug(ZFILE_NAME, _CEntityTemp.OPT_CODE);
            // Both branches apply the same rule. The view takes the returned entity, event status
            // and stage only when the model marked the entity "Verified"; otherwise it keeps its
            // current entity.
            if (cDefined_Code == "LOOKUP") {
                if (_CEntityTemp.DATA_STATUS_CODE == "Verified") {
                    _UID02602AV.Entity = _CEntityTemp;
                    _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                    _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
                }
            }
            else {
                if (_CEntityTemp.DATA_STATUS_CODE == "Verified") {
                    _UID02602AV.Entity = _CEntityTemp;
                    _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                    _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
                }
            }

            // Copied whether or not the entity was accepted, so errors from the model reach the
            // view.
            _UID02602AV.Exceptions = _CEntityTemp.Exceptions;
        }

        public override void OnDefault() {
            UID02602AE _CEntityTemp = _UID02602AM.Default(_UID02602AV.Entity);
            if (_CEntityTemp.Exceptions.Count == 0) {
                // Commits before the view is updated, and only when there are no exceptions. If
                // there are exceptions, nothing is committed here and Process closes the
                // transaction.
                Trans.Commit();
                _UID02602AV.Entity = _CEntityTemp;
                _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
            }

            _UID02602AV.Exceptions = _CEntityTemp.Exceptions;
        }
        public override void OnUpdate() {
            UID02602AE _CEntityTemp = _UID02602AM.Update(_UID02602AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _CEntityTemp.DATA_STATUS_CODE);
            foreach (LogisticException oLogistic in _CEntityTemp.Exceptions) {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLogistic.Name + " - " + oLogistic.Logistic + " - " + oLogistic.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _CEntityTemp.Exceptions.Count);
            if (_CEntityTemp.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02602AV.Entity = _CEntityTemp;
                _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
            }

            _UID02602AV.Exceptions = _CEntityTemp.Exceptions;
        }
        public override void OnAddNew() {
            UID02602AE _CEntityTemp = _UID02602AM.AddNew(_UID02602AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _CEntityTemp.DATA_STATUS_CODE);
            foreach (LogisticException oLogistic in _CEntityTemp.Exceptions) {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLogistic.Name + " - " + oLogistic.Logistic + " - " + oLogistic.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _CEntityTemp.Exceptions.Count);
            if (_CEntityTemp.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02602AV.Entity = _CEntityTemp;
                _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
            }

            _UID02602AV.Exceptions = _CEntityTemp.Exceptions;
        }
        public override void OnDelete() {
            UID02602AE _CEntityTemp = _UID02602AM.Delete(_UID02602AV.Entity);
            if (_CEntityTemp.Exceptions.Count == 0) {
                Trans.Commit();
                // After a committed delete, this loads another record into the view. The
                // exceptions it sets are then replaced by the delete's list at the end of
                // OnDelete.
                OnRetrieve("NEXT");
                _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
            }

            _UID02602AV.Exceptions = _CEntityTemp.Exceptions;
        }

        /// <summary>
        /// Sends the action, the code, the current view status and the sender name "UID02602A" to
        /// the model. Unlike the other handlers, this one never commits; an accepted result only
        /// updates the view.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code) {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02602AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02602A";

            UID02602AE _CEntityTemp = _UID02602AM.UserDefine(_XEventArgs, _UID02602AV.Entity);
            if (_CEntityTemp.Exceptions.Count == 0) {
                _UID02602AV.Entity = _CEntityTemp;
                _UID02602AV.ZZVIEW_STATUS_CODE = _UID02602AV.ZZEventStatus;
                _UID02602AV.ZZVIEW_STAGEU_CODE = _UID02602AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID02602AV.Exceptions = _CEntityTemp.Exceptions;
        }

        public override void Process() {
            try {
                // Opens a writeable transaction on the DbName set in OnInit and gives it to the
                // model before base.Process runs.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02602AM.Trans = Trans;
                _UID02602AM.ZZLiveBlock = _UID02602AV.ZZLiveBlock;
                _UID02602AM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException oLogistic) {
                _UID02602AV.Exceptions.Add(oLogistic);
                ZZTrace.Error(ZFILE_NAME, oLogistic);
                try {
                    Trans.RollBack();
                }
                catch (Exception ore) {
                    ZZTrace.Error(ZFILE_NAME, ore);
                }
            }
            catch (Exception oe) {
                ZZTrace.Error(ZFILE_NAME, oe);
                try {
                    Trans.RollBack();
                }
                catch (Exception ore) {
                    ZZTrace.Error(ZFILE_NAME, ore);
                }
            }
            finally {
                // Closes the transaction on every path: after a commit, after a rollback, or when
                // neither happened.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(System.Web.HttpContext objHttpContext) {
            // The view must initialize first because the values copied below are read from it.
            // setValue runs last, after the model has received the logon id.
            _UID02602AV.OnInit(objHttpContext);
            DbName = _UID02602AV.DbName;
            DbName = _UID02602AV.DbName;
            ZZEventArgs = _UID02602AV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02602AV.ZZVIEW_STATUS_CODE;
            _UID02602AM.ZZLOGON_ID = _UID02602AV.ZZLOGON_ID;
            _UID02602AV.setValue();
        }
        public override void Render(HtmlTextWriter objTextWriter) {
            _UID02602AV.getValue();
            _UID02602AV.Render(objTextWriter);
        }
        #endregion
    }
}
