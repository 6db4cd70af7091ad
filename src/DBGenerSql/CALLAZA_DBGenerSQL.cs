/*
 * Applies a schema package, held as DataSets in a Hashtable, to a company database through DI API
 * metadata objects and SQL commands. It covers user tables and their fields, functions,
 * procedures, indexes and views, user-defined objects, and permission tree entries. Each public
 * entry point opens a log section, runs its private creators in a fixed order, and folds their
 * booleans and exceptions into one result, logging failures and showing them in a message box.
 * Every creator advances one item counter passed by ref and raises callaza_Inserting after each
 * handled item with the caller's total, so a single progress display can span all phases. A storno
 * flag set from outside is checked before each item and ends the running loop early; the status
 * texts and message width must be set through the write-only properties before a run.
 */
using System;
using System.Linq;

namespace CALLAZA.Base.DBGenerSql
{
  /// <summary>
  /// One instance serves a whole generation run: the company, add-on context and log writer come in
  /// through the constructor, status texts through the properties, and each public method reads its
  /// own DataSet from a fixed Hashtable key, so the methods can be called separately or one after
  /// another.
  /// </summary>
  public class CALLAZA_DBGenerSQL
  {
    #region Members
    /// <summary>
    /// Add-on context used throughout: it supplies the prefixes, the messages language suffix, the
    /// CLCReq suffix, the business helper that runs raw SQL, and the application object whose
    /// MessageBox shows errors.
    /// </summary>
    private CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_i_clsAddOn;
    /// <summary>
    /// Company from which every metadata object is taken with GetBusinessObject or UserTables; each
    /// method that takes such a COM object releases it with ReleaseComObject in its own finally
    /// block or before taking the next one.
    /// </summary>
    private SAPbobsCOM.Company callaza_i_sboCompany;
    /// <summary>
    /// A table, object or permission name counts as the add-on's own when it contains this prefix
    /// anywhere (IndexOf, not a start match); an empty prefix would match every name, because
    /// IndexOf of an empty string returns 0.
    /// </summary>
    private System.String callaza_i_sPrefixNamespace = "";
    /// <summary>
    /// Second prefix, tested only when it is not empty, so an empty value here never turns every
    /// name into a match the way IndexOf("") would.
    /// </summary>
    private System.String callaza_i_sPrefixNamespace2 = "";
    /// <summary>
    /// Storno flag read before each item of every creator loop and again after each public phase;
    /// once true, the current loop breaks and the public method returns false and reports the
    /// GenStorno text.
    /// </summary>
    private System.Boolean callaza_i_bStorno;
    /// <summary>
    /// Width handed to CALLAZA_m_AlignMessage with every status line; the methods here never read
    /// it for anything else, so it must be set before a run.
    /// </summary>
    private System.Int32 callaza_i_iProcessMessageWidth;
    /// <summary>
    /// Log writer shared by all phases; it is only passed on to the CALLAZA_UpgradeLog helpers and
    /// never opened or closed here.
    /// </summary>
    private System.IO.StreamWriter callaza_i_swLog;
    /// <summary>
    /// Separator placed between an item name and its status suffix, so a line reads as name, this
    /// text, then one of the status texts below, and is also passed to AlignMessage as the padding
    /// text.
    /// </summary>
    private System.String callaza_i_sDistance = "\t..... ";
    /// <summary>
    /// Status suffix used for items left as they were: already present, unchanged, or outside both
    /// prefixes and so not touched at all.
    /// </summary>
    private System.String callaza_i_sExist = "";
    /// <summary>
    /// Suffix appended when an Add or a CREATE succeeded for a new item.
    /// </summary>
    private System.String callaza_i_sGenOK = "";
    /// <summary>
    /// Suffix appended when an existing table, field or permission was updated successfully.
    /// </summary>
    private System.String callaza_i_sModOK = "";
    /// <summary>
    /// Suffix used only by CALLAZA_m_ModifyUserField, when the package asks for a smaller field
    /// size than the one in the database and the field is therefore left unchanged.
    /// </summary>
    private System.String callaza_i_sNotModOK = "";
    /// <summary>
    /// Suffix appended when an Add, an Update or a CREATE failed; it also marks the failed item in
    /// the progress event raised from the SQL object catches.
    /// </summary>
    private System.String callaza_i_sGenChyba = "";
    /// <summary>
    /// Text logged and shown in a message box when a phase ends with the storno flag set.
    /// </summary>
    private System.String callaza_i_sGenStorno = "";

    /// <summary>
    /// Raised once per handled item with the total, the running count, the item name and its
    /// aligned status line; handlers run synchronously inside the creator loops.
    /// </summary>
    public event callaza_InsertingEventHandler callaza_Inserting;

    #endregion
    #region Constructor
    /// <summary>
    /// Stores the collaborators and copies both prefixes from the add-on at once; the log writer
    /// arrives by ref, but only its current value is kept in the field.
    /// </summary>
    public CALLAZA_DBGenerSQL(CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_a_clsAddOn, SAPbobsCOM.Company callaza_a_sboCompany, ref System.IO.StreamWriter callaza_a_swLog)
    {
      this.callaza_i_clsAddOn = callaza_a_clsAddOn;
      this.callaza_i_sboCompany = callaza_a_sboCompany;
      this.callaza_i_swLog = callaza_a_swLog;

      // Prefixes are read a single time here, so later changes to the add-on's prefix properties
      // do not reach an instance already built.
      this.callaza_i_sPrefixNamespace = callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace;
      this.callaza_i_sPrefixNamespace2 = callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace2;
    }
    #endregion
    #region Properties
    /// <summary>
    /// Write-only; setting true during a run, for example from a callaza_Inserting handler, stops
    /// the creator loop before its next item.
    /// </summary>
    public System.Boolean CALLAZA_p_Storno
    {
      set { this.callaza_i_bStorno = value; }
    }

    /// <summary>
    /// Write-only width passed to every AlignMessage call; with no set it stays 0.
    /// </summary>
    public System.Int32 CALLAZA_p_ProcessMessageWidth
    {
      set { this.callaza_i_iProcessMessageWidth = value; }
    }

    /// <summary>
    /// Write-only status texts; each one defaults to an empty string, so an unset property leaves
    /// only the name and separator in the status line.
    /// </summary>
    public System.String CALLAZA_p_Exist
    {
      set { this.callaza_i_sExist = value; }
    }

    /// <summary>
    /// Suffix for successful creation; see the field of the same meaning above.
    /// </summary>
    public System.String CALLAZA_p_GenOK
    {
      set { this.callaza_i_sGenOK = value; }
    }

    /// <summary>
    /// Suffix for successful modification of an existing item.
    /// </summary>
    public System.String CALLAZA_p_ModOK
    {
      set { this.callaza_i_sModOK = value; }
    }

    /// <summary>
    /// Suffix for a field that could not be resized down.
    /// </summary>
    public System.String CALLAZA_p_NotModOK
    {
      set { this.callaza_i_sNotModOK = value; }
    }

    /// <summary>
    /// Suffix for any failed Add, Update or CREATE.
    /// </summary>
    public System.String CALLAZA_p_GenChyba
    {
      set { this.callaza_i_sGenChyba = value; }
    }

    /// <summary>
    /// Text reported when a phase ends because of storno.
    /// </summary>
    public System.String CALLAZA_p_GenStorno
    {
      set { this.callaza_i_sGenStorno = value; }
    }

