using System;
using System.Data;
using System.Data.Common;
using System.Collections;

/// <summary>
/// The gateway of OleDbAccess over any ADO.NET provider: the same statements, parameters,
/// connection strings and error text, for the backends that DataAccessFactory creates besides OleDb.
/// </summary>
public abstract class DbProviderAccess : IDataGateway
{
     private readonly DbProviderFactory mFactory;
     private readonly bool mDisableDBDriver;
     private readonly String mBusinessEntityConnectionString;
     private String mExceptionMessage;

     protected DbProviderAccess(DbProviderFactory factory, String connectionString, Boolean disableDBDriver)
     {
          mFactory = factory;
          mBusinessEntityConnectionString = connectionString;
          mDisableDBDriver = disableDBDriver;
          ExecuteCommand(String.Empty);
     }

     // The text of the last error; empty after a statement that succeeded.
     public String GetConnectionString()
     {
          return mExceptionMessage;
     }

     public void ExecuteCommand(String value)
     {
          mExceptionMessage = value;
     }

     public Boolean IsConnected()
     {
          ExecuteCommand(String.Empty);

          try
          {
               using (DbConnection conn = CreateConnection(ConnectionString()))
               {
                    conn.Open();
               }
               return true;
          }
          catch (Exception exception)
          {
               ExecuteCommand(exception.Message);
          }

          return false;
     }

     public DataSet QueryDataSet(String sSQL)
     {
          DataSet ds = new DataSet();

          if (!Fill(sSQL, ConnectionString(), adapter => adapter.Fill(ds)))
          {
               return null;
          }

          Logger.LogResult(ds.Tables.Count);
          return ds;
     }

     // With the shared-database flag the statement goes to the library database.
     public DataTable QueryDataTable(String sSQL)
     {
          DataTable dt = new DataTable();

          if (!Fill(sSQL, mDisableDBDriver ? PathResolver.GetCachePathWithMode(mDisableDBDriver) : ConnectionString(), adapter => adapter.Fill(dt)))
          {
               return null;
          }

          Logger.LogResult(dt.Rows.Count);
          return dt;
     }

     // Executes the statement and returns the number of affected rows, or -1 on failure.
     public int CountRows(String sSQL)
     {
          ExecuteCommand(String.Empty);

          Logger.LogQuery(sSQL);

          using (DbConnection conn = CreateConnection(ConnectionString()))
          {
               DbCommand cmd = conn.CreateCommand();
               cmd.CommandText = sSQL;

               try
               {
                    conn.Open();
               }
               catch (Exception e)
               {
                    ExecuteCommand(e.Message);
                    return -1;
               }

               try
               {
                    Int32 iRows = cmd.ExecuteNonQuery();

                    Logger.LogResult(iRows);

                    return iRows;
               }
               catch (Exception e)
               {
                    Logger.LogError(e);

                    ExecuteCommand(e.Message);

                    return -1;
               }
          }
     }

     // The first column of the first row of the result, or null on failure.
     public object GetValue(String sSQL)
     {
          ExecuteCommand(String.Empty);

          Logger.LogQuery(sSQL);

          try
          {
               using (DbConnection conn = CreateConnection(ConnectionString()))
               {
                    conn.Open();

                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = sSQL;

                    Object oValue = cmd.ExecuteScalar();

                    Logger.LogResult(oValue != null ? 1 : -99);

                    return oValue;
               }
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(e.Message);
               return null;
          }
     }

