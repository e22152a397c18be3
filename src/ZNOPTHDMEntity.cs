/*
 * Holds one row of ZNOPTHDM as a plain property bag. Each public property reads and writes its own
 * private field, and carries an AttributeMapping that names the table and the column it stands
 * for, so mapping code can find the columns by reflection over these attributes. No property
 * checks, trims or converts the value it is given.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// One row of the option table ZNOPTHDM, with its audit and security stamps.
    /// </summary>
    public class ZNOPTHDMEntity : EntityObject {
        #region Properties Of Entity
        /// <summary>
        /// OPT_CODE is also the column name of the first mapped property of ZNOPTDTMEntity, whose
        /// rows are the detail lines of an option.
        /// </summary>
        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "OPT_CODE")]
        public string OPT_CODE {
            get { return _OPT_CODE; }
            // Any value is stored as it is, null included, so the "" set at construction holds
            // only until the first assignment.
            set { _OPT_CODE = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "OPT_NAME1")]
        public string OPT_NAME1 {
            get { return _OPT_NAME1; }
            set { _OPT_NAME1 = value; }
        }

        /// <summary>
        /// The audit stamps are plain DateTime values with no time zone or kind handling here.
        /// </summary>
        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE {
            get { return _ZADD_DATE; }
            set { _ZADD_DATE = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZADD_USER")]
        public string ZADD_USER {
            get { return _ZADD_USER; }
            set { _ZADD_USER = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE {
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER {
            get { return _ZCHG_USER; }
            set { _ZCHG_USER = value; }
        }

        /// <summary>
        /// The six security codes are separate properties, each mapped to its own column, and
        /// nothing in this class ties one to another.
        /// </summary>
        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 {
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }

        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 {
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }

        /// <summary>
        /// ZSECURITY_RIGHT is the only int column of the row.
        /// </summary>
        [AttributeMapping(TableName = "ZNOPTHDM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT {
            get { return _ZSECURITY_RIGHT; }
            set { _ZSECURITY_RIGHT = value; }
        }
        #endregion

        #region Implementing of Anything
        /// <summary>
        /// The string fields start as "", so a freshly built entity gives empty strings, not null,
        /// for every text column.
        /// </summary>
        private string _OPT_CODE = "";
        private string _OPT_NAME1 = "";
        /// <summary>
        /// The DateTime fields have no initializer, so they begin at default(DateTime), which is
        /// DateTime.MinValue, until a value is assigned.
        /// </summary>
        private DateTime _ZADD_DATE;
        private string _ZADD_USER = "";
        private DateTime _ZCHG_DATE;
        private string _ZCHG_USER = "";
        private string _ZSECURITY_CODE1 = "";
        private string _ZSECURITY_CODE2 = "";
        private string _ZSECURITY_CODE3 = "";
        private string _ZSECURITY_CODE4 = "";
        private string _ZSECURITY_CODE5 = "";
        private string _ZSECURITY_CODE6 = "";
        /// <summary>
        /// The field starts at 0 until a value is assigned.
        /// </summary>
        private int _ZSECURITY_RIGHT;
        #endregion
    }
}