    #endregion
    #region Public methods
    /// <summary>
    /// Creates user tables and then their fields from the DataSet under "COMPANY_DS", returning
    /// false on any failed item, on storno, or on an exception, which is logged and shown rather
    /// than rethrown.
    /// </summary>
    public System.Boolean CALLAZA_m_DBGenerCompany(System.Collections.Hashtable callaza_a_htTemp, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      try
      {
        // A missing key yields a null DataSet; the creator then throws while reading its Tables,
        // and that exception ends up in the catch below.
        System.Data.DataSet callaza_o_dsClassDatasest = (System.Data.DataSet)callaza_a_htTemp["COMPANY_DS"];

        // Opens the "DATABASE" section of the upgrade log before any item line is written.
        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_StartLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_htTemp, "DATABASE");
        // Forcing a collection and waiting for finalizers lets COM wrappers left unreferenced by
        // earlier work be finalized before this phase takes new business objects.
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // Fields are attempted only when every table succeeded, since a field of a table that
        // failed to be created would have nowhere to go.
        if (CALLAZA_m_CreateUserTables(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount))
        {
          if (CALLAZA_m_CreateUserFields(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount))
          {
          }
          else
          {
            callaza_a_bReturn = false;
          }
        }
        else
        {
          callaza_a_bReturn = false;
        }

        // Checked after the creators because they only break out of their loops on storno; this
        // turns that early end into a failure the user sees.
        if (callaza_i_bStorno == true)
        {
          callaza_a_bReturn = false;

          CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_sGenStorno);
          callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sGenStorno, 1, "", "", "");
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        // Private creators rethrow with their own step name prefixed, for example
        // "CreateUserFields :: CreateUserField :: {TAB1.U_QTY} message", so the shown text names
        // where it failed.
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_eError.Message);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_eError.Message, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Runs the SQL object creators from the DataSet under "SP_DS": functions, procedures, indexes,
    /// then views, each only when the DataSet has a table of that name; the error text of a failing
    /// creator comes back through the out parameter.
    /// </summary>
    public System.Boolean CALLAZA_m_DBGenerStoredProcedures(System.Collections.Hashtable callaza_a_htTemp, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount, out System.String callaza_a_sErrorMessage)
    {
      callaza_a_sErrorMessage = "";
      System.Boolean callaza_a_bReturn = true;

      try
      {
        System.Data.DataSet callaza_o_dsClassDatasest = (System.Data.DataSet)callaza_a_htTemp["SP_DS"];

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_StartLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_htTemp, "STORED PROCEDURES");
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // Functions are created before procedures and views, so a procedure or view in the same
        // package can refer to a function already created in this run.
        if (callaza_o_dsClassDatasest.Tables.Contains("function"))
        {
          // These creators catch their own exceptions and return false, so a failure here does not
          // stop the later kinds from being attempted.
          if (CALLAZA_m_CreateFunctions(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount, out callaza_a_sErrorMessage))
          {
          }
          else
          {
            callaza_a_bReturn = false;
          }
        }
        if (callaza_o_dsClassDatasest.Tables.Contains("procedure"))
        {
          if (CALLAZA_m_CreateStoredProcedures(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount, out callaza_a_sErrorMessage))
          {
          }
          else
          {
            callaza_a_bReturn = false;
          }
        }
        // Indexes come after functions and procedures and before views; each index row names its
        // own table.
        if (callaza_o_dsClassDatasest.Tables.Contains("index"))
        {
          if (CALLAZA_m_CreateIndexes(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount, out callaza_a_sErrorMessage))
          {
          }
          else
          {
            callaza_a_bReturn = false;
          }
        }
        if (callaza_o_dsClassDatasest.Tables.Contains("view"))
        {
          if (CALLAZA_m_CreateViews(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount, out callaza_a_sErrorMessage))
          {
          }
          else
          {
            callaza_a_bReturn = false;
          }
        }

        // Same storno handling as the other entry points: false, a log line and a message box.
        if (callaza_i_bStorno == true)
        {
          callaza_a_bReturn = false;

          CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_sGenStorno);
          callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sGenStorno, 1, "", "", "");
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_eError.Message);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_eError.Message, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Creates or updates user-defined objects from the DataSet under "OB_DS"; tables and fields
    /// should already exist, since the objects refer to them by name.
    /// </summary>
    public System.Boolean CALLAZA_m_DBGenerObjects(System.Collections.Hashtable callaza_a_htTemp, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      try
      {
        System.Data.DataSet callaza_o_dsClassDatasest = (System.Data.DataSet)callaza_a_htTemp["OB_DS"];

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_StartLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_htTemp, "USER-DEFINED OBJECTS");
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // The single creator either returns false for failed items or throws, which the catch
        // below logs and shows.
        if (CALLAZA_m_CreateUserObjects(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount))
        {
        }
        else
        {
          callaza_a_bReturn = false;
        }

        if (callaza_i_bStorno == true)
        {
          callaza_a_bReturn = false;

          CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_sGenStorno);
          callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sGenStorno, 1, "", "", "");
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_eError.Message);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_eError.Message, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Creates or renames permission tree entries from the DataSet under "UP_DS".
    /// </summary>
    public System.Boolean CALLAZA_m_DBGenerPermission(System.Collections.Hashtable callaza_a_htTemp, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      try
      {
        System.Data.DataSet callaza_o_dsClassDatasest = (System.Data.DataSet)callaza_a_htTemp["UP_DS"];

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_StartLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_htTemp, "USER PERMISSION");
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // The creator reads the "Permission" table, filtered to the add-on's messages language.
        if (CALLAZA_m_CreateUserPermissionTree(callaza_o_dsClassDatasest, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount))
        {
        }
        else
        {
          callaza_a_bReturn = false;
        }

        if (callaza_i_bStorno == true)
        {
          callaza_a_bReturn = false;

          CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_sGenStorno);
          callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sGenStorno, 1, "", "", "");
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_eError.Message);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_eError.Message, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }
    #endregion
    #region Private methods

    #region UserTables
    /// <summary>
    /// Walks the rows of the "Table" DataTable and, for each name carrying a prefix, adds the user
    /// table when GetByKey misses or updates its description when it differs; failures set the
    /// result to false but the loop goes on, and only an exception ends it.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateUserTables(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      String callaza_o_sTableName = String.Empty;
      String callaza_o_sDescription = String.Empty;
      // Column for a localized description: with a messages language of "X" the column
      // "DescriptionX" is used when the table has it, otherwise plain "Description".
      String callaza_o_sMessagesDescription = "Description" + callaza_i_clsAddOn.CALLAZA_p_MessagesLng;
      // Rows whose column "CLCreate" plus CLCReq holds "NO" (any case) are skipped entirely: no
      // database call, no counter step and no event.
      System.String callaza_o_sCLCriteria = "CLCreate" + callaza_i_clsAddOn.CALLAZA_p_CLCReq;
      System.Boolean callaza_o_bCreate = true;
      // Table type used when the package row has no BoUTBTableType column.
      System.String callaza_o_sTableTypeDefault = "bott_NoObject";
      System.String callaza_o_sTableType = String.Empty;

      SAPbobsCOM.UserTablesMD callaza_o_sboUserTablesMD = null;

      System.Int32 callaza_o_iTablesMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iTablesCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        // One UserTablesMD object serves every row of the loop and is released once in the finally
        // block.
        callaza_o_sboUserTablesMD = callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserTables);

        foreach (System.Data.DataRow callaza_o_drRow in callaza_a_dsClassDataset.Tables["Table"].Rows)
        {
          // Storno is checked before each row, so the table being handled when the flag is set is
          // still finished.
          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          callaza_o_bCreate = true;
          if (callaza_o_drRow.Table.Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drRow[callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
          {
            callaza_o_bCreate = false;
          }
          if (callaza_o_bCreate)
          {
            callaza_o_sTableName = callaza_o_drRow["Name"].ToString();
            if (callaza_o_drRow.Table.Columns.Contains(callaza_o_sMessagesDescription))
            {
              callaza_o_sDescription = callaza_o_drRow[callaza_o_sMessagesDescription].ToString();
            }
            else
            {
              callaza_o_sDescription = callaza_o_drRow["Description"].ToString();
            }
            // The type is reset to the default for every row, so a value read for one row never
            // carries over to the next.
            callaza_o_sTableType = callaza_o_sTableTypeDefault;
            if (callaza_o_drRow.Table.Columns.Contains("BoUTBTableType"))
            {
              callaza_o_sTableType = callaza_o_drRow["BoUTBTableType"].ToString();
            }

            callaza_o_sInsertingCurrent = callaza_o_sTableName;
            // Only names with a prefix are created or compared; others are reported with the Exist
            // text without any database call.
            if (callaza_o_sTableName.IndexOf(callaza_i_sPrefixNamespace) != -1 || (callaza_i_sPrefixNamespace2 != "" ? callaza_o_sTableName.IndexOf(callaza_i_sPrefixNamespace2) != -1 : false))
            {
              // GetByKey returns false when no table of that name exists, which is the only case
              // that leads to Add.
              if (!callaza_o_sboUserTablesMD.GetByKey(callaza_o_sTableName))
              {
                callaza_o_sboUserTablesMD.TableName = callaza_o_sTableName;
                callaza_o_sboUserTablesMD.TableDescription = callaza_o_sDescription;
                // Unrecognized type strings leave the TableType property as the object holds it.
                CALLAZA_m_SetBoUTBTableType(callaza_o_sboUserTablesMD, callaza_o_sTableType);

                // DI API Add returns 0 on success; any other code marks this table as failed and
                // writes an error entry to the log.
                if (callaza_o_sboUserTablesMD.Add() == 0)
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sTableName + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
                }
                else
                {
                  callaza_a_bReturn = false;
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sTableName + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                  CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserTables");
                }
              }
              else
              {
                // For an existing table only the description is compared and updated; the table
                // type from the package is not applied to it.
                if (callaza_o_sDescription != callaza_o_sboUserTablesMD.TableDescription)
                {
                  callaza_o_sboUserTablesMD.TableDescription = callaza_o_sDescription;
                  if (callaza_o_sboUserTablesMD.Update() == 0)
                  {
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sTableName + callaza_i_sDistance + callaza_i_sModOK, callaza_i_sDistance);
                  }
                  else
                  {
                    callaza_a_bReturn = false;
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sTableName + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                    CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "ModifyUserTables");
                  }
                }
                else
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sTableName + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
                }
              }
            }
            else
            {
              callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sTableName + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
            }

            // The shared counter moves for every row not skipped by the CLCreate rule, whether the
            // table was added, updated, left or failed, so the progress count matches the caller's
            // total.
            callaza_a_iIncrementCount++;
            callaza_o_iTablesCount = callaza_a_iIncrementCount;
            CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iTablesMax, callaza_o_iTablesCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserTables");
        // Any exception ends the whole loop; the message is rethrown with "CreateUserTables :: "
        // in front for the public method to log.
        throw new System.Exception("CreateUserTables :: " + callaza_a_eError.Message);
      }
      finally
      {
        // Releasing the COM object here frees it whether the loop finished, broke on storno or
        // threw.
        if (callaza_o_sboUserTablesMD != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserTablesMD);
          callaza_o_sboUserTablesMD = null;
        }
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Maps the package's type text, trimmed and compared in upper case, to the DI enum; for
    /// example " bott_Document" sets bott_Document, and an unknown text changes nothing.
    /// </summary>
    private void CALLAZA_m_SetBoUTBTableType(SAPbobsCOM.UserTablesMD callaza_a_sboUserTablesMD, System.String callaza_a_sBoUTBTableType)
    {
      switch (callaza_a_sBoUTBTableType.ToUpper().Trim())
      {
        case "BOTT_NOOBJECT":
          callaza_a_sboUserTablesMD.TableType = SAPbobsCOM.BoUTBTableType.bott_NoObject;
          break;
        case "BOTT_DOCUMENT":
          callaza_a_sboUserTablesMD.TableType = SAPbobsCOM.BoUTBTableType.bott_Document;
          break;
        case "BOTT_DOCUMENTLINES":
          callaza_a_sboUserTablesMD.TableType = SAPbobsCOM.BoUTBTableType.bott_DocumentLines;
          break;
        case "BOTT_MASTERDATA":
          callaza_a_sboUserTablesMD.TableType = SAPbobsCOM.BoUTBTableType.bott_MasterData;
          break;
        case "BOTT_MASTERDATALINES":
          callaza_a_sboUserTablesMD.TableType = SAPbobsCOM.BoUTBTableType.bott_MasterDataLines;
          break;
      }
    }
    #endregion
    #region UserFields
    /// <summary>
    /// Goes through each table row and its child rows over the "Table_Column" relation, creating
    /// fields missing from the table and handing existing ones to CALLAZA_m_ModifyUserField; a
    /// failed field sets the result to false while the loops go on.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateUserFields(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      System.Collections.ArrayList callaza_o_arTableCurrentUserFields = null;

      SAPbobsCOM.UserFieldsMD callaza_o_sboUserFieldsMD = null;

      // True at the start of each table so that the first field line of that table is set off by a
      // line break in its status text.
      System.Boolean callaza_o_bShowInsertingMessage;

      String callaza_o_sTableName = String.Empty;
      String callaza_o_sUserFieldName = String.Empty;
      String callaza_o_sName = String.Empty;
      String callaza_o_sDescription = String.Empty;
      String callaza_o_sMessagesDescription = "Description" + callaza_i_clsAddOn.CALLAZA_p_MessagesLng;
      String callaza_o_sBoFieldTypes = String.Empty;
      String callaza_o_sBoFldSubTypes = String.Empty;
      String callaza_o_sSize = String.Empty;
      String callaza_o_sDefaultValue = String.Empty;
      System.String callaza_o_sLinkedSystemObject = String.Empty;
      System.String callaza_o_sCLCriteria = "CLCreate" + callaza_i_clsAddOn.CALLAZA_p_CLCReq;
      System.Boolean callaza_o_bCreate = true;

      System.Int32 callaza_o_iFieldsMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iFieldsCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      // Relation joining a table row to its field rows; the DataSet must define it under this name
      // or GetChildRows fails.
      System.String callaza_o_sTableRelational = "Table_Column";

      try
      {
        foreach (System.Data.DataRow callaza_o_drRow in callaza_a_dsClassDataset.Tables["Table"].Rows)
        {
          callaza_o_bShowInsertingMessage = true;

          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          callaza_o_bCreate = true;
          // A table row marked "NO" skips all of its field rows as well.
          if (callaza_o_drRow.Table.Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drRow[callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
          {
            callaza_o_bCreate = false;
          }
          if (callaza_o_bCreate)
          {
            callaza_o_sTableName = callaza_o_drRow["Name"].ToString();
            // The current field names are read once per table, before its field rows are handled,
            // and are compared against "U_" plus each package name.
            callaza_o_arTableCurrentUserFields = CALLAZA_m_GetUserFields(callaza_o_sTableName);

            foreach (System.Data.DataRow callaza_o_drChildRow in callaza_o_drRow.GetChildRows(callaza_o_sTableRelational))
            {
              // Breaking here leaves only the field loop; the table loop then sees the flag at its
              // next row and stops too.
              if (callaza_i_bStorno == true)
              {
                callaza_a_bReturn = false;
                break;
              }

              callaza_o_bCreate = true;
              // The same CLCreate rule applies to each field row on its own.
              if (callaza_o_drChildRow.Table.Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drChildRow[callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
              {
                callaza_o_bCreate = false;
              }
              if (callaza_o_bCreate)
              {
                // A new UserFieldsMD is taken for each field so that properties set or loaded for
                // the previous field are not carried into this one; the old one is released first.
                if (callaza_o_sboUserFieldsMD != null)
                {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserFieldsMD);
                  callaza_o_sboUserFieldsMD = null;
                }
                callaza_o_sboUserFieldsMD = callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);

                callaza_o_sName = callaza_o_drChildRow["Name"].ToString();
                // Only the lookup key is trimmed: " QTY" gives "U_QTY", while the untrimmed name
                // goes on to the create and modify calls.
                callaza_o_sUserFieldName = "U_" + callaza_o_sName.Trim();

                callaza_o_sInsertingCurrent = callaza_o_sName;
                if (callaza_o_drChildRow.Table.Columns.Contains(callaza_o_sMessagesDescription))
                {
                  callaza_o_sDescription = callaza_o_drChildRow[callaza_o_sMessagesDescription].ToString();
                }
                else
                {
                  callaza_o_sDescription = callaza_o_drChildRow["Description"].ToString();
                }

                callaza_o_sBoFieldTypes = callaza_o_drChildRow["BoFieldType"].ToString();
                callaza_o_sBoFldSubTypes = callaza_o_drChildRow["BoFldSubType"].ToString();

                // A missing Size column or a DBNull value gives "0", which CALLAZA_m_SetSize can
                // parse; an empty string would not parse.
                callaza_o_sSize = "0";
                if (callaza_o_drChildRow.Table.Columns.Contains("Size") && callaza_o_drChildRow["Size"] != System.DBNull.Value)
                {
                  callaza_o_sSize = callaza_o_drChildRow["Size"].ToString();
                }

                // Reset for each field, so a table without a DefaultValue column sends an empty
                // default.
                callaza_o_sDefaultValue = String.Empty;
                if (callaza_o_drChildRow.Table.Columns.Contains("DefaultValue"))
                {
                  callaza_o_sDefaultValue = callaza_o_drChildRow["DefaultValue"].ToString();
                }

                callaza_o_sLinkedSystemObject = String.Empty;

                // A name absent from the current list is created; any name found there is handed
                // to the modify path.
                if (!callaza_o_arTableCurrentUserFields.Contains(callaza_o_sUserFieldName))
                {
                  if (!CALLAZA_m_CreateUserField(callaza_o_sboUserFieldsMD, callaza_o_sTableName, callaza_o_sName, callaza_o_sDescription, callaza_o_sBoFieldTypes, callaza_o_sBoFldSubTypes, callaza_o_sSize, callaza_o_sDefaultValue, callaza_o_sLinkedSystemObject, ref callaza_o_sInsertingCurrentMessage))
                  {
                    callaza_a_bReturn = false;
                  }
                }
                else
                {
                  if (!CALLAZA_m_ModifyUserField(callaza_o_sboUserFieldsMD, callaza_o_sTableName, callaza_o_sName, callaza_o_sDescription, callaza_o_sBoFieldTypes, callaza_o_sBoFldSubTypes, callaza_o_sSize, callaza_o_sDefaultValue, callaza_o_sLinkedSystemObject, ref callaza_o_sInsertingCurrentMessage))
                  {
                    callaza_a_bReturn = false;
                  }
                }

                // The first field line of each table gets a leading "\r\n"; later lines of the
                // same table are aligned without it.
                if (callaza_o_bShowInsertingMessage)
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, "\r\n" + callaza_o_sInsertingCurrentMessage, callaza_i_sDistance);
                  callaza_o_bShowInsertingMessage = false;
                }
                else
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sInsertingCurrentMessage, callaza_i_sDistance);
                }

                // Counted once per field row handled, after the table row itself was counted in
                // CALLAZA_m_CreateUserTables.
                callaza_a_iIncrementCount++;
                callaza_o_iFieldsCount = callaza_a_iIncrementCount;
                CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iFieldsMax, callaza_o_iFieldsCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
              }
            }
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserFields");
        // Exceptions from the field helpers already carry their own prefix and the field name, and
        // gain "CreateUserFields :: " here.
        throw new System.Exception("CreateUserFields :: " + callaza_a_eError.Message);
      }
      finally
      {
        // Releases the last UserFieldsMD taken in the loop; earlier ones were released as each new
        // one was taken.
        if (callaza_o_sboUserFieldsMD != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserFieldsMD);
          callaza_o_sboUserFieldsMD = null;
        }
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Fills a fresh UserFieldsMD from the package values and adds it; returns false with the
    /// GenChyba status on a non-zero Add result and rethrows any exception with the table and field
    /// name in braces.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateUserField(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD, System.String callaza_a_sTableName, System.String callaza_a_sUserFieldName, System.String callaza_a_sDescription, System.String callaza_a_sBoFieldTypes, System.String callaza_a_sBoFldSubTypes, System.String callaza_a_sSize, System.String callaza_a_sDefaultValue, System.String a_sLinkedSystemObject, ref System.String callaza_a_sInsertingCurrentMessage)
    {
      System.Boolean callaza_a_bReturn = true;

      try
      {
        // Tables with a prefix are user tables and take "@" in front, so a package table "TAB1"
        // with a matching prefix becomes "@TAB1"; other names, such as system tables, are used as
        // they stand.
        if (callaza_a_sTableName.IndexOf(callaza_i_sPrefixNamespace) != -1 || (callaza_i_sPrefixNamespace2 != "" ? callaza_a_sTableName.IndexOf(callaza_i_sPrefixNamespace2) != -1 : false))
        {
          callaza_a_sboUserFieldsMD.TableName = "@" + callaza_a_sTableName;
        }
        else
        {
          callaza_a_sboUserFieldsMD.TableName = callaza_a_sTableName;
        }

        // The name goes in without "U_"; the status line adds that prefix when it shows table and
        // field.
        callaza_a_sboUserFieldsMD.Name = callaza_a_sUserFieldName;
        callaza_a_sboUserFieldsMD.Description = callaza_a_sDescription;
        callaza_a_sboUserFieldsMD.DefaultValue = callaza_a_sDefaultValue;

        // Type is set before the subtype and both before the size, because CALLAZA_m_SetSize reads
        // Type and SubType to decide whether EditSize applies.
        CALLAZA_m_SetBoFieldTypes(callaza_a_sboUserFieldsMD, callaza_a_sBoFieldTypes);
        CALLAZA_m_SetBoFldSubTypes(callaza_a_sboUserFieldsMD, callaza_a_sBoFldSubTypes);

        CALLAZA_m_SetSize(callaza_a_sboUserFieldsMD, callaza_a_sSize);

        if (callaza_a_sboUserFieldsMD.Add() == 0)
        {
          // Status line such as "TAB1.U_QTY" plus the separator and the GenOK text; the caller
          // aligns it afterwards.
          callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sGenOK;
        }
        else
        {
          callaza_a_bReturn = false;

          callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sGenChyba;
          CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserField");
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserField");
        // The braces hold the table and field, for example "{TAB1.U_QTY}", so the logged text
        // identifies the field that threw.
        throw new System.Exception("CreateUserField :: {" + callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + "} " + callaza_a_eError.Message);
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Finds an existing field's FieldID in CUFD, loads it, and updates description, default and,
    /// for plain alpha or numeric fields, a larger size; smaller sizes are refused with the
    /// NotModOK status and nothing is written.
    /// </summary>
    private System.Boolean CALLAZA_m_ModifyUserField(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD, System.String callaza_a_sTableName, System.String callaza_a_sUserFieldName, System.String callaza_a_sDescription, System.String callaza_a_sBoFieldTypes, System.String callaza_a_sBoFldSubTypes, System.String callaza_a_sSize, System.String callaza_a_sDefaultValue, System.String a_sLinkedSystemObject, ref System.String callaza_a_sInsertingCurrentMessage)
    {
      System.Boolean callaza_a_bReturn = true;

      // AliasID is matched with the name as given, without "U_"; the table id is put in later in
      // place of the marker text.
      System.String callaza_o_sSQLCommand = "SELECT \"FieldID\" FROM \"CUFD\" WHERE \"TableID\"=N'callaza_parameter' AND \"AliasID\"=N'" + callaza_a_sUserFieldName.Replace("'", "''") + "'";
      System.String callaza_o_sTableName = "";
      System.String callaza_o_sResult = "";

      System.Boolean callaza_o_bUpdate = false;
      System.Boolean callaza_o_bOutOfRange = false;

      try
      {
        if (callaza_a_sTableName.IndexOf(callaza_i_sPrefixNamespace) != -1 || (callaza_i_sPrefixNamespace2 != "" ? callaza_a_sTableName.IndexOf(callaza_i_sPrefixNamespace2) != -1 : false))
        {
          callaza_o_sTableName = "@" + callaza_a_sTableName;
        }
        else
        {
          callaza_o_sTableName = callaza_a_sTableName;
        }

        // Quotes in the table name are doubled before it replaces the marker, so the value stays
        // inside its N'...' literal.
        callaza_o_sSQLCommand = callaza_o_sSQLCommand.Replace("callaza_parameter", callaza_o_sTableName.Replace("'", "''"));
        callaza_o_sResult = callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_GetFirstValueFromRecord(callaza_o_sSQLCommand);
        // An empty result means no CUFD row for this table and alias, and the field is reported
        // with the Exist text without any update.
        if (callaza_o_sResult != "")
        {
          // UserFieldsMD is keyed by table name and numeric FieldID, which is why the id is read
          // from CUFD first.
          if (callaza_a_sboUserFieldsMD.GetByKey(callaza_o_sTableName, callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ParseInt(callaza_o_sResult)))
          {
            if (callaza_a_sDescription != callaza_a_sboUserFieldsMD.Description)
            {
              callaza_a_sboUserFieldsMD.Description = callaza_a_sDescription;
              callaza_o_bUpdate = true;
            }
            if (callaza_a_sDefaultValue != callaza_a_sboUserFieldsMD.DefaultValue)
            {
              callaza_a_sboUserFieldsMD.DefaultValue = callaza_a_sDefaultValue;
              callaza_o_bUpdate = true;
            }
            // Size is compared only when the stored field is alpha or numeric with subtype none,
            // the same cases in which CALLAZA_m_SetSize writes EditSize for numeric and plain
            // alpha.
            if (callaza_a_sboUserFieldsMD.Type == SAPbobsCOM.BoFieldTypes.db_Alpha || callaza_a_sboUserFieldsMD.Type == SAPbobsCOM.BoFieldTypes.db_Numeric)
            {
              if (callaza_a_sboUserFieldsMD.SubType == SAPbobsCOM.BoFldSubTypes.st_None)
              {
                System.Int32 callaza_o_iSize = callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ParseInt(callaza_a_sSize);
                if (callaza_o_iSize != callaza_a_sboUserFieldsMD.EditSize)
                {
                  // Example: stored EditSize 50 and package size 30 sets the out-of-range flag;
                  // package size 100 calls SetSize and marks the field for update.
                  if (callaza_o_iSize < callaza_a_sboUserFieldsMD.EditSize)
                  {
                    callaza_o_bOutOfRange = true;
                  }
                  else
                  {
                    CALLAZA_m_SetSize(callaza_a_sboUserFieldsMD, callaza_a_sSize);
                    callaza_o_bUpdate = true;
                  }
                }
              }
            }

            // The out-of-range case wins over any description or default change, so none of those
            // changes are written for that field.
            if (callaza_o_bOutOfRange)
            {
              callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sNotModOK;
            }
            else if (callaza_o_bUpdate)
            {
              // Update runs only when something differed; an unchanged field gets the Exist status
              // and no call.
              if (callaza_a_sboUserFieldsMD.Update() == 0)
              {
                callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sModOK;
              }
              else
              {
                callaza_a_bReturn = false;

                callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sGenChyba;
                CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "ModifyUserField");
              }
            }
            else
            {
              callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sExist;
            }
          }
          else
          {
            // A FieldID found in CUFD that GetByKey cannot load is also reported with the Exist
            // text, with no update and a true result.
            callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sExist;
          }
        }
        else
        {
          callaza_a_sInsertingCurrentMessage = callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + callaza_i_sDistance + callaza_i_sExist;
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "ModifyUserField");
        // The exception text names the field in braces and is prefixed with this step for the
        // caller to wrap again.
        throw new System.Exception("ModifyUserField :: {" + callaza_a_sTableName + ".U_" + callaza_a_sUserFieldName + "} " + callaza_a_eError.Message);
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Returns the names of the fields a table has now, for the create-or-modify choice in
    /// CALLAZA_m_CreateUserFields; prefixed tables are read through the company's UserTables
    /// collection, others through a CUFD query.
    /// </summary>
    private System.Collections.ArrayList CALLAZA_m_GetUserFields(System.String callaza_a_sTableName)
    {
      System.Collections.ArrayList callaza_a_arReturn = null;

      CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_o_DataSupply = null;

      SAPbobsCOM.Fields callaza_o_Fields = null;
      SAPbobsCOM.UserFields callaza_o_UserFields = null;
      SAPbobsCOM.UserTable callaza_o_UserTable = null;
      SAPbobsCOM.UserTables callaza_o_UserTables = null;

      try
      {
        callaza_a_arReturn = new System.Collections.ArrayList();

        // For a prefixed table the DI collections are walked down to Fields and each Field.Name is
        // collected; the table is looked up by its package name without "@".
        if (callaza_a_sTableName.IndexOf(callaza_i_sPrefixNamespace) != -1 || (callaza_i_sPrefixNamespace2 != "" ? callaza_a_sTableName.IndexOf(callaza_i_sPrefixNamespace2) != -1 : false))
        {
          callaza_o_UserTables = callaza_i_sboCompany.UserTables;
          callaza_o_UserTable = callaza_o_UserTables.Item(callaza_a_sTableName);
          callaza_o_UserFields = callaza_o_UserTable.UserFields;
          callaza_o_Fields = callaza_o_UserFields.Fields;

          foreach (SAPbobsCOM.Field callaza_o_Field in callaza_o_Fields)
          {
            callaza_a_arReturn.Add(callaza_o_Field.Name);
          }
        }
        else
        {
          // For other tables the CUFD rows are read and each AliasID is given "U_" in front, so
          // both branches return names in the same form as the lookup key.
          System.String callaza_o_sSQLCommandGetUserFields = "SELECT \"TableID\",\"FieldID\",\"AliasID\" FROM \"CUFD\" WHERE \"TableID\"=N'" + callaza_a_sTableName.Replace("'", "''") + "'";
          callaza_o_DataSupply = new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(callaza_i_sboCompany, callaza_o_sSQLCommandGetUserFields);
          if (callaza_o_DataSupply.CALLAZA_p_Rows.Count > 0)
          {
            foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_o_Row in callaza_o_DataSupply.CALLAZA_p_Rows)
            {
              callaza_a_arReturn.Add("U_" + callaza_o_Row.CALLAZA_p_Columns["AliasID"].CALLAZA_p_Value);
            }
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        throw callaza_a_eError;
      }
      finally
      {
        // Every COM object in the chain is released, from Fields back up to UserTables, and the
        // CALLAZA_DataSupply is disposed, whichever branch ran.
        if (callaza_o_Fields != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_Fields);
          callaza_o_Fields = null;
        }
        if (callaza_o_UserFields != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_UserFields);
          callaza_o_UserFields = null;
        }
        if (callaza_o_UserTable != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_UserTable);
          callaza_o_UserTable = null;
        }
        if (callaza_o_UserTables != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_UserTables);
          callaza_o_UserTables = null;
        }
        if (callaza_o_DataSupply != null)
        {
          callaza_o_DataSupply.Dispose();
          callaza_o_DataSupply = null;
        }
      }

      return callaza_a_arReturn;
    }

    /// <summary>
    /// Sets Type from the package text, trimmed and compared in upper case, so "db_alpha" gives
    /// db_Alpha; an unknown text leaves Type as the object holds it.
    /// </summary>
    private void CALLAZA_m_SetBoFieldTypes(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD, System.String callaza_a_sBoFieldTypes)
    {
      switch (callaza_a_sBoFieldTypes.ToUpper().Trim())
      {
        case "DB_ALPHA":
          callaza_a_sboUserFieldsMD.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
          break;
        case "DB_MEMO":
          callaza_a_sboUserFieldsMD.Type = SAPbobsCOM.BoFieldTypes.db_Memo;
          break;
        case "DB_NUMERIC":
          callaza_a_sboUserFieldsMD.Type = SAPbobsCOM.BoFieldTypes.db_Numeric;
          break;
        case "DB_DATE":
          callaza_a_sboUserFieldsMD.Type = SAPbobsCOM.BoFieldTypes.db_Date;
          break;
        case "DB_FLOAT":
          callaza_a_sboUserFieldsMD.Type = SAPbobsCOM.BoFieldTypes.db_Float;
          break;
      }
    }

    /// <summary>
    /// Sets SubType the same way; an unknown or empty text leaves SubType as the object holds it.
    /// </summary>
    private void CALLAZA_m_SetBoFldSubTypes(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD, System.String callaza_a_sBoFldSubTypes)
    {
      switch (callaza_a_sBoFldSubTypes.ToUpper().Trim())
      {
        case "ST_NONE":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_None;
          break;
        case "ST_ADDRESS":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Address;
          break;
        case "ST_PHONE":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Phone;
          break;
        case "ST_TIME":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Time;
          break;
        case "ST_RATE":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Rate;
          break;
        case "ST_SUM":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Sum;
          break;
        case "ST_PRICE":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Price;
          break;
        case "ST_QUANTITY":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Quantity;
          break;
        case "ST_PERCENTAGE":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Percentage;
          break;
        case "ST_MEASUREMENT":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Measurement;
          break;
        case "ST_LINK":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Link;
          break;
        case "ST_IMAGE":
          callaza_a_sboUserFieldsMD.SubType = SAPbobsCOM.BoFldSubTypes.st_Image;
          break;
      }
    }

    /// <summary>
    /// Parses the size and writes EditSize only for numeric fields and for alpha fields with
    /// subtype none; other types and subtypes ignore the value.
    /// </summary>
    private void CALLAZA_m_SetSize(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD, System.String callaza_a_sSize)
    {
      System.Int32 callaza_o_iSize = 0;

      try
      {
        // Any parse failure, such as "" or "12a", is rethrown as "Invalid UserField size: {12a}"
        // so the bad package value appears in the log.
        callaza_o_iSize = System.Int32.Parse(callaza_a_sSize);
      }
      catch (System.Exception)
      {
        throw new System.Exception("CALLAZA_DBStructureGenerator :: CreateColumn :: SetSize :: Invalid UserField size: {" + callaza_a_sSize + "}");
      }

      // Switches on the Type already set on the object, so CALLAZA_m_SetBoFieldTypes and
      // CALLAZA_m_SetBoFldSubTypes must run before this.
      switch (callaza_a_sboUserFieldsMD.Type)
      {
        case SAPbobsCOM.BoFieldTypes.db_Alpha:
          if (callaza_a_sboUserFieldsMD.SubType == SAPbobsCOM.BoFldSubTypes.st_None)
          {
            callaza_a_sboUserFieldsMD.EditSize = callaza_o_iSize;
          }
          break;
        case SAPbobsCOM.BoFieldTypes.db_Numeric:
          callaza_a_sboUserFieldsMD.EditSize = callaza_o_iSize;
          break;
      }
    }
    #endregion
    #region StoredProcedures

    /// <summary>
    /// Creates each procedure of the "procedure" table through CALLAZA_m_CreateDBObject; the first
    /// exception ends the loop, is turned into a failed progress line and a shown message, and
    /// returns false instead of propagating.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateStoredProcedures(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount, out System.String callaza_a_sErrorMessage)
    {
      System.Boolean callaza_a_bReturn = true;
      callaza_a_sErrorMessage = System.String.Empty;

      System.String callaza_o_sSPName = String.Empty;
      System.String callaza_o_sSPContent = String.Empty;
      System.String callaza_o_sCLCriteria = "CLCreate" + callaza_i_clsAddOn.CALLAZA_p_CLCReq;
      System.Boolean callaza_o_bCreate = true;

      System.Int32 callaza_o_iSPMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iSPCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        // Places run from 1 to the row count, and each one is resolved by uid through
        // CALLAZA_m_SelectByUid.
        for (System.Int32 callaza_o_iSelect = 1, callaza_o_iMax = callaza_a_dsClassDataset.Tables["procedure"].Rows.Count; callaza_o_iSelect <= callaza_o_iMax; callaza_o_iSelect++)
        {
          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          // Rows are taken in the order of their uids, so execution follows uid order, not row
          // order, whatever number the uids start from or skip. A definition that depends on
          // another must carry a higher uid.
          System.Data.DataRow[] callaza_o_drRows = CALLAZA_m_SelectByUid(callaza_a_dsClassDataset.Tables["procedure"], callaza_o_iSelect);

          // The "name" and "content" columns supply the object name and the full CREATE text.
          callaza_o_sSPName = callaza_o_drRows[0]["name"].ToString();
          callaza_o_sSPContent = callaza_o_drRows[0]["content"].ToString();

          callaza_o_sInsertingCurrent = callaza_o_sSPName;

          callaza_o_bCreate = true;
          // The CLCreate rule is applied here after the row was selected; a skipped procedure is
          // neither counted nor reported.
          if (callaza_a_dsClassDataset.Tables["procedure"].Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drRows[0][callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
          {
            callaza_o_bCreate = false;
          }
          if (callaza_o_bCreate)
          {
            if (callaza_o_drRows.Length > 0)
            {
              // Type code "P" selects the DROP PROCEDURE template in CALLAZA_m_CreateDBObject.
              CALLAZA_m_CreateDBObject("P", callaza_o_sSPName, callaza_o_sSPContent, "");
              callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sSPName + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
            }

            // Counted once per procedure created, with the GenOK status.
            callaza_a_iIncrementCount++;
            callaza_o_iSPCount = callaza_a_iIncrementCount;
            CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        // When the failing row's name is known, one more progress event is raised with the
        // GenChyba status, so the count still covers the item that failed.
        if (callaza_o_sSPName != string.Empty)
        {
          callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sSPName + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
          callaza_a_iIncrementCount++;
          callaza_o_iSPCount = callaza_a_iIncrementCount;
          CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
        }

        callaza_a_sErrorMessage = callaza_a_eError.Message;
        // Keeps only the text after the last "]": "[a][b]Invalid column" becomes "Invalid column";
        // with no "]" the index is -1 and the whole message is kept.
        int callaza_o_iFinalPos = callaza_a_sErrorMessage.LastIndexOf("]");
        callaza_a_sErrorMessage = callaza_a_sErrorMessage.Substring(callaza_o_iFinalPos + 1);
        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_sErrorMessage);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_sErrorMessage, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Creates functions from the "function" table in uid order, in the same way as procedures,
    /// with type code "F"; errors are handled and reported the same way.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateFunctions(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount, out System.String callaza_a_sErrorMessage)
    {
      System.Boolean callaza_a_bReturn = true;
      callaza_a_sErrorMessage = System.String.Empty;

      System.String callaza_o_sSPName = String.Empty;
      System.String callaza_o_sSPContent = String.Empty;
      System.String callaza_o_sCLCriteria = "CLCreate" + callaza_i_clsAddOn.CALLAZA_p_CLCReq;
      System.Boolean callaza_o_bCreate = true;

      System.Int32 callaza_o_iSPMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iSPCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        for (System.Int32 callaza_o_iSelect = 1, callaza_o_iMax = callaza_a_dsClassDataset.Tables["function"].Rows.Count; callaza_o_iSelect <= callaza_o_iMax; callaza_o_iSelect++)
        {
          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          System.Data.DataRow[] callaza_o_drRows = CALLAZA_m_SelectByUid(callaza_a_dsClassDataset.Tables["function"], callaza_o_iSelect);

          callaza_o_sSPName = callaza_o_drRows[0]["name"].ToString();
          callaza_o_sSPContent = callaza_o_drRows[0]["content"].ToString();

          callaza_o_sInsertingCurrent = callaza_o_sSPName;

          callaza_o_bCreate = true;
          if (callaza_a_dsClassDataset.Tables["function"].Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drRows[0][callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
          {
            callaza_o_bCreate = false;
          }
          if (callaza_o_bCreate)
          {
            if (callaza_o_drRows.Length > 0)
            {
              // Type code "F" selects the DROP FUNCTION template.
              CALLAZA_m_CreateDBObject("F", callaza_o_sSPName, callaza_o_sSPContent, "");
              callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sSPName + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
            }

            callaza_a_iIncrementCount++;
            callaza_o_iSPCount = callaza_a_iIncrementCount;
            CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        if (callaza_o_sSPName != string.Empty)
        {
          callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sSPName + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
          callaza_a_iIncrementCount++;
          callaza_o_iSPCount = callaza_a_iIncrementCount;
          CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
        }

        callaza_a_sErrorMessage = callaza_a_eError.Message;
        int callaza_o_iFinalPos = callaza_a_sErrorMessage.LastIndexOf("]");
        callaza_a_sErrorMessage = callaza_a_sErrorMessage.Substring(callaza_o_iFinalPos + 1);
        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_sErrorMessage);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_sErrorMessage, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }
    #endregion
    #region Indexes
    /// <summary>
    /// Creates indexes from the "index" table in uid order; each row also names the table the index
    /// belongs to, which the DROP statement needs.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateIndexes(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount, out System.String callaza_a_sErrorMessage)
    {
      System.Boolean callaza_a_bReturn = true;
      callaza_a_sErrorMessage = System.String.Empty;

      System.String callaza_o_sTableName = String.Empty;
      System.String callaza_o_sName = String.Empty;
      System.String callaza_o_sContent = String.Empty;

      System.Int32 callaza_o_iSPMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iSPCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        for (System.Int32 callaza_o_iSelect = 1, callaza_o_iMax = callaza_a_dsClassDataset.Tables["index"].Rows.Count; callaza_o_iSelect <= callaza_o_iMax; callaza_o_iSelect++)
        {
          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          // Index rows are not filtered by the CLCreate column here; every row is created and
          // counted.
          System.Data.DataRow[] callaza_o_drRows = CALLAZA_m_SelectByUid(callaza_a_dsClassDataset.Tables["index"], callaza_o_iSelect);

          // The "tablename" column goes into the DROP INDEX statement as the table part of
          // table.index.
          callaza_o_sTableName = callaza_o_drRows[0]["tablename"].ToString();
          callaza_o_sName = callaza_o_drRows[0]["name"].ToString();
          callaza_o_sContent = callaza_o_drRows[0]["content"].ToString();

          callaza_o_sInsertingCurrent = callaza_o_sName;

          if (callaza_o_drRows.Length > 0)
          {
            // Type code "I" selects the DROP INDEX template built with this table name.
            CALLAZA_m_CreateDBObject("I", callaza_o_sName, callaza_o_sContent, callaza_o_sTableName);
            callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sName + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
          }

          callaza_a_iIncrementCount++;
          callaza_o_iSPCount = callaza_a_iIncrementCount;
          CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        if (callaza_o_sName != string.Empty)
        {
          callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sName + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
          callaza_a_iIncrementCount++;
          callaza_o_iSPCount = callaza_a_iIncrementCount;
          CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
        }

        // Same trimming as the other SQL object creators: the text after the last "]" is logged,
        // shown and returned through the out parameter.
        callaza_a_sErrorMessage = callaza_a_eError.Message;
        int callaza_o_iFinalPos = callaza_a_sErrorMessage.LastIndexOf("]");
        callaza_a_sErrorMessage = callaza_a_sErrorMessage.Substring(callaza_o_iFinalPos + 1);
        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_sErrorMessage);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_sErrorMessage, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }
    #endregion

    #region Metodos Creadores de Objetos
    /// <summary>
    /// Returns the row at the given place, counted from 1, of the rows ordered by their uid as a
    /// number; rows with the same uid keep their order in the package.
    /// </summary>
    private System.Data.DataRow[] CALLAZA_m_SelectByUid(System.Data.DataTable callaza_a_dtTable, System.Int32 callaza_a_iPlace)
    {
      // Each call sorts all rows by uid parsed as Int32, so an empty or non-numeric uid throws and
      // ends the phase through the caller's catch; for uids 5, 2 and 9, place 1 returns the row
      // with uid 2.
      return new System.Data.DataRow[] { callaza_a_dtTable.Rows.Cast<System.Data.DataRow>().OrderBy(callaza_o_drRow => System.Int32.Parse(callaza_o_drRow["uid"].ToString())).ElementAt(callaza_a_iPlace - 1) };
    }

    /// <summary>
    /// Drops the named object when CALLAZA_m_VerifyDBObject reports it for this type, then runs the
    /// package's CREATE text as dynamic SQL between two ANSI_NULLS commands; exceptions are
    /// rethrown with the type code.
    /// </summary>
    private void CALLAZA_m_CreateDBObject(System.String callaza_a_sType, System.String callaza_a_sName, System.String callaza_a_sContent, System.String callaza_a_sTableName)
    {
      System.String callaza_o_sObjectName = string.Empty;
      System.String callaza_o_sSQLCommandBase = string.Empty;
      System.String callaza_o_sQuery = string.Empty;

      // Command run before and after the CREATE.
      System.String callaza_o_sSQLCommandAnsiNull = @"EXEC ('SET ANSI_NULLS ON')";
      System.String callaza_o_sSQLCommandDropStoreProcedure = @"DROP PROCEDURE [dbo].[callaza_parameter]";
      System.String callaza_o_sSQLCommandDropFunction = @"DROP FUNCTION [dbo].[callaza_parameter]";
      // Unlike the other templates, this one is built from the index's table name, in the form
      // table.index.
      System.String callaza_o_sSQLCommandDropIndex = "DROP INDEX " + callaza_a_sTableName.Trim() + ".callaza_parameter";
      System.String callaza_o_sSQLCommandDropView = @"DROP VIEW [dbo].[callaza_parameter]";

      try
      {
        System.String callaza_o_sSQLCommandDrop = "";
        // Type codes are "P", "F", "I" and "V"; any other code leaves the drop command empty.
        switch (callaza_a_sType)
        {
          case "P":
            callaza_o_sSQLCommandDrop = callaza_o_sSQLCommandDropStoreProcedure;
            break;
          case "F":
            callaza_o_sSQLCommandDrop = callaza_o_sSQLCommandDropFunction;
            break;
          case "I":
            callaza_o_sSQLCommandDrop = callaza_o_sSQLCommandDropIndex;
            break;
          case "V":
            callaza_o_sSQLCommandDrop = callaza_o_sSQLCommandDropView;
            break;
        }

        // Content and name are trimmed, so surrounding whitespace in the package does not reach
        // the statements.
        callaza_o_sSQLCommandBase = callaza_a_sContent.Trim();
        callaza_o_sObjectName = callaza_a_sName.Trim();

        // Only an object that CALLAZA_m_VerifyDBObject reports for this type and name is dropped,
        // so the later CREATE does not meet an existing object of the same name.
        if (callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_VerifyDBObject(callaza_a_sType, callaza_o_sObjectName))
        {
          callaza_o_sSQLCommandDrop = callaza_o_sSQLCommandDrop.Replace("callaza_parameter", callaza_o_sObjectName);
          // The drop is run as EXEC ('DROP ...'), the same dynamic SQL form as the CREATE.
          callaza_o_sSQLCommandDrop = "('" + callaza_o_sSQLCommandDrop + "')";
          callaza_o_sQuery = "EXEC " + callaza_o_sSQLCommandDrop;
          callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sQuery);
        }

        callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sSQLCommandAnsiNull);

        // Quotes are doubled because the content is placed inside a string literal: SELECT 'a'
        // becomes EXEC ('SELECT ''a''').
        callaza_o_sSQLCommandBase = callaza_o_sSQLCommandBase.Replace("'", "''");
        callaza_o_sSQLCommandBase = "('" + callaza_o_sSQLCommandBase + "')";
        // Running the text through EXEC gives it a batch of its own, which a CREATE PROCEDURE,
        // FUNCTION or VIEW statement needs in T-SQL.
        callaza_o_sQuery = "EXEC " + callaza_o_sSQLCommandBase;
        callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sQuery);

        callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sSQLCommandAnsiNull);
      }
      catch (System.Exception callaza_a_eError)
      {
        // The type code in brackets, for example "(V)", tells which kind of object failed.
        throw new System.Exception("CreateDBObject ::(" + callaza_a_sType + ") " + callaza_a_eError.Message);
      }
    }
    #endregion
    #region Views
    /// <summary>
    /// Creates views from the "view" table in uid order with type code "V", handling CLCreate,
    /// progress and errors as the procedure creator does.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateViews(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount, out System.String callaza_a_sErrorMessage)
    {
      System.Boolean callaza_a_bReturn = true;
      callaza_a_sErrorMessage = System.String.Empty;

      System.String callaza_o_sSPName = String.Empty;
      System.String callaza_o_sSPContent = String.Empty;
      System.String callaza_o_sCLCriteria = "CLCreate" + callaza_i_clsAddOn.CALLAZA_p_CLCReq;
      System.Boolean callaza_o_bCreate = true;

      System.Int32 callaza_o_iSPMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iSPCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        for (System.Int32 callaza_o_iSelect = 1, callaza_o_iMax = callaza_a_dsClassDataset.Tables["view"].Rows.Count; callaza_o_iSelect <= callaza_o_iMax; callaza_o_iSelect++)
        {
          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          System.Data.DataRow[] callaza_o_drRows = CALLAZA_m_SelectByUid(callaza_a_dsClassDataset.Tables["view"], callaza_o_iSelect);

          callaza_o_sSPName = callaza_o_drRows[0]["name"].ToString();
          callaza_o_sSPContent = callaza_o_drRows[0]["content"].ToString();

          callaza_o_sInsertingCurrent = callaza_o_sSPName;

          callaza_o_bCreate = true;
          if (callaza_a_dsClassDataset.Tables["view"].Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drRows[0][callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
          {
            callaza_o_bCreate = false;
          }
          if (callaza_o_bCreate)
          {
            if (callaza_o_drRows.Length > 0)
            {
              // Type code "V" selects the DROP VIEW template.
              CALLAZA_m_CreateDBObject("V", callaza_o_sSPName, callaza_o_sSPContent, "");
              callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sSPName + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
            }

            callaza_a_iIncrementCount++;
            callaza_o_iSPCount = callaza_a_iIncrementCount;
            CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        if (callaza_o_sSPName != string.Empty)
        {
          callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sSPName + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
          callaza_a_iIncrementCount++;
          callaza_o_iSPCount = callaza_a_iIncrementCount;
          CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iSPMax, callaza_o_iSPCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
        }

        callaza_a_sErrorMessage = callaza_a_eError.Message;
        int callaza_o_iFinalPos = callaza_a_sErrorMessage.LastIndexOf("]");
        callaza_a_sErrorMessage = callaza_a_sErrorMessage.Substring(callaza_o_iFinalPos + 1);
        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_sErrorMessage);
        callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_a_sErrorMessage, 1, "", "", "");
      }

      return callaza_a_bReturn;
    }
    #endregion
    #region UserObjects
    /// <summary>
    /// For each prefixed row of the "Object" table, adds the user-defined object when GetByKey
    /// misses, or otherwise clears its stored lines, reloads it, changes the properties that
    /// differ, rebuilds its lines from the package and updates it; a form SRF is written afterwards
    /// by SQL when enhanced forms apply.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateUserObjects(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      SAPbobsCOM.UserObjectsMD callaza_o_sboUserObjectsMD = null;
      SAPbobsCOM.UserObjectMD_ChildTables callaza_o_sboUserObjectMD_ChildTables = null;
      SAPbobsCOM.UserObjectMD_FindColumns callaza_o_sboUserObjectMD_FindColumns = null;
      SAPbobsCOM.UserObjectMD_FormColumns callaza_o_sboUserObjectMD_FormColumns = null;
      SAPbobsCOM.UserObjectMD_EnhancedFormColumns callaza_o_sboUserObjectMD_EnhancedFormColumns = null;

      System.Boolean callaza_o_bHaveFormSRF = false;
      System.String callaza_o_sSQLCommand = "";
      // Counts user tables named UDO4 in sysobjects; the answer "1" enables every property and
      // line collection set only under callaza_o_bSBO84UP.
      callaza_o_sSQLCommand = "SELECT COUNT(*) FROM sysobjects WHERE name='UDO4' AND type='U'";
      System.Boolean callaza_o_bSBO84UP = (callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_GetFirstValueFromRecord(callaza_o_sSQLCommand) == "1");
      System.Data.DataRow[] callaza_o_drRowsChildTables = null;
      System.Data.DataRow[] callaza_o_drRowsFindColumns = null;
      System.Data.DataRow[] callaza_o_drRowsFormColumns = null;
      System.Data.DataRow[] callaza_o_drRowsEnhancedFormColumns = null;

      // Relations from an object row to its child table rows, find columns, form columns and
      // enhanced form columns; the DataSet must define them under these names.
      System.String callaza_o_sChildTablesRelational = "Object_ChildTables";
      System.String callaza_o_sFindColumnsRelational = "Object_FindColumns";
      System.String callaza_o_sFormColumnsRelational = "Object_FormColumns";
      System.String callaza_o_sEnhancedFormColumnsRelational = "Object_EnhancedFormColumns";

      // Localized column names built like the table description ones, falling back to the plain
      // name when the localized column is absent.
      System.String callaza_o_sMessagesName = "Name" + callaza_i_clsAddOn.CALLAZA_p_MessagesLng;
      System.String callaza_o_sMessagesMenuCaption = "MenuCaption" + callaza_i_clsAddOn.CALLAZA_p_MessagesLng;
      System.String callaza_o_sMessagesColumnDescription = "ColumnDescription" + callaza_i_clsAddOn.CALLAZA_p_MessagesLng;

      System.String callaza_o_sCode = "";
      System.String callaza_o_sName = "";
      System.String callaza_o_sObjectType = "";
      System.String callaza_o_sTableName = "";
      System.String callaza_o_sLogTableName = "";
      System.String callaza_o_sCanCancel = "N";
      System.String callaza_o_sCanClose = "N";
      System.String callaza_o_sCanCreateDefaultForm = "N";
      System.String callaza_o_sCanDelete = "N";
      System.String callaza_o_sCanFind = "N";
      System.String callaza_o_sCanLog = "N";
      System.String callaza_o_sCanYearTransfer = "N";
      System.String callaza_o_sManageSeries = "N";
      System.String callaza_o_sExtensionName = "";
      System.String callaza_o_sOverwriteDllfile = "N";
      System.String callaza_o_sCanArchive = "N";
      System.String callaza_o_sEnableEnhancedForm = "N";
      System.String callaza_o_sRebuildEnhancedForm = "N";
      System.String callaza_o_sUseUniqueFormType = "N";
      System.String callaza_o_FormSRF = "";
      System.String callaza_o_sMenuItem = "N";
      System.String callaza_o_sMenuUID = "";
      System.String callaza_o_sMenuCaption = "";
      System.String callaza_o_sFatherMenuID = "";
      System.String callaza_o_sPosition = "";

      System.Int32 callaza_o_iLine;
      System.Int32 callaza_o_iUDOsMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iUDOsCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        // Rows are handled in package order; there is no CLCreate check in this loop, so every
        // object row is counted.
        foreach (System.Data.DataRow callaza_o_drRow in callaza_a_dsClassDataset.Tables["Object"].Rows)
        {
          // Reset per object so a form SRF flag from the previous object is not carried over.
          callaza_o_bHaveFormSRF = false;

          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          callaza_o_sCode = callaza_o_drRow["Code"].ToString();
          if (callaza_o_drRow.Table.Columns.Contains(callaza_o_sMessagesName))
          {
            callaza_o_sName = callaza_o_drRow[callaza_o_sMessagesName].ToString();
          }
          else
          {
            callaza_o_sName = callaza_o_drRow["Name"].ToString();
          }
          callaza_o_sObjectType = callaza_o_drRow["ObjectType"].ToString();
          callaza_o_sTableName = callaza_o_drRow["TableName"].ToString();
          callaza_o_sLogTableName = callaza_o_drRow["LogTableName"].ToString();
          // Yes/no texts are upper-cased here, so "y" and "Y" both give tYES later; any other
          // value gives tNO.
          callaza_o_sCanCancel = callaza_o_drRow["CanCancel"].ToString().ToUpper();
          callaza_o_sCanClose = callaza_o_drRow["CanClose"].ToString().ToUpper();
          callaza_o_sCanCreateDefaultForm = callaza_o_drRow["CanCreateDefaultForm"].ToString().ToUpper();
          callaza_o_sCanDelete = callaza_o_drRow["CanDelete"].ToString().ToUpper();
          callaza_o_sCanFind = callaza_o_drRow["CanFind"].ToString().ToUpper();
          callaza_o_sCanLog = callaza_o_drRow["CanLog"].ToString().ToUpper();
          callaza_o_sCanYearTransfer = callaza_o_drRow["CanYearTransfer"].ToString().ToUpper();
          callaza_o_sManageSeries = callaza_o_drRow["ManageSeries"].ToString().ToUpper();
          callaza_o_sExtensionName = callaza_o_drRow["ExtensionName"].ToString();
          callaza_o_sOverwriteDllfile = callaza_o_drRow["OverwriteDllfile"].ToString().ToUpper();
          callaza_o_sCanArchive = callaza_o_drRow["CanArchive"].ToString().ToUpper();
          callaza_o_sEnableEnhancedForm = callaza_o_drRow["EnableEnhancedForm"].ToString().ToUpper();
          callaza_o_sRebuildEnhancedForm = callaza_o_drRow["RebuildEnhancedForm"].ToString().ToUpper();
          callaza_o_sUseUniqueFormType = callaza_o_drRow["UseUniqueFormType"].ToString().ToUpper();
          // The SRF text arrives with "<" and ">" escaped as &lt; and &gt;, and is turned back
          // into markup before it is stored.
          callaza_o_FormSRF = callaza_o_drRow["FormSRF"].ToString().Replace("&lt;", "<").Replace("&gt;", ">");
          callaza_o_sMenuItem = callaza_o_drRow["MenuItem"].ToString().ToUpper();
          callaza_o_sMenuUID = callaza_o_drRow["MenuUID"].ToString();
          if (callaza_o_drRow.Table.Columns.Contains(callaza_o_sMessagesMenuCaption))
          {
            callaza_o_sMenuCaption = callaza_o_drRow[callaza_o_sMessagesMenuCaption].ToString();
          }
          else
          {
            callaza_o_sMenuCaption = callaza_o_drRow["MenuCaption"].ToString();
          }
          callaza_o_sFatherMenuID = callaza_o_drRow["FatherMenuID"].ToString();
          callaza_o_sPosition = callaza_o_drRow["Position"].ToString();

          callaza_o_sInsertingCurrent = callaza_o_sCode;
          // Only codes with a prefix are created or updated; others get the Exist status and are
          // still counted below.
          if (callaza_o_sCode.IndexOf(callaza_i_sPrefixNamespace) != -1 || (callaza_i_sPrefixNamespace2 != "" ? callaza_o_sCode.IndexOf(callaza_i_sPrefixNamespace2) != -1 : false))
          {
            if (callaza_o_sboUserObjectsMD != null)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserObjectsMD);
              callaza_o_sboUserObjectsMD = null;
            }
            // A fresh UserObjectsMD per object, releasing the previous one, so no property or line
            // of an earlier object stays on it.
            callaza_o_sboUserObjectsMD = callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserObjectsMD);
            if (!callaza_o_sboUserObjectsMD.GetByKey(callaza_o_sCode))
            {
              callaza_o_sboUserObjectsMD.Code = callaza_o_sCode;
              callaza_o_sboUserObjectsMD.Name = callaza_o_sName;
              CALLAZA_m_SetUserObjectType(callaza_o_sboUserObjectsMD, callaza_o_sObjectType);
              callaza_o_sboUserObjectsMD.TableName = callaza_o_sTableName;
              // LogTableName is set only when the package gives one, leaving the object's own
              // value otherwise.
              if (callaza_o_sLogTableName != null && callaza_o_sLogTableName != "")
              {
                callaza_o_sboUserObjectsMD.LogTableName = callaza_o_sLogTableName;
              }
              callaza_o_sboUserObjectsMD.CanCancel = callaza_o_sCanCancel == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.CanClose = callaza_o_sCanClose == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.CanCreateDefaultForm = callaza_o_sCanCreateDefaultForm == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.CanDelete = callaza_o_sCanDelete == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.CanFind = callaza_o_sCanFind == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.CanLog = callaza_o_sCanLog == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.CanYearTransfer = callaza_o_sCanYearTransfer == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.ManageSeries = callaza_o_sManageSeries == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              callaza_o_sboUserObjectsMD.OverwriteDllfile = callaza_o_sOverwriteDllfile == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
              // ExtensionName, and CanArchive with it, are set only when an extension name is
              // given.
              if (!String.IsNullOrEmpty(callaza_o_sExtensionName))
              {
                callaza_o_sboUserObjectsMD.ExtensionName = callaza_o_sExtensionName;
                if (callaza_o_bSBO84UP)
                {
                  callaza_o_sboUserObjectsMD.CanArchive = callaza_o_sCanArchive == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
              }
              // These properties and the menu settings are set only when UDO4 exists.
              if (callaza_o_bSBO84UP)
              {
                callaza_o_sboUserObjectsMD.EnableEnhancedForm = callaza_o_sEnableEnhancedForm == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                callaza_o_sboUserObjectsMD.RebuildEnhancedForm = callaza_o_sRebuildEnhancedForm == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                callaza_o_sboUserObjectsMD.UseUniqueFormType = callaza_o_sUseUniqueFormType == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                // The SRF is written only when the enhanced form is enabled and the package holds
                // SRF text; that happens after Add, since it updates the stored object row.
                if (callaza_o_sEnableEnhancedForm == "Y")
                {
                  if (callaza_o_FormSRF != "")
                  {
                    callaza_o_bHaveFormSRF = true;
                  }
                }
                callaza_o_sboUserObjectsMD.MenuItem = callaza_o_sMenuItem == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                if (callaza_o_sMenuItem == "Y")
                {
                  callaza_o_sboUserObjectsMD.MenuUID = callaza_o_sMenuUID;
                  callaza_o_sboUserObjectsMD.MenuCaption = callaza_o_sMenuCaption;
                  // Both values are parsed with Int32.Parse, so a row with MenuItem "Y" needs
                  // numeric FatherMenuID and Position or the phase throws.
                  callaza_o_sboUserObjectsMD.FatherMenuID = System.Int32.Parse(callaza_o_sFatherMenuID);
                  callaza_o_sboUserObjectsMD.Position = System.Int32.Parse(callaza_o_sPosition);
                }
              }

              callaza_o_drRowsChildTables = callaza_o_drRow.GetChildRows(callaza_o_sChildTablesRelational);
              if (callaza_o_drRowsChildTables.Length != 0)
              {
                callaza_o_sboUserObjectMD_ChildTables = null;
                callaza_o_sboUserObjectMD_ChildTables = callaza_o_sboUserObjectsMD.ChildTables;
                System.String callaza_o_sTableName_ChildTables = "";
                System.String callaza_o_sLogTableName_ChildTables = "";
                callaza_o_iLine = 0;
                foreach (System.Data.DataRow callaza_o_drRowChildTables in callaza_o_drRowsChildTables)
                {
                  if (callaza_o_iLine > 0)
                  {
                    callaza_o_sboUserObjectMD_ChildTables.Add();
                  }
                  callaza_o_sboUserObjectMD_ChildTables.SetCurrentLine(callaza_o_iLine);

                  callaza_o_sTableName_ChildTables = callaza_o_drRowChildTables["TableName"].ToString();
                  callaza_o_sLogTableName_ChildTables = callaza_o_drRowChildTables["LogTableName"].ToString();

                  callaza_o_sboUserObjectMD_ChildTables.TableName = callaza_o_sTableName_ChildTables;
                  callaza_o_sboUserObjectMD_ChildTables.LogTableName = callaza_o_sLogTableName_ChildTables;
                  callaza_o_iLine++;
                }
              }

              // Find columns are filled line by line in the same way, with a localized description
              // when the column exists.
              callaza_o_drRowsFindColumns = callaza_o_drRow.GetChildRows(callaza_o_sFindColumnsRelational);
              if (callaza_o_drRowsFindColumns.Length != 0)
              {
                callaza_o_sboUserObjectMD_FindColumns = null;
                callaza_o_sboUserObjectMD_FindColumns = callaza_o_sboUserObjectsMD.FindColumns;
                System.String callaza_o_ColumnAlias = "";
                System.String callaza_o_ColumnDescription = "";
                callaza_o_iLine = 0;
                foreach (System.Data.DataRow callaza_o_drRowFindColumns in callaza_o_drRowsFindColumns)
                {
                  if (callaza_o_iLine > 0)
                  {
                    callaza_o_sboUserObjectMD_FindColumns.Add();
                  }
                  callaza_o_sboUserObjectMD_FindColumns.SetCurrentLine(callaza_o_iLine);

                  callaza_o_ColumnAlias = callaza_o_drRowFindColumns["ColumnAlias"].ToString();
                  if (callaza_o_drRowFindColumns.Table.Columns.Contains(callaza_o_sMessagesColumnDescription))
                  {
                    callaza_o_ColumnDescription = callaza_o_drRowFindColumns[callaza_o_sMessagesColumnDescription].ToString();
                  }
                  else
                  {
                    callaza_o_ColumnDescription = callaza_o_drRowFindColumns["ColumnDescription"].ToString();
                  }

                  callaza_o_sboUserObjectMD_FindColumns.ColumnAlias = callaza_o_ColumnAlias;
                  callaza_o_sboUserObjectMD_FindColumns.ColumnDescription = callaza_o_ColumnDescription;
                  callaza_o_iLine++;
                }
              }

              // Form columns use the same line pattern; SonNumber is parsed with Int32.Parse, so
              // an empty value throws.
              callaza_o_drRowsFormColumns = callaza_o_drRow.GetChildRows(callaza_o_sFormColumnsRelational);
              if (callaza_o_drRowsFormColumns.Length != 0)
              {
                callaza_o_sboUserObjectMD_FormColumns = callaza_o_sboUserObjectsMD.FormColumns;
                System.String callaza_o_ColumnDescription = "";
                callaza_o_iLine = 0;
                foreach (System.Data.DataRow callaza_o_drRowFormColumns in callaza_o_drRowsFormColumns)
                {

                  if (callaza_o_iLine > 0)
                  {
                    callaza_o_sboUserObjectMD_FormColumns.Add();
                  }
                  callaza_o_sboUserObjectMD_FormColumns.SetCurrentLine(callaza_o_iLine);

                  callaza_o_sboUserObjectMD_FormColumns.SonNumber = System.Int32.Parse(callaza_o_drRowFormColumns["SonNumber"].ToString());
                  callaza_o_sboUserObjectMD_FormColumns.FormColumnAlias = callaza_o_drRowFormColumns["FormColumnAlias"].ToString();
                  // The localized column name is "Form" plus the localized column description
                  // name, falling back to FormColumnDescription.
                  if (callaza_o_drRowFormColumns.Table.Columns.Contains("Form" + callaza_o_sMessagesColumnDescription))
                  {
                    callaza_o_ColumnDescription = callaza_o_drRowFormColumns["Form" + callaza_o_sMessagesColumnDescription].ToString();
                  }
                  else
                  {
                    callaza_o_ColumnDescription = callaza_o_drRowFormColumns["FormColumnDescription"].ToString();
                  }
                  callaza_o_sboUserObjectMD_FormColumns.FormColumnDescription = callaza_o_ColumnDescription;
                  // Editable on form columns is set only when UDO4 exists, and only the exact
                  // value "Y" gives tYES here since this text is not upper-cased.
                  if (callaza_o_bSBO84UP)
                  {
                    callaza_o_sboUserObjectMD_FormColumns.Editable = callaza_o_drRowFormColumns["Editable"].ToString() == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                  }
                  callaza_o_iLine++;
                }
              }

              // Enhanced form columns are read only when UDO4 exists; ChildNumber is parsed and
              // must be numeric.
              if (callaza_o_bSBO84UP)
              {
                callaza_o_drRowsEnhancedFormColumns = callaza_o_drRow.GetChildRows(callaza_o_sEnhancedFormColumnsRelational);
                if (callaza_o_drRowsEnhancedFormColumns.Length != 0)
                {
                  callaza_o_sboUserObjectMD_EnhancedFormColumns = callaza_o_sboUserObjectsMD.EnhancedFormColumns;
                  System.String callaza_o_ColumnDescription = "";
                  callaza_o_iLine = 0;
                  foreach (System.Data.DataRow callaza_o_drRowEnhancedFormColumns in callaza_o_drRowsEnhancedFormColumns)
                  {
                    if (callaza_o_iLine > 0)
                    {
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.Add();
                    }
                    callaza_o_sboUserObjectMD_EnhancedFormColumns.SetCurrentLine(callaza_o_iLine);

                    callaza_o_sboUserObjectMD_EnhancedFormColumns.ChildNumber = System.Int32.Parse(callaza_o_drRowEnhancedFormColumns["ChildNumber"].ToString());
                    callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnAlias = callaza_o_drRowEnhancedFormColumns["ColumnAlias"].ToString();
                    if (callaza_o_drRowEnhancedFormColumns.Table.Columns.Contains(callaza_o_sMessagesColumnDescription))
                    {
                      callaza_o_ColumnDescription = callaza_o_drRowEnhancedFormColumns[callaza_o_sMessagesColumnDescription].ToString();
                    }
                    else
                    {
                      callaza_o_ColumnDescription = callaza_o_drRowEnhancedFormColumns["ColumnDescription"].ToString();
                    }
                    callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnDescription = callaza_o_ColumnDescription;
                    callaza_o_sboUserObjectMD_EnhancedFormColumns.Editable = callaza_o_drRowEnhancedFormColumns["Editable"].ToString() == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                    callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnIsUsed = callaza_o_drRowEnhancedFormColumns["ColumnIsUsed"].ToString() == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                    // ColumnNumber is optional: an empty value leaves the line's column number as
                    // the object holds it.
                    if (callaza_o_drRowEnhancedFormColumns["ColumnNumber"].ToString() != "")
                    {
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnNumber = System.Int32.Parse(callaza_o_drRowEnhancedFormColumns["ColumnNumber"].ToString());
                    }
                    callaza_o_iLine++;
                  }
                }
              }

              // Add returns 0 on success; only then is the SRF written, so an SRF never lands on
              // an object that was not added.
              if (callaza_o_sboUserObjectsMD.Add() == 0)
              {
                if (callaza_o_bHaveFormSRF)
                {
                  // CALLAZA_m_UpdateFormSrf returns an empty string on success, so any other text
                  // is a failure for this object.
                  System.String callaza_o_sFormSrfError = CALLAZA_m_UpdateFormSrf(callaza_o_sCode, callaza_o_FormSRF);
                  if (callaza_o_sFormSrfError != "")
                  {
                    callaza_a_bReturn = false;

                    // Both lines pass through AlignMessage with the log writer; the progress event
                    // receives the second, which is the SRF error text.
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sFormSrfError, callaza_i_sDistance);
                  }
                  else
                  {
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
                  }
                }
                else
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
                }
              }
              else
              {
                callaza_a_bReturn = false;
                callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserObjects");
              }
            }
            else
            {
              // Existing object: the metadata object is released before the direct deletes and
              // taken again after them, so the object is loaded from the database as it stands
              // once the deletes are done.
              System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserObjectsMD);
              callaza_o_sboUserObjectsMD = null;
              // Rows for this code are deleted from UDO2 through a CALLAZA_DataSupply built and
              // disposed at once, then from UDO3, and from UDO4 only when that table exists.
              System.String callaza_o_sSQLCommandDeleteUDO2 = "DELETE FROM \"UDO2\" WHERE \"Code\"='" + callaza_o_sCode.Replace("'", "''") + "'";
              new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(callaza_i_sboCompany, callaza_o_sSQLCommandDeleteUDO2).Dispose();
              callaza_o_sSQLCommand = "DELETE FROM \"UDO3\" WHERE \"Code\"=N'" + callaza_o_sCode.Replace("'", "''") + "'";
              callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sSQLCommand);

              if (callaza_o_bSBO84UP)
              {
                callaza_o_sSQLCommand = "DELETE FROM \"UDO4\" WHERE \"Code\"=N'" + callaza_o_sCode.Replace("'", "''") + "'";
                callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sSQLCommand);
              }

              callaza_o_sboUserObjectsMD = callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserObjectsMD);
              // GetByKey can still fail here; the object is then neither updated nor reported, and
              // the status line keeps the value from the previous object.
              if (callaza_o_sboUserObjectsMD.GetByKey(callaza_o_sCode))
              {
                if (callaza_o_sboUserObjectsMD.Name != callaza_o_sName)
                {
                  callaza_o_sboUserObjectsMD.Name = callaza_o_sName;
                }
                // Each yes/no property is written only when the stored value and the package value
                // disagree, so for example stored tYES with package "N" sets tNO, and matching
                // values cause no write.
                if ((callaza_o_sboUserObjectsMD.CanCancel == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanCancel != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanCancel == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanCancel == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanCancel = callaza_o_sCanCancel == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.CanClose == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanClose != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanClose == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanClose == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanClose = callaza_o_sCanClose == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.CanCreateDefaultForm == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanCreateDefaultForm != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanCreateDefaultForm == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanCreateDefaultForm == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanCreateDefaultForm = callaza_o_sCanCreateDefaultForm == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.CanDelete == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanDelete != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanDelete == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanDelete == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanDelete = callaza_o_sCanDelete == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.CanFind == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanFind != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanFind == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanFind == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanFind = callaza_o_sCanFind == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.CanLog == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanLog != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanLog == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanLog == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanLog = callaza_o_sCanLog == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.CanYearTransfer == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sCanYearTransfer != "Y") ||
                     (callaza_o_sboUserObjectsMD.CanYearTransfer == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sCanYearTransfer == "Y"))
                {
                  callaza_o_sboUserObjectsMD.CanYearTransfer = callaza_o_sCanYearTransfer == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                if ((callaza_o_sboUserObjectsMD.OverwriteDllfile == SAPbobsCOM.BoYesNoEnum.tYES && callaza_o_sOverwriteDllfile != "Y") ||
                     (callaza_o_sboUserObjectsMD.OverwriteDllfile == SAPbobsCOM.BoYesNoEnum.tNO && callaza_o_sOverwriteDllfile == "Y"))
                {
                  callaza_o_sboUserObjectsMD.OverwriteDllfile = callaza_o_sOverwriteDllfile == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                }
                // CanArchive is applied only together with a change of extension name, and only
                // when UDO4 exists.
                if (callaza_o_sboUserObjectsMD.ExtensionName != callaza_o_sExtensionName)
                {
                  callaza_o_sboUserObjectsMD.ExtensionName = callaza_o_sExtensionName;
                  if (callaza_o_bSBO84UP)
                  {
                    callaza_o_sboUserObjectsMD.CanArchive = callaza_o_sCanArchive == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                  }
                }
                // On update the enhanced form flags and the menu settings are always written from
                // the package when UDO4 exists, without comparing them first.
                if (callaza_o_bSBO84UP)
                {
                  callaza_o_sboUserObjectsMD.EnableEnhancedForm = callaza_o_sEnableEnhancedForm == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                  callaza_o_sboUserObjectsMD.RebuildEnhancedForm = callaza_o_sRebuildEnhancedForm == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                  callaza_o_sboUserObjectsMD.UseUniqueFormType = callaza_o_sUseUniqueFormType == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                  if (callaza_o_sEnableEnhancedForm == "Y")
                  {
                    if (callaza_o_FormSRF != "")
                    {
                      callaza_o_bHaveFormSRF = true;
                    }
                  }
                  callaza_o_sboUserObjectsMD.MenuItem = callaza_o_sMenuItem == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                  if (callaza_o_sMenuItem == "Y")
                  {
                    callaza_o_sboUserObjectsMD.MenuUID = callaza_o_sMenuUID;
                    callaza_o_sboUserObjectsMD.MenuCaption = callaza_o_sMenuCaption;
                    callaza_o_sboUserObjectsMD.FatherMenuID = System.Int32.Parse(callaza_o_sFatherMenuID);
                    callaza_o_sboUserObjectsMD.Position = System.Int32.Parse(callaza_o_sPosition);
                  }
                }

                // The lines are rebuilt from the package with the same Add and SetCurrentLine
                // pattern used for a new object.
                callaza_o_drRowsChildTables = callaza_o_drRow.GetChildRows(callaza_o_sChildTablesRelational);
                if (callaza_o_drRowsChildTables.Length != 0)
                {
                  callaza_o_sboUserObjectMD_ChildTables = null;
                  callaza_o_sboUserObjectMD_ChildTables = callaza_o_sboUserObjectsMD.ChildTables;
                  System.String callaza_o_sTableName_ChildTables = "";
                  System.String callaza_o_sLogTableName_ChildTables = "";
                  callaza_o_iLine = 0;
                  foreach (System.Data.DataRow callaza_o_drRowChildTables in callaza_o_drRowsChildTables)
                  {
                    if (callaza_o_iLine > 0)
                    {
                      callaza_o_sboUserObjectMD_ChildTables.Add();
                    }
                    callaza_o_sboUserObjectMD_ChildTables.SetCurrentLine(callaza_o_iLine);

                    callaza_o_sTableName_ChildTables = callaza_o_drRowChildTables["TableName"].ToString();
                    callaza_o_sLogTableName_ChildTables = callaza_o_drRowChildTables["LogTableName"].ToString();

                    callaza_o_sboUserObjectMD_ChildTables.TableName = callaza_o_sTableName_ChildTables;
                    callaza_o_sboUserObjectMD_ChildTables.LogTableName = callaza_o_sLogTableName_ChildTables;
                    callaza_o_iLine++;
                  }
                }

                callaza_o_drRowsFindColumns = callaza_o_drRow.GetChildRows(callaza_o_sFindColumnsRelational);
                if (callaza_o_drRowsFindColumns.Length != 0)
                {
                  callaza_o_sboUserObjectMD_FindColumns = null;
                  callaza_o_sboUserObjectMD_FindColumns = callaza_o_sboUserObjectsMD.FindColumns;
                  System.String callaza_o_ColumnAlias = "";
                  System.String callaza_o_ColumnDescription = "";
                  callaza_o_iLine = 0;
                  foreach (System.Data.DataRow callaza_o_drRowFindColumns in callaza_o_drRowsFindColumns)
                  {
                    if (callaza_o_iLine > 0)
                    {
                      callaza_o_sboUserObjectMD_FindColumns.Add();
                    }
                    callaza_o_sboUserObjectMD_FindColumns.SetCurrentLine(callaza_o_iLine);

                    callaza_o_ColumnAlias = callaza_o_drRowFindColumns["ColumnAlias"].ToString();
                    if (callaza_o_drRowFindColumns.Table.Columns.Contains(callaza_o_sMessagesColumnDescription))
                    {
                      callaza_o_ColumnDescription = callaza_o_drRowFindColumns[callaza_o_sMessagesColumnDescription].ToString();
                    }
                    else
                    {
                      callaza_o_ColumnDescription = callaza_o_drRowFindColumns["ColumnDescription"].ToString();
                    }
                    callaza_o_sboUserObjectMD_FindColumns.ColumnAlias = callaza_o_ColumnAlias;
                    callaza_o_sboUserObjectMD_FindColumns.ColumnDescription = callaza_o_ColumnDescription;
                    callaza_o_iLine++;
                  }
                }

                callaza_o_drRowsFormColumns = callaza_o_drRow.GetChildRows(callaza_o_sFormColumnsRelational);
                if (callaza_o_drRowsFormColumns.Length != 0)
                {
                  callaza_o_sboUserObjectMD_FormColumns = callaza_o_sboUserObjectsMD.FormColumns;
                  System.String callaza_o_ColumnDescription = "";
                  callaza_o_iLine = 0;
                  foreach (System.Data.DataRow callaza_o_drRowFormColumns in callaza_o_drRowsFormColumns)
                  {

                    if (callaza_o_iLine > 0)
                    {
                      callaza_o_sboUserObjectMD_FormColumns.Add();
                    }
                    callaza_o_sboUserObjectMD_FormColumns.SetCurrentLine(callaza_o_iLine);

                    callaza_o_sboUserObjectMD_FormColumns.SonNumber = System.Int32.Parse(callaza_o_drRowFormColumns["SonNumber"].ToString());
                    callaza_o_sboUserObjectMD_FormColumns.FormColumnAlias = callaza_o_drRowFormColumns["FormColumnAlias"].ToString();
                    if (callaza_o_drRowFormColumns.Table.Columns.Contains("Form" + callaza_o_sMessagesColumnDescription))
                    {
                      callaza_o_ColumnDescription = callaza_o_drRowFormColumns["Form" + callaza_o_sMessagesColumnDescription].ToString();
                    }
                    else
                    {
                      callaza_o_ColumnDescription = callaza_o_drRowFormColumns["FormColumnDescription"].ToString();
                    }
                    callaza_o_sboUserObjectMD_FormColumns.FormColumnDescription = callaza_o_ColumnDescription;
                    if (callaza_o_bSBO84UP)
                    {
                      callaza_o_sboUserObjectMD_FormColumns.Editable = callaza_o_drRowFormColumns["Editable"].ToString() == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                    }
                    callaza_o_iLine++;
                  }
                }

                if (callaza_o_bSBO84UP)
                {
                  callaza_o_drRowsEnhancedFormColumns = callaza_o_drRow.GetChildRows(callaza_o_sEnhancedFormColumnsRelational);
                  if (callaza_o_drRowsEnhancedFormColumns.Length != 0)
                  {
                    callaza_o_sboUserObjectMD_EnhancedFormColumns = callaza_o_sboUserObjectsMD.EnhancedFormColumns;
                    System.String callaza_o_ColumnDescription = "";
                    callaza_o_iLine = 0;
                    foreach (System.Data.DataRow callaza_o_drRowEnhancedFormColumns in callaza_o_drRowsEnhancedFormColumns)
                    {
                      if (callaza_o_iLine > 0)
                      {
                        callaza_o_sboUserObjectMD_EnhancedFormColumns.Add();
                      }
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.SetCurrentLine(callaza_o_iLine);

                      callaza_o_sboUserObjectMD_EnhancedFormColumns.ChildNumber = System.Int32.Parse(callaza_o_drRowEnhancedFormColumns["ChildNumber"].ToString());
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnAlias = callaza_o_drRowEnhancedFormColumns["ColumnAlias"].ToString();
                      if (callaza_o_drRowEnhancedFormColumns.Table.Columns.Contains(callaza_o_sMessagesColumnDescription))
                      {
                        callaza_o_ColumnDescription = callaza_o_drRowEnhancedFormColumns[callaza_o_sMessagesColumnDescription].ToString();
                      }
                      else
                      {
                        callaza_o_ColumnDescription = callaza_o_drRowEnhancedFormColumns["ColumnDescription"].ToString();
                      }
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnDescription = callaza_o_ColumnDescription;
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.Editable = callaza_o_drRowEnhancedFormColumns["Editable"].ToString() == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                      callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnIsUsed = callaza_o_drRowEnhancedFormColumns["ColumnIsUsed"].ToString() == "Y" ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
                      if (callaza_o_drRowEnhancedFormColumns["ColumnNumber"].ToString() != "")
                      {
                        callaza_o_sboUserObjectMD_EnhancedFormColumns.ColumnNumber = System.Int32.Parse(callaza_o_drRowEnhancedFormColumns["ColumnNumber"].ToString());
                      }
                      callaza_o_iLine++;
                    }
                  }
                }

                // A successful Update reports the Exist text rather than ModOK, and an SRF error
                // turns the result false as for a new object.
                if (callaza_o_sboUserObjectsMD.Update() == 0)
                {
                  if (callaza_o_bHaveFormSRF)
                  {
                    System.String callaza_o_sFormSrfError = CALLAZA_m_UpdateFormSrf(callaza_o_sCode, callaza_o_FormSRF);
                    if (callaza_o_sFormSrfError != "")
                    {
                      callaza_a_bReturn = false;

                      callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                      callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sFormSrfError, callaza_i_sDistance);
                    }
                    else
                    {
                      callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
                    }
                  }
                  else
                  {
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
                  }
                }
                else
                {
                  callaza_a_bReturn = false;
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                  CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserObjects");
                }
              }
            }
          }
          else
          {
            // Codes outside both prefixes are reported as existing without touching the database.
            callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sCode + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
          }

          // Counted for every object row, whether it was added, updated, skipped for its prefix or
          // failed.
          callaza_a_iIncrementCount++;
          callaza_o_iUDOsCount = callaza_a_iIncrementCount;
          CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iUDOsMax, callaza_o_iUDOsCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserObjects");
        // Any exception, such as a failed Int32.Parse on a menu or column number, ends the loop
        // and is rethrown with "CreateUserObjects :: " in front.
        throw new System.Exception("CreateUserObjects :: " + callaza_a_eError.Message);
      }
      finally
      {
        if (callaza_o_sboUserObjectsMD != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserObjectsMD);
          callaza_o_sboUserObjectsMD = null;
        }
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Maps the trimmed upper-case type text to boud_MasterData or boud_Document; any other text
    /// leaves ObjectType as the object holds it.
    /// </summary>
    private void CALLAZA_m_SetUserObjectType(SAPbobsCOM.UserObjectsMD callaza_a_sboUserObjectsMD, System.String callaza_a_sObjectType)
    {
      switch (callaza_a_sObjectType.ToUpper().Trim())
      {
        case "BOUD_MASTERDATA":
          callaza_a_sboUserObjectsMD.ObjectType = SAPbobsCOM.BoUDOObjType.boud_MasterData;
          break;
        case "BOUD_DOCUMENT":
          callaza_a_sboUserObjectsMD.ObjectType = SAPbobsCOM.BoUDOObjType.boud_Document;
          break;
      }
    }
    /// <summary>
    /// Writes the SRF text into the NewFormSrf column of the stored object row by SQL and returns
    /// the error text reported by ExecSQLCommand, or an exception message, with an empty string
    /// meaning success.
    /// </summary>
    System.String CALLAZA_m_UpdateFormSrf(System.String callaza_a_sCode, System.String callaza_a_sFormSRF)
    {
      System.String callaza_o_sReturn = "";

      try
      {
        // Both values have their quotes doubled and are placed in N'...' literals, so SRF markup
        // containing an apostrophe stays inside the literal.
        System.String callaza_o_sSQLCommandUpdateFormSrf = "UPDATE \"OUDO\" SET \"NewFormSrf\"=N'" + callaza_a_sFormSRF.Replace("'", "''") + "' WHERE \"Code\"=N'" + callaza_a_sCode.Replace("'", "''") + "'";

        callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(callaza_o_sSQLCommandUpdateFormSrf, out callaza_o_sReturn);
      }
      catch (System.Exception callaza_o_eError)
      {
        // Exceptions are turned into the returned text rather than rethrown, so the caller reports
        // them as a failed object and goes on to the next row.
        callaza_o_sReturn = callaza_o_eError.Message;
      }

      return callaza_o_sReturn;
    }
    #endregion
    #region UserPermissionTree
    /// <summary>
    /// Adds or renames permission tree entries for the messages language, parents first, using one
    /// UserPermissionTree object for the whole loop; failed Add or Update calls set the result to
    /// false and only an exception ends the loop.
    /// </summary>
    private System.Boolean CALLAZA_m_CreateUserPermissionTree(System.Data.DataSet callaza_a_dsClassDataset, Int32 callaza_a_iMaxCounter, ref Int32 callaza_a_iIncrementCount)
    {
      System.Boolean callaza_a_bReturn = true;

      System.String callaza_o_sPermissionID = String.Empty;
      System.String callaza_o_sName = String.Empty;
      System.String callaza_o_sOptions = String.Empty;
      System.String callaza_o_sParentID = String.Empty;
      System.String callaza_o_sCLCriteria = "CLCreate" + callaza_i_clsAddOn.CALLAZA_p_CLCReq;
      System.Boolean callaza_o_bCreate = true;

      SAPbobsCOM.UserPermissionTree callaza_o_sboUserPermissionTree = null;

      System.Int32 callaza_o_iPermissionsMax = callaza_a_iMaxCounter;
      System.Int32 callaza_o_iPermissionsCount = callaza_a_iIncrementCount;
      System.String callaza_o_sInsertingCurrent = "";
      System.String callaza_o_sInsertingCurrentMessage = "";

      try
      {
        callaza_o_sboUserPermissionTree = callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserPermissionTree);

        // Only rows whose lng column equals the add-on's messages language are used; the value is
        // put into a DataTable filter expression inside single quotes.
        String callaza_o_sFilter = "lng='" + callaza_i_clsAddOn.CALLAZA_p_MessagesLng + "'";

        // Sorting by level ascending handles lower levels first, so an entry named as ParentID by
        // a deeper row is added before that row.
        foreach (System.Data.DataRow callaza_o_drRow in callaza_a_dsClassDataset.Tables["Permission"].Select(callaza_o_sFilter, "level asc"))
        {
          if (callaza_i_bStorno == true)
          {
            callaza_a_bReturn = false;
            break;
          }

          // Rows marked "NO" in the CLCreate column are skipped without counting.
          callaza_o_bCreate = true;
          if (callaza_o_drRow.Table.Columns.Contains(callaza_o_sCLCriteria) && callaza_o_drRow[callaza_o_sCLCriteria].ToString().ToUpper() == "NO")
          {
            callaza_o_bCreate = false;
          }
          if (callaza_o_bCreate)
          {
            callaza_o_sPermissionID = callaza_o_drRow["PermissionID"].ToString();
            callaza_o_sName = callaza_o_drRow["Name"].ToString();
            callaza_o_sOptions = callaza_o_drRow["Options"].ToString();
            callaza_o_sParentID = callaza_o_drRow["ParentID"].ToString();

            callaza_o_sInsertingCurrent = callaza_o_sPermissionID;

            if (callaza_o_sPermissionID.IndexOf(callaza_i_sPrefixNamespace) != -1 || (callaza_i_sPrefixNamespace2 != "" ? callaza_o_sPermissionID.IndexOf(callaza_i_sPrefixNamespace2) != -1 : false))
            {
              // GetByKey false means a new entry: ID, name, options and parent are set and Add is
              // called.
              if (!callaza_o_sboUserPermissionTree.GetByKey(callaza_o_sPermissionID))
              {
                callaza_o_sboUserPermissionTree.PermissionID = callaza_o_sPermissionID;
                callaza_o_sboUserPermissionTree.Name = callaza_o_sName;

                // Only the two option texts handled by CALLAZA_m_SetBoUPTOptions change Options;
                // any other text leaves it as the object holds it.
                CALLAZA_m_SetBoUPTOptions(callaza_o_sboUserPermissionTree, callaza_o_sOptions);

                callaza_o_sboUserPermissionTree.ParentID = callaza_o_sParentID;
                if (callaza_o_sboUserPermissionTree.Add() == 0)
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sPermissionID + callaza_i_sDistance + callaza_i_sGenOK, callaza_i_sDistance);
                }
                else
                {
                  callaza_a_bReturn = false;
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sPermissionID + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                  CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserPermissionTree");
                }
              }
              else
              {
                // An existing entry is compared by name only; options and parent from the package
                // are not applied to it.
                if (callaza_o_sName != callaza_o_sboUserPermissionTree.Name)
                {
                  callaza_o_sboUserPermissionTree.Name = callaza_o_sName;
                  if (callaza_o_sboUserPermissionTree.Update() == 0)
                  {
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sPermissionID + callaza_i_sDistance + callaza_i_sModOK, callaza_i_sDistance);
                  }
                  else
                  {
                    callaza_a_bReturn = false;
                    callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sPermissionID + callaza_i_sDistance + callaza_i_sGenChyba, callaza_i_sDistance);
                    CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "ModifyUserPermissionTree");
                  }
                }
                else
                {
                  callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sPermissionID + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
                }
              }
            }
            else
            {
              // IDs outside both prefixes are reported with the Exist text and still counted.
              callaza_o_sInsertingCurrentMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, callaza_o_sPermissionID + callaza_i_sDistance + callaza_i_sExist, callaza_i_sDistance);
            }

            callaza_a_iIncrementCount++;
            callaza_o_iPermissionsCount = callaza_a_iIncrementCount;
            CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(callaza_o_iPermissionsMax, callaza_o_iPermissionsCount, callaza_o_sInsertingCurrent, callaza_o_sInsertingCurrentMessage));
          }
        }
      }
      catch (System.Exception callaza_a_eError)
      {
        callaza_a_bReturn = false;

        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "CreateUserPermissionTree");
        // Exceptions end the loop and are rethrown with "CreateUserPermissionTree :: " in front
        // for the public method to log and show.
        throw new System.Exception("CreateUserPermissionTree :: " + callaza_a_eError.Message);
      }
      finally
      {
        if (callaza_o_sboUserPermissionTree != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_o_sboUserPermissionTree);
          callaza_o_sboUserPermissionTree = null;
        }
      }

      return callaza_a_bReturn;
    }

    /// <summary>
    /// Maps the trimmed upper-case text to bou_FullReadNone or bou_FullNone; for example
    /// "bou_fullnone" gives bou_FullNone.
    /// </summary>
    private void CALLAZA_m_SetBoUPTOptions(SAPbobsCOM.UserPermissionTree callaza_a_sboUserPermissionTree, System.String callaza_a_sBoUPTOptions)
    {
      switch (callaza_a_sBoUPTOptions.ToUpper().Trim())
      {
        case "BOU_FULLREADNONE":
          callaza_a_sboUserPermissionTree.Options = SAPbobsCOM.BoUPTOptions.bou_FullReadNone;
          break;
        case "BOU_FULLNONE":
          callaza_a_sboUserPermissionTree.Options = SAPbobsCOM.BoUPTOptions.bou_FullNone;
          break;
      }
    }
    #endregion

    #endregion
    #region Event methods
    /// <summary>
    /// Raises callaza_Inserting on the calling thread when at least one handler is attached, and
    /// does nothing otherwise.
    /// </summary>
    private void CALLAZA_m_OnInserting(CALLAZA_InsertingEventArgs callaza_EventArgs)
    {
      if (callaza_Inserting != null) callaza_Inserting(this, callaza_EventArgs);
    }
    #endregion
  }
}
