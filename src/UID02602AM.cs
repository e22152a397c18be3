/*
 * Business logic for one screen that keeps records keyed by OPT_CODE. It checks and defaults
 * entities, builds a grid of rows for a search, and pages through records one at a time by key. It
 * also adds, updates and deletes records; a delete also removes the detail rows that share the
 * OPT_CODE. Initialize must run first, because it copies the base class's ZZLiveBlock, Trans and
 * ZZLOGON_ID into the helper objects that every later method uses. Each public operation checks a
 * document right first and reports a failure by adding a LogisticException to the entity, not by
 * throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;

using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;


namespace Ixlelin.UserPanel
{
  public class UID02602AM : BLogic
  {
     
    /// <summary>
    /// Used as the source tag on the ZZTrace.Debug calls in Retrieves.
    /// </summary>
    private const string ZFILE_NAME = "UID02602AM";
    private const string  IXLELIN_EDITION = "MIN";
    
    /// <summary>
    /// Shared by Update and Delete, which each replace it before use; objCondition is likewise
    /// reassigned by Retrieves, Update and Delete, so none of them depends on a value left by an
    /// earlier call.
    /// </summary>
    private CriteriaRetrieve objRetrieveEntity;
    private List<EntityObject> objEntityContainer;
    private Condition objCondition;
  
    private ZZDefault objDefault=new ZZDefault();   
    private ZZDataPermission _DataPermission = new ZZDataPermission();
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
    private ZZSetting _Setting = new ZZSetting();
    private XConvert _Convert = new XConvert();
    /// <summary>
    /// Tags the defaults helper with the screen code so that Default looks up values for this
    /// screen.
    /// </summary>
    public UID02602AM() {
       objDefault.UID_CODE="UID02602A";
    }
    /// <summary>
    /// Must be called after the base class has its ZZLiveBlock, Trans and ZZLOGON_ID, and before
    /// any other method. The helpers copy those values here and do not pick up later changes.
    /// _DocsPermission is not given the logon id, because each AccessRight call passes it in.
    /// </summary>
    public void Initialize()
    {
        objDefault.ZZLiveBlock = base.ZZLiveBlock;
        objDefault.Trans       = base.Trans;
        objDefault.ZZLOGON_ID  = base.ZZLOGON_ID;
        _Convert.ZZLiveBlock = base.ZZLiveBlock;
        _Convert.Trans = base.Trans;
        //Business Logic
        _DataPermission.ZZLiveBlock = base.ZZLiveBlock;
        _DataPermission.Trans=base.Trans;
        _DataPermission.TABLE_NAME="ZNOPTHDM";
        _DataPermission.ZZLOGON_ID=base.ZZLOGON_ID;
        // Runs once here against ZNOPTHDM, so the AccessCondition, UpdateCondition and
        // DeleteCondition calls later can narrow queries by the user's data rights.
        _DataPermission.DataAccessRight();
        _DocsPermission.ZZLiveBlock=base.ZZLiveBlock;
        _DocsPermission.Trans=base.Trans;
        _Setting.ZZLOGON_ID  =base.ZZLOGON_ID;
        _Setting.Trans       =base.Trans;
    }

    /// <summary>
    /// Mutates and returns the same entity, so the caller's reference shows the trimmed code and
    /// any new exceptions. OPT_CODE must be non-null, since Trim is called on it before the
    /// emptiness check. Both fields are checked, so one call can add two DataMiss exceptions.
    /// </summary>
    public UID02602AE Verify(UID02602AE _Entity)
    {
      _Entity.OPT_CODE=_Entity.OPT_CODE.Trim();      
      if(Util.IsNullOrEmpty(_Entity.OPT_CODE))
      {
        _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataMiss",""));
      }
      if(Util.IsNullOrEmpty(_Entity.OPT_NAME1))
      {
        _Entity.Exceptions.Add(new LogisticException("OPT_NAME1","DataMiss",""));
      }
      
      return _Entity;
    }

    /// <summary>
    /// The returned list holds the same entity objects as the input, in the same order, each run
    /// through the single-entity Verify.
    /// </summary>
    public List<UID02602AE> Verify(List<UID02602AE> _Entitys)
    {
      List < UID02602AE > _EntityGroup=new List<UID02602AE>();
      foreach (UID02602AE _Entity in _Entitys)
      {
        _EntityGroup.Add(Verify(_Entity));
      }
      return _EntityGroup;
    }

    /// <summary>
    /// Each field is handed to objDefault with its current value, and the result replaces it; what
    /// getDefault returns for an already filled field is decided by ZZDefault.
    /// </summary>
    public UID02602AE Default(UID02602AE _Entity)
    {
      _Entity.OPT_CODE=objDefault.getDefault("OPT_CODE", _Entity.OPT_CODE);
      _Entity.OPT_NAME1=objDefault.getDefault("OPT_NAME1", _Entity.OPT_NAME1);
     
      return _Entity;
    }

    public List<UID02602AE> Default(List<UID02602AE> _Entitys)
    {
      List < UID02602AE > _EntityGroup=new List<UID02602AE>();
      foreach (UID02602AE _Entity in _Entitys)
      {
        _EntityGroup.Add(Default(_Entity));
      }
      return _EntityGroup;
    }

    /// <summary>
    /// Builds grid data for the search screen. The stored query QID02602A is narrowed by up to
    /// three type/value pairs taken from the event data, T1/V1 to T3/V3. The rows read are then
    /// copied into a Wxf, with a key string for each row.
    /// </summary>
    public UID02602AE Search(XEventArgs objEventArgs, UID02602AE _Entity)
    {
       if(!_DocsPermission.AccessRight("UID02602A",base.ZZLOGON_ID,"ACCESS"))
       {
          _Entity.Exceptions.Add(new LogisticException("UID02602A","NotAccessRight",""));
          return _Entity;
       }


      
       ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
       objZZSQLStatement.Trans = Trans;
       objZZSQLStatement.UID_CODE = "UID02602A";
       objZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
       // Asks for one row more than Top; with Top = 20, up to 21 rows are read, and QueryRows.Top
       // below repeats the same limit.
       objZZSQLStatement.Restrict =objEventArgs.Top+1;
       objZZSQLStatement.Process("QID02602A");
       ZZQLite objZZQLite = objZZSQLStatement.oZZQLite;
       // The first argument is passed empty for all three clauses.
       objZZQLite.AddXWhereClause("",objEventArgs.Data["T1"],objEventArgs.Data["V1"]);
       objZZQLite.AddXWhereClause("",objEventArgs.Data["T2"],objEventArgs.Data["V2"]);
       objZZQLite.AddXWhereClause("",objEventArgs.Data["T3"],objEventArgs.Data["V3"]);

       objZZQLite.Make();

  

       QueryRows objQueryRows=new Dot.StreamObject.QueryRows(Trans);
       objQueryRows.CommandText=objZZQLite.SQLStatement;      
       objQueryRows.Top=objEventArgs.Top+1;
    
       objQueryRows.Open();      
     
       Wxf  _Wxf=new Wxf();
       _Wxf.XDeclareStart();
           
       // Declares one Wxf column for each attribute mapping before any row is added, in mapping
       // order.
       foreach (AttributeMapping _AttributeMapping in objZZQLite.AttributeMappings) {
         _Wxf.XDeclare(_AttributeMapping);         
       }
       _Wxf.XDeclareFinal();

       int I;
       string PK_DATA;       
       ZZCOLUMN _ZZCOLUMN=new ZZCOLUMN();
       _ZZCOLUMN.Trans=base.Trans;
       object CurrentValue;
       while (!objQueryRows.EOF)
       {
         PK_DATA="";
         _Wxf.AddNew();
         I=0;
         foreach (AttributeMapping _AttributeMapping in objZZQLite.AttributeMappings) {
           // Reads the column by position, so the query's select list must follow the same order
           // as AttributeMappings.
           CurrentValue=objQueryRows[I];
           _Wxf[_AttributeMapping.Name]=CurrentValue;

           // Reloads column metadata for every column of every row; PK_COLUMN_BIT on the shared
           // _ZZCOLUMN object is only meaningful right after this call.
           _ZZCOLUMN.getDefault(_AttributeMapping.TableName,_AttributeMapping.ColumnName);
           if (_ZZCOLUMN.PK_COLUMN_BIT==true)
           {
             if (PK_DATA!="")
             {
               PK_DATA+="|";
             }
             // Each key column adds the encoded text "COLUMN=value", and the pieces are joined by
             // "|". With two key columns the row gets "enc(OPT_CODE=A1)|enc(KEY2=7)"; with no key
             // columns it stays empty.
             PK_DATA+=ZZGeneral.Base64Encoder(_AttributeMapping.ColumnName+"="+CurrentValue);
           }
           I++;
         }
         _Wxf.PK_DATA=PK_DATA;
         _Wxf.Update();
         objQueryRows.MoveNext();
       }
       objQueryRows.Close();
       _Entity.Wxf=_Wxf;
       
      
      
       return _Entity;
    }

    /// <summary>
    /// Loads one record into the entity. UDEF_CODE picks the mode: FIRST, LAST, NEXT, PREV, CANCEL,
    /// LOOKUP, ACTIVETAB, or any other value for a lookup by exact key. The mode decides the
    /// condition and sort order, and only the first row returned is copied back.
    /// </summary>
    public UID02602AE Retrieves(XEventArgs objEventArgs, UID02602AE _Entity)
    {
       if(!_DocsPermission.AccessRight("UID02602A",base.ZZLOGON_ID,"ACCESS"))
       {
          _Entity.Exceptions.Add(new LogisticException("UID02602A","NotAccessRight",""));
          return _Entity;
       }

      
       List < UID02602AE > _EntityGroup=new List<UID02602AE>();
       
       CriteriaRetrieve    objRetrieve=new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNOPTHDMEntity)); //EntityLayer
       objRetrieve.Top=objEventArgs.Top;
       objCondition=objRetrieve.NewCondition();
       // Sets the sort direction for every mode; LAST and PREV flip it so that the row they want
       // comes first.
       bool ZZOrderByAsc=_Setting.getBoolean("ZZOrderByAsc", "YES");


    
       string Column_Name;
       string Expression;
       Condition _ConditionSub;
       switch (objEventArgs.UDEF_CODE)
       {
         case "FIRST":
            objRetrieve.OrderBy("OPT_CODE",ZZOrderByAsc);      
         break;
         case "LAST":
            objRetrieve.OrderBy("OPT_CODE",!ZZOrderByAsc);      
         break;
         // Starts from P_DATA when it is filled, or else from the entity's OPT_CODE. With keys A,
         // B, C in ascending order and current key B, the condition "> B" sorted ascending returns
         // C first.
         case "NEXT":
           if (_Entity.P_DATA=="") {
              if (ZZOrderByAsc) {
                 objCondition.GreaterThan("OPT_CODE",_Entity.OPT_CODE);         
              }
              else {
                 objCondition.LessThan("OPT_CODE",_Entity.OPT_CODE);         
              }
           }
           else {
              if (ZZOrderByAsc) {
                 objCondition.GreaterThan("OPT_CODE",_Entity.P_DATA);         
              }
              else {
                 objCondition.LessThan("OPT_CODE",_Entity.P_DATA);         
              }
           }
           objRetrieve.OrderBy("OPT_CODE",ZZOrderByAsc);      
           break;
         // Mirrors NEXT but always starts from OPT_CODE. With keys A, B, C ascending and current
         // B, the condition "< B" sorted descending returns A first, the nearest smaller key.
         case "PREV":
           if (ZZOrderByAsc) {
              objCondition.LessThan("OPT_CODE",_Entity.OPT_CODE);         
           }
           else {
              objCondition.GreaterThan("OPT_CODE",_Entity.OPT_CODE);         
           }
           objRetrieve.OrderBy("OPT_CODE",!ZZOrderByAsc);      
           break;
         case "CANCEL":             
            objRetrieve.OrderBy("OPT_CODE",ZZOrderByAsc);      
         break;
         case "LOOKUP":
           ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...["+objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
           ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...["+objEventArgs.Data["LOOKUP_DATA"]);
           // A trailing ";" is appended before splitting, so "OPT_CODE;OPT_NAME1" splits into
           // three parts, the last one empty, and the loop runs three times.
           Column_Name=objEventArgs.Data["LOOKUP_COLUMN_NAME"];
           Column_Name+=";";
           string[] Column_Names=Column_Name.Split(';');           
           for(int i=0;i<Column_Names.Length;i++)
           {
             Expression=Column_Names[i];            
             // With more than one data entry, each column expression goes into its own
             // sub-condition; with only one, it is added straight to the main condition.
             if (objEventArgs.Data.Count>1)
             { 
               _ConditionSub=objCondition.NewCondition();
               _ConditionSub.Expression(Expression,objEventArgs.Data["LOOKUP_DATA"]);  
             }
             else {
               objCondition.Expression(Expression,objEventArgs.Data["LOOKUP_DATA"]);  
             }
           }
           objRetrieve.OrderBy("OPT_CODE",ZZOrderByAsc);      
       break;
       case "ACTIVETAB":
             if (_Entity.OPT_CODE!="")
            {
                objCondition.Equals("OPT_CODE",_Entity.OPT_CODE);         
            }
           objRetrieve.OrderBy("OPT_CODE",ZZOrderByAsc);      
       break;
       default:
            if (_Entity.OPT_CODE!="")
            {
                objCondition.Equals("OPT_CODE",_Entity.OPT_CODE);         
            }
           objRetrieve.OrderBy("OPT_CODE",ZZOrderByAsc);      
       break;
       }



       // Added after the switch so that the user's data-access filter applies in every mode,
       // including LOOKUP's sub-conditions.
       _DataPermission.AccessCondition(objCondition);
       List<ZNOPTHDMEntity> _ListEntity=Trans.RetrieveEntitys<ZNOPTHDMEntity>(objRetrieve);
       ZZTrace.Debug(ZFILE_NAME, "...123456...["+_ListEntity.Count);


       // Empty results are reported per mode: DataEOF past the last key, DataBOF before the first,
       // and DataBlank when FIRST or LAST find nothing at all.
       if (_ListEntity.Count == 0 &&
           objEventArgs.UDEF_CODE == "NEXT"
           ) {
          _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataEOF","DataEOF"));
          return _Entity;
       }
       
       if (_ListEntity.Count == 0 &&
           objEventArgs.UDEF_CODE == "PREV"
           ) {
          _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataBOF","DataBOF"));
          return _Entity;
       }
       
       if (_ListEntity.Count == 0 &&
          (objEventArgs.UDEF_CODE == "FIRST" || 
             objEventArgs.UDEF_CODE == "LAST") 
           ) {
          _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataBlank","DataBlank"));
          return _Entity;
       }
       
       // An empty LOOKUP or ACTIVETAB result leaves the entity as it came in, with no exception.
       // An empty CANCEL only marks the status Verified. An empty exact-key lookup does nothing.
       if (_ListEntity.Count == 0  && objEventArgs.UDEF_CODE == "LOOKUP") {
       }
       else if (_ListEntity.Count == 0  && objEventArgs.UDEF_CODE == "ACTIVETAB") {
       }
       else {
          if (_ListEntity.Count==0)
          {
             if (objEventArgs.UDEF_CODE=="CANCEL")
             {
               _Entity.DATA_STATUS_CODE="Verified";
             }
          }
          else {


               // Only the first row is used, which is why each mode's sort order puts the wanted
               // record first.
               ZNOPTHDMEntity _ENTITY=_ListEntity[0];
			   ZZTrace.IXLELIN_DEBUG_LOG = true;
               _Entity.OPT_CODE =_ENTITY.OPT_CODE;
               _Entity.OPT_NAME1 =_ENTITY.OPT_NAME1;
               _Entity.UZADD_DATE =_Convert.ToDateTimeString(_ENTITY.ZADD_DATE);
               _Entity.UZADD_USER =_ENTITY.ZADD_USER;
               _Entity.UZCHG_DATE =_Convert.ToDateTimeString(_ENTITY.ZCHG_DATE);
               _Entity.UZCHG_USER =_ENTITY.ZCHG_USER;
               _Entity.USECURITY_CODE1 =_ENTITY.ZSECURITY_CODE1;
               _Entity.USECURITY_CODE2 =_ENTITY.ZSECURITY_CODE2;
               _Entity.USECURITY_CODE3 =_ENTITY.ZSECURITY_CODE3;
               _Entity.USECURITY_CODE4 =_ENTITY.ZSECURITY_CODE4;
               _Entity.USECURITY_CODE5 =_ENTITY.ZSECURITY_CODE5;
               _Entity.USECURITY_CODE6 =_ENTITY.ZSECURITY_CODE6;
               _Entity.DATA_STATUS_CODE="Verified";
            }
       }
       return _Entity;
    }

    /// <summary>
    /// Stops at the first failure: missing ADDNEW right, then Verify errors, then an existing
    /// record with the same OPT_CODE. On success, the new record is saved with its add audit fields
    /// and the security codes from the user's data rights.
    /// </summary>
    public UID02602AE AddNew(UID02602AE _Entity)
    {
       
       if (_DocsPermission.AccessRight("UID02602A",base.ZZLOGON_ID,"ADDNEW") == false )
       {
          _Entity.Exceptions.Add(new LogisticException("UID02602A","NotAddnewRight",""));
          return _Entity;
       }

      
       _Entity.ATVT_CODE="ADDNEW";
       _Entity=Verify(_Entity); 
       if (_Entity.Exceptions.Count>0)
       {
         return _Entity;
       }
      


       ZNOPTHDMEntity _Entity2=new ZNOPTHDMEntity();
       ZZHDKeyLib objZZHDKeyLib=new ZZHDKeyLib();
       objZZHDKeyLib.Trans=base.Trans;
       _Entity2.OPT_CODE=_Entity.OPT_CODE;
       // Loads by the key set just above; Verified turns true only when a stored row was found,
       // which here means the code is already taken.
       base.Trans.RetrieveEntity(_Entity2);
       if (_Entity2.Verified==true)
       {
          _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataExist",_Entity.OPT_CODE));
          return _Entity;     
       }
       _Entity2.ZADD_DATE=System.DateTime.Now;
       _Entity2.ZADD_USER=base.ZZLOGON_ID;
       _DataPermission.TABLE_NAME="ZNOPTHDM";
       // Recomputed just before use, so that ACCESS_AUTH reflects this table when the security
       // codes and right are copied onto the new row.
       _DataPermission.DataAccessRight();
       _Entity2.ZSECURITY_CODE1=_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
       _Entity2.ZSECURITY_CODE2=_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
       _Entity2.ZSECURITY_CODE3=_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
       _Entity2.ZSECURITY_CODE4=_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
       _Entity2.ZSECURITY_CODE5=_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
       _Entity2.ZSECURITY_CODE6=_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
       _Entity2.ZSECURITY_RIGHT=_DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");     
       _Entity.UZADD_DATE=_Convert.ToDateTimeString(_Entity2.ZADD_DATE);
       _Entity.UZADD_USER=_Entity2.ZADD_USER;
       _Entity.UZCHG_DATE=_Convert.ToDateTimeString(_Entity2.ZCHG_DATE);
       _Entity.UZCHG_USER=_Entity2.ZCHG_USER;  
       _Entity.USECURITY_CODE1=_Entity2.ZSECURITY_CODE1;
       _Entity.USECURITY_CODE2=_Entity2.ZSECURITY_CODE2;
       _Entity.USECURITY_CODE3=_Entity2.ZSECURITY_CODE3;
       _Entity.USECURITY_CODE4=_Entity2.ZSECURITY_CODE4;
       _Entity.USECURITY_CODE5=_Entity2.ZSECURITY_CODE5;
       _Entity.USECURITY_CODE6=_Entity2.ZSECURITY_CODE6;   

      
       _Entity2.OPT_CODE =_Entity.OPT_CODE ;
       _Entity2.OPT_NAME1 =_Entity.OPT_NAME1 ;


       // All fields, key and name included, must be set before this save; the entity is marked
       // Verified only after SaveChanges returns.
       base.Trans.SaveChanges(_Entity2);
       _Entity.DATA_STATUS_CODE="Verified";
       return _Entity;
    }
    
    /// <summary>
    /// Loads the stored row by OPT_CODE, limited by the user's update rights. It then writes the
    /// name with change audit fields and copies the stored audit and security values back to the
    /// entity. A row that is missing, or that the rights exclude, reports DataNotFd.
    /// </summary>
    public UID02602AE Update(UID02602AE _Entity)  //(C# Function)
    {
       if (_DocsPermission.AccessRight("UID02602A",base.ZZLOGON_ID,"UPDATE") == false )
       {
          _Entity.Exceptions.Add(new LogisticException("UID02602A","NotUpdateRight",""));
          return _Entity;
       }

       
       _Entity.ATVT_CODE="UPDATE";
       //DATA KEY MISS
       if (_Entity.OPT_CODE =="")
       {
           _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataMiss","")); 
       }
       _Entity=Verify(_Entity); 
       if (_Entity.Exceptions.Count>0)
       {
         return _Entity;
       }
      

       objRetrieveEntity=new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNOPTHDMEntity)); //EntityLayer
       objCondition=objRetrieveEntity.NewCondition();
       objCondition.Equals("OPT_CODE",_Entity.OPT_CODE) ;
       // Rows the user may not update are filtered out here, so they come back as not found
       // instead of as a separate rights error.
       _DataPermission.UpdateCondition(objCondition);
       EntityObject _EntityObject=base.Trans.RetrieveEntity(objRetrieveEntity);
       if (_EntityObject !=null)
       {
         ZNOPTHDMEntity _Entity2=(ZNOPTHDMEntity)_EntityObject; 
         if (_Entity2.Verified==true)
         {
               // Only the change fields are stamped; the ZADD fields and security codes keep their
               // stored values and are copied back to the entity after the save.
               _Entity2.ZCHG_DATE=System.DateTime.Now;
               _Entity2.ZCHG_USER=base.ZZLOGON_ID; 
               _Entity2.OPT_CODE =_Entity.OPT_CODE ;
               _Entity2.OPT_NAME1 =_Entity.OPT_NAME1 ;


               base.Trans.SaveChanges(_Entity2);
               _Entity.UZADD_DATE=_Convert.ToDateTimeString(_Entity2.ZADD_DATE);
               _Entity.UZADD_USER=_Entity2.ZADD_USER;
               _Entity.UZCHG_DATE=_Convert.ToDateTimeString(_Entity2.ZCHG_DATE);
               _Entity.UZCHG_USER=_Entity2.ZCHG_USER;
               _Entity.USECURITY_CODE1=_Entity2.ZSECURITY_CODE1;
               _Entity.USECURITY_CODE2=_Entity2.ZSECURITY_CODE2;
               _Entity.USECURITY_CODE3=_Entity2.ZSECURITY_CODE3;
               _Entity.USECURITY_CODE4=_Entity2.ZSECURITY_CODE4;
               _Entity.USECURITY_CODE5=_Entity2.ZSECURITY_CODE5;
               _Entity.USECURITY_CODE6=_Entity2.ZSECURITY_CODE6;   
               _Entity.DATA_STATUS_CODE="Verified";
         }
         else {
            _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataNotFd","")); 
         }
       }
       else {
            _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataNotFd","")); 
       }
       
      
       return _Entity;
    }    

    /// <summary>
    /// Deletes the header row found by OPT_CODE under the user's delete rights, then every detail
    /// row with the same code. If the header is not found, no detail rows are touched.
    /// </summary>
    public UID02602AE Delete(UID02602AE _Entity)  //(C# Function)
    {
       if (_DocsPermission.AccessRight("UID02602A",base.ZZLOGON_ID,"DELETE") == false )
       {
          _Entity.Exceptions.Add(new LogisticException("UID02602A","NotDeleteRight",""));
          return _Entity;
       }
      


       _Entity.ATVT_CODE="DELETE";
       //DATA KEY MISS
       if (_Entity.OPT_CODE =="")
       {
           _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataMiss","")); 
           return _Entity; 
       }
      
       objRetrieveEntity=new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNOPTHDMEntity)); //EntityLayer
       objCondition=objRetrieveEntity.NewCondition();
       objCondition.Equals("OPT_CODE",_Entity.OPT_CODE) ;
       _DataPermission.DeleteCondition(objCondition);
       EntityObject _EntityObject=base.Trans.RetrieveEntity(objRetrieveEntity);
       if (_EntityObject !=null)
       {
         if (_EntityObject.Verified==true)
         {
           // The header is deleted first; the detail rows are then found by OPT_CODE alone, with
           // no data-permission condition, and each one is deleted.
           base.Trans.DeleteEntity(_EntityObject);

           //자식 DETAIL_ENTIRY 삭제
            CriteriaRetrieve objRetrieveEntity2=new CriteriaRetrieve(typeof(ZNOPTDTMEntity)); //EntityLayer
            objCondition=objRetrieveEntity2.NewCondition();
            objCondition.Equals("OPT_CODE",_Entity.OPT_CODE);
            List<EntityObject> _EntityObjectLine = base.Trans.RetrieveEntitys(objRetrieveEntity2);
    
          
            for (int z = 0; z < _EntityObjectLine.Count; z++)
            {
               base.Trans.DeleteEntity(_EntityObjectLine[z]);
            }
         }
         else {
            _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataNotFd","")); 
            return _Entity;
         }
       }
       else {
            _Entity.Exceptions.Add(new LogisticException("OPT_CODE","DataNotFd","")); 
       }
       
      
       return _Entity;
    }    

    /// <summary>
    /// Returns the entity unchanged; no user-defined action is handled for this screen.
    /// </summary>
    public UID02602AE UserDefine(XEventArgs cMethod,UID02602AE _Entity)
    {
       return _Entity;
    }

  }
}