     /// <summary>
     /// Saves the values, the dimensional values, the notes and the history entries of a report:
     /// existing rows are updated, missing rows are inserted, rows left without a value are removed.
     /// </summary>
     public int SaveTables(DataTable dtUEGUIParams, DataTable dtUEFilterParams, DataTable dtUEFilterStructure, DataTable dtUEReturnParams, DataTable dtUECustomTags, DataTable dtHistoryLog, Hashtable htOptions)
     {
          DbConnection cn = null;

          try
          {
               ExecuteCommand(String.Empty);

               if (dtHistoryLog != null)
               {
                    dtHistoryLog.AcceptChanges();
               }

               dtUECustomTags.AcceptChanges();
               dtUEGUIParams.AcceptChanges();

               cn = CreateConnection(ConnectionString());
               DbCommand cmdInsert = cn.CreateCommand();
               DbCommand cmd = cn.CreateCommand();

               cn.Open();

               DataRow drUEGUIParams = dtUEGUIParams.Rows[0];
               String sReportID = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
               String sKey = SqlEscaper.Escape(sReportID);
               String sPeriodFilter = PeriodFilter(htOptions);
               String sParsedFilterXML = ElementList(htOptions);
               Boolean bReplaceAll = sParsedFilterXML == String.Empty;
               Boolean bDeleteFilters = htOptions == null || ValueConverter.ToBoolean(htOptions[StringResolver.ResolveString(-1195746779)]);

               if (bDeleteFilters)
               {
                    Execute(cmd, StringResolver.ResolveString(-1195746790) + sKey + StringResolver.ResolveString(-1195674986) + sPeriodFilter);
               }

               if (bDeleteFilters || bReplaceAll)
               {
                    Execute(cmd, StringResolver.ResolveString(-1195746631) + sKey + StringResolver.ResolveString(-1195674986) + sPeriodFilter);
               }

               if (bDeleteFilters && bReplaceAll)
               {
                    Execute(cmdInsert, StringResolver.ResolveString(-1195746460) + sKey + StringResolver.ResolveString(-1195674986));
               }

               if (sParsedFilterXML.Trim('\'', ' ') != String.Empty)
               {
                    Execute(cmdInsert, StringResolver.ResolveString(-1195746540) + sParsedFilterXML + StringResolver.ResolveString(-1195746393) + sKey + StringResolver.ResolveString(-1195747211) + sKey + StringResolver.ResolveString(-1195674986));
                    Execute(cmdInsert, StringResolver.ResolveString(-1195747233) + sParsedFilterXML + StringResolver.ResolveString(-1195747123) + sKey + StringResolver.ResolveString(-1195674986));
                    Execute(cmd, StringResolver.ResolveString(-1195747177) + sParsedFilterXML + StringResolver.ResolveString(-1195746393) + sKey + StringResolver.ResolveString(-1195674986) + sPeriodFilter);
                    Execute(cmd, StringResolver.ResolveString(-1195746961) + sParsedFilterXML + StringResolver.ResolveString(-1195747030) + sKey + StringResolver.ResolveString(-1195674986) + sPeriodFilter);
               }

               // RESULT_FILTER_PARAM TABLE
               // ------------------------
               Prepare(cmd, StringResolver.ResolveString(-1195747057), StringResolver.ResolveString(-1195686870), StringResolver.ResolveString(-1195659425), StringResolver.ResolveString(-1195686665), StringResolver.ResolveString(-1195686777));
               Prepare(cmdInsert, StringResolver.ResolveString(-1195748110), StringResolver.ResolveString(-1195686777), StringResolver.ResolveString(-1195658631), StringResolver.ResolveString(-1195659947), StringResolver.ResolveString(-1195748017), StringResolver.ResolveString(-1195686870), StringResolver.ResolveString(-1195659425), StringResolver.ResolveString(-1195686665), StringResolver.ResolveString(-1195674358), StringResolver.ResolveString(-1195695575), StringResolver.ResolveString(-1195659456), StringResolver.ResolveString(-1195659472));

               foreach (DataRow drUEFilterParams in dtUEFilterParams.Rows)
               {
                    foreach (DataRow drUEReturnParams in dtUEReturnParams.Rows)
                    {
                         String sReturnParamName = ValueConverter.ToText(drUEReturnParams[StringResolver.ResolveString(-1195675901)]);

                         if (ValueConverter.ToBoolean(drUEFilterParams[StringResolver.ResolveString(-1195702602) + sReturnParamName]))
                         {
                              String sID = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702586) + sReturnParamName]);
                              Int32 iDecimals = ValueConverter.ToInteger(drUEFilterParams[StringResolver.ResolveString(-1195659409)]);
                              String sUnit = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659425)]);
                              String sValue = TaxonomyLoader.IsTokenType(ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674004)])) ? ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702569) + sReturnParamName]) : ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702538) + sReturnParamName]);

                              SetValues(cmd, iDecimals, sUnit, sValue, sID);
                              SetValues(cmdInsert, sID, ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195658631)]), ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195686680)]), sReturnParamName, iDecimals, sUnit, sValue, ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674358)]), sReportID, ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659456)]), ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659472)]));

                              UpdateOrInsert(cmd, cmdInsert, true);
                         }
                    }
               }

               Execute(cmd, StringResolver.ResolveString(-1195746888) + sKey + StringResolver.ResolveString(-1195674986));

               // RESULT_FILTER_TABLE
               // -------------------
               Prepare(cmd, StringResolver.ResolveString(-1195745683), StringResolver.ResolveString(-1195686870), StringResolver.ResolveString(-1195686861), StringResolver.ResolveString(-1195686665), StringResolver.ResolveString(-1195674667), StringResolver.ResolveString(-1195745780));
               Prepare(cmdInsert, StringResolver.ResolveString(-1195745540), StringResolver.ResolveString(-1195745780), StringResolver.ResolveString(-1195674667), StringResolver.ResolveString(-1195686680), StringResolver.ResolveString(-1195686015), StringResolver.ResolveString(-1195683505), StringResolver.ResolveString(-1195686870), StringResolver.ResolveString(-1195686861), StringResolver.ResolveString(-1195686665), StringResolver.ResolveString(-1195675077), StringResolver.ResolveString(-1195695575), StringResolver.ResolveString(-1195672010), StringResolver.ResolveString(-1195675116), StringResolver.ResolveString(-1195745502));

               foreach (DataRow drFilter in dtUEFilterStructure.Rows)
               {
                    Int32 iDecimals = ValueConverter.ToInteger(drFilter[StringResolver.ResolveString(-1195659409)]);
                    String sUnit = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659425)]);
                    String sValue = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686665)]);
                    Boolean bDeleted = ValueConverter.ToBoolean(drFilter[StringResolver.ResolveString(-1195674720)]);

                    SetValues(cmd, iDecimals, sUnit, bDeleted ? (object)DBNull.Value : sValue, ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195674667)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745780)]));
                    SetValues(cmdInsert, ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745780)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195674667)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686015)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195683505)]), iDecimals, sUnit, sValue, ValueConverter.ToInteger(drFilter[StringResolver.ResolveString(-1195675077)]), sReportID, ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195672010)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195675116)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745502)]));

                    UpdateOrInsert(cmd, cmdInsert, !bDeleted);
               }

               Execute(cmd, StringResolver.ResolveString(-1195745511) + sKey + StringResolver.ResolveString(-1195674986));

               // RESULT_TABLE: the notes, then the history entries
               // ------------
               Prepare(cmd, StringResolver.ResolveString(-1195745331), StringResolver.ResolveString(-1195660153), StringResolver.ResolveString(-1195660149), StringResolver.ResolveString(-1195695556));
               Prepare(cmdInsert, StringResolver.ResolveString(-1195748033), StringResolver.ResolveString(-1195695556), StringResolver.ResolveString(-1195646483), StringResolver.ResolveString(-1195695575), StringResolver.ResolveString(-1195660153), StringResolver.ResolveString(-1195660149), StringResolver.ResolveString(-1195659910), StringResolver.ResolveString(-1195659947), StringResolver.ResolveString(-1195674358), StringResolver.ResolveString(-1195746694), StringResolver.ResolveString(-1195661114));

               foreach (DataTable dtTags in new DataTable[] { dtUECustomTags, dtHistoryLog })
               {
                    Boolean bHistory = dtTags == dtHistoryLog;

                    for (int i = 0; dtTags != null && i < dtTags.Rows.Count; i++)
                    {
                         DataRow drTag = dtTags.Rows[i];

                         if (ValueConverter.IsEmpty(drTag[StringResolver.ResolveString(-1195660153)]) == false)
                         {
                              String sNote = ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195660153)]);
                              String sCellRef = ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195660149)]);
                              String sEntryID = ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195695556)]);

                              SetValues(cmd, sNote, sCellRef, sEntryID);

                              if (bHistory)
                              {
                                   SetValues(cmdInsert, sEntryID, DBNull.Value, sReportID, sNote, sCellRef, 0, DBNull.Value, DBNull.Value, 1, DBNull.Value);
                              }
                              else
                              {
                                   SetValues(cmdInsert, sEntryID, ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195646483)]), sReportID, sNote, sCellRef, ValueConverter.ToInteger(drTag[StringResolver.ResolveString(-1195659910)]), ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195659947)]), ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195674358)]), 0, ValueConverter.ToText(drTag[StringResolver.ResolveString(-1195661114)]));
                              }

                              UpdateOrInsert(cmd, cmdInsert, true);
                         }
                    }
               }

               Execute(cmd, StringResolver.ResolveString(-1195746191) + sKey + StringResolver.ResolveString(-1195674986));

               return 1;
          }
          catch (Exception ex)
          {
               ExecuteCommand(ex.Message);

               if (GetConnectionString().Contains(StringResolver.ResolveString(-1195746248)) || GetConnectionString().Contains(StringResolver.ResolveString(-1195746257)))
               {
                    return -199;
               }

               return 0;
          }
          finally
          {
               CloseQuietly(cn);
          }
     }

     /// <summary>
     /// Replaces the rows stored for the given key with the rows of the table.
     /// </summary>
     public int InsertRows(DataTable dtRows, String sTableName, Hashtable htOptions)
     {
          DbConnection cn = null;

          try
          {
               ExecuteCommand(String.Empty);

               cn = CreateConnection(ConnectionString());
               DbCommand cmd = cn.CreateCommand();

               cn.Open();
               cmd.Transaction = cn.BeginTransaction();

               String sParsedFilterXML = ElementList(htOptions);

               if (sParsedFilterXML == String.Empty)
               {
                    Execute(cmd, StringResolver.ResolveString(-1195659963) + SqlEscaper.Escape(sTableName) + StringResolver.ResolveString(-1195674986) + PeriodFilter(htOptions));
               }
               else
               {
                    Execute(cmd, StringResolver.ResolveString(-1195746304) + sParsedFilterXML + StringResolver.ResolveString(-1195747030) + SqlEscaper.Escape(sTableName) + StringResolver.ResolveString(-1195674986) + PeriodFilter(htOptions));
               }

               Prepare(cmd, StringResolver.ResolveString(-1195746083), StringResolver.ResolveString(-1195695575), StringResolver.ResolveString(-1195659837), StringResolver.ResolveString(-1195659843), StringResolver.ResolveString(-1195745941), StringResolver.ResolveString(-1195672010), StringResolver.ResolveString(-1195683505));

               foreach (DataRow drFilter in dtRows.Rows)
               {
                    SetValues(cmd, sTableName, ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659837)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659843)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745941)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195672010)]), ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195683505)]));

                    cmd.ExecuteNonQuery();
               }

               cmd.Transaction.Commit();
               return 1;
          }
          catch (Exception ex)
          {
               ExecuteCommand(ex.Message);
          }
          finally
          {
               CloseQuietly(cn);
          }

          return 0;
     }

     private String ConnectionString()
     {
          return mBusinessEntityConnectionString == String.Empty ? PathResolver.GetCachePath() : mBusinessEntityConnectionString;
     }

     private DbConnection CreateConnection(String sConString)
     {
          DbConnection conn = mFactory.CreateConnection();
          conn.ConnectionString = sConString;
          return conn;
     }

     private Boolean Fill(String sSQL, String sConString, Action<DbDataAdapter> fill)
     {
          ExecuteCommand(String.Empty);

          Logger.LogQuery(sSQL);

          try
          {
               using (DbConnection conn = CreateConnection(sConString))
               {
                    conn.Open();

                    DbDataAdapter da = mFactory.CreateDataAdapter();
                    da.SelectCommand = conn.CreateCommand();
                    da.SelectCommand.CommandType = CommandType.Text;
                    da.SelectCommand.CommandText = sSQL;
                    fill(da);
               }
               return true;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(e.Message);
               return false;
          }
     }

     // The period condition added to the deleting statements: the draft period of the options, if any.
     private static String PeriodFilter(Hashtable htOptions)
     {
          String sInputFilterTableName = htOptions != null ? ValueConverter.ToText(htOptions[StringResolver.ResolveString(-1195746749)]) : String.Empty;

          return sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + SqlEscaper.Escape(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty;
     }

     // The quoted, comma-separated list of the options' partial key list; empty when all rows are replaced.
     private static String ElementList(Hashtable htOptions)
     {
          if (htOptions == null || !htOptions.ContainsKey(StringResolver.ResolveString(-1195746769)))
          {
               return String.Empty;
          }

          return "'" + SqlEscaper.Escape(ValueConverter.ToText(htOptions[StringResolver.ResolveString(-1195746769)]).Trim(',')).Replace(",", "','") + "'";
     }

     private static void Execute(DbCommand cmd, String sSQL)
     {
          cmd.Parameters.Clear();
          cmd.CommandText = sSQL;
          cmd.ExecuteNonQuery();
     }

     // Sets the statement and its positional parameters, named as the values they carry.
     private static void Prepare(DbCommand cmd, String sSQL, params String[] names)
     {
          cmd.Parameters.Clear();
          cmd.CommandText = sSQL;

          foreach (String name in names)
          {
               DbParameter parameter = cmd.CreateParameter();
               parameter.ParameterName = name;
               cmd.Parameters.Add(parameter);
          }
     }

     private static void SetValues(DbCommand cmd, params object[] values)
     {
          for (int i = 0; i < values.Length; i++)
          {
               cmd.Parameters[i].Value = values[i];
          }
     }

     // Updates the row; when no row was there, inserts it (if insert is true). A failing row is skipped.
     private static void UpdateOrInsert(DbCommand cmd, DbCommand cmdInsert, Boolean insert)
     {
          try
          {
               if (cmd.ExecuteNonQuery() <= 0 && insert)
               {
                    cmdInsert.ExecuteNonQuery();
               }
          }
          catch
          {
          }
     }

     private static void CloseQuietly(DbConnection cn)
     {
          try
          {
               if (cn != null)
               {
                    cn.Close();
               }
          }
          catch
          {
          }
     }
}
