// Stand-in for the framework's core (Ixlelin.Framework, .Business, .Service), which can't be had:
// the event arguments, a plain stand-in for the sign-in service whose live sessions are rows of the
// database script, and the base classes of the screen's model and action.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework {
    public class XEventArgs {
        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }
        public int Top { get; set; }
        public VContexts Data = new VContexts();
    }

    /// <summary>A plain stand-in for the sign-in service: its live sessions are rows of ZZLIVE.</summary>
    public class XLiveManagement {
        private static XLiveManagement _Instance = new XLiveManagement();
        public static XLiveManagement getInstance() {
            return _Instance;
        }
        public string DbName { get; set; }
        /// <summary>The live session's values (LOGON_ID, LOGON_LANG); empty for an unknown block.</summary>
        public VContexts this[string liveBlock] {
            get {
                StreamContext trans = new StreamContext(DbName);
                List<VContexts> rows = trans.Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", liveBlock);
                trans.Close();
                return rows.Count > 0 ? rows[0] : new VContexts();
            }
        }
    }
}

namespace Ixlelin.Framework.Business {
    public class BLogic {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }
    }
}

namespace Ixlelin.Framework.Service {
    /// <summary>The action the web framework calls for each request: OnInit, Process, Render.</summary>
    public class BaseAction {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }

        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnUpdate() { }
        public virtual void OnAddNew() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }

        /// <summary>Calls the one handler of ZZEventArgs.</summary>
        public virtual void Process() {
            switch (ZZEventArgs) {
                case "": case "FIRST": case "LAST": case "NEXT": case "PREV":
                case "CANCEL": case "LOOKUP": case "PICKUP": case "ACTIVETAB":
                    OnRetrieve(ZZEventArgs);
                    break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                default:
                    OnUserDef(ZZEventArgs, ZZGeneral.XRequest("ZZEventOpts"));
                    break;
            }
        }
    }
}
