using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// One detail line of an option in ZNOPTDTM, keyed by OPT_CODE and LINE_NO.
    /// </summary>
    public class ZNOPTDTMEntity : EntityObject {
        #region Properties Of Entity
        [AttributeMapping(TableName = "ZNOPTDTM", ColumnName = "OPT_CODE")]
        public string OPT_CODE {
            get { return _OPT_CODE; }
            set { _OPT_CODE = value; }
        }

        [AttributeMapping(TableName = "ZNOPTDTM", ColumnName = "LINE_NO")]
        public int LINE_NO {
            get { return _LINE_NO; }
            set { _LINE_NO = value; }
        }
        #endregion

        #region Implementing of Anything
        private string _OPT_CODE = "";
        private int _LINE_NO;
        #endregion
    }
}
