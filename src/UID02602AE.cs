/*
 * Holds one option record, a code and a first name mapped to columns of table ZNOPTHDM, along with
 * status, exception and audit values that travel with it between the model and the view in
 * UID02602AUI. Only OPT_CODE and OPT_NAME1 carry column mappings; other code sets and reads the
 * remaining properties. Every string field starts as an empty string rather than null, and the
 * status starts as "Unproven", so a fresh instance never counts as a verified record.
 */
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel {
    public class UID02602AE : EntityObject {
        #region Constructor
        public UID02602AE()
            : base() {
        }
        #endregion

        #region Properties Of Entity
        /// <summary>
        /// Mapped to ZNOPTHDM.OPT_CODE. PK_DATA builds its key from this value, and the UI's PICKUP
        /// and ACTIVETAB paths set it before a retrieval.
        /// </summary>
        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "OPT_CODE")]
        public string OPT_CODE {
            get { return _OPT_CODE; }
            set { _OPT_CODE = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "OPT_NAME1")]
        public string OPT_NAME1 {
            get { return _OPT_NAME1; }
            set { _OPT_NAME1 = value; }
        }

        public string DATA_STATUS_CODE {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        public string ATVT_CODE {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        public string P_DATA {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        public Wxf Wxf {
            get { return _Wxf; }
            set { _Wxf = value; }
        }
        #endregion

        #region Properties Simulated
        /// <summary>
        /// Prefixes the code with "OPT_CODE=" and Base64-encodes the result, so OPT_CODE "A1"
        /// yields the encoding of "OPT_CODE=A1". It is computed on every read, so it follows later
        /// changes to OPT_CODE.
        /// </summary>
        public string PK_DATA {
            get {
                return ZZGeneral.Base64Encoder("OPT_CODE=" + OPT_CODE);
            }
        }
        #endregion

        #region TRACE SECURITY In ¨(SSSS)
        public string USECURITY_CODE1 {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }
        public string USECURITY_CODE2 {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }
        public string USECURITY_CODE3 {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }
        public string USECURITY_CODE4 {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }
        public string USECURITY_CODE5 {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }
        public string USECURITY_CODE6 {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }
        public int USECURITY_RIGHT {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }
        #endregion

        #region TRACE SECURITY In ¨(ZZZZ)
        public string UZADD_DATE {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        public string UZADD_USER {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        public string UZCHG_DATE {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        public string UZCHG_USER {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        #endregion
        #region Implementing of Anything

        private string _OPT_CODE = "";
        private string _OPT_NAME1 = "";

        /// <summary>
        /// The model fills this list. The UI commits and accepts the returned entity only when
        /// Count is zero, but it copies the list to the view in every case.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// OnRetrieve in the UI replaces the view's entity only when this reads "Verified", so the
        /// "Unproven" default is never accepted there.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        private string _ATVT_CODE = "";

        private string _P_DATA = "";
        /// <summary>
        /// Created up front so the property does not return null on a new instance.
        /// </summary>
        private Wxf _Wxf = new Wxf();

        #region Trace User Security In ¨(SSSS)
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// Starts at 50 rather than zero.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        #endregion

        #region Trace User Security In ¨(ZZZZ)
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";
        #endregion
        #endregion
    }

}
