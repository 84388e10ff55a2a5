/*
 * Runs SQL against an OLE DB data source through one class. Each method that talks to the database
 * picks the connection string given to the constructor or, when that is empty, the one from
 * PathResolver.GetCachePath; QueryDataTable switches to PathResolver.GetCachePathWithMode when the
 * driver flag is set. Many methods catch failures instead of throwing: they store the exception
 * text through ExecuteCommand, which GetConnectionString hands back later, and return null, 0, -1
 * or false. IsConnected, OpenReader, GetValue and QueryString share _oOleDbConnection, so a reader
 * from OpenReader stays usable only until CloseConnectionIfOpen runs; the other data methods open
 * and close a connection of their own. SaveChanges, SaveTables and InsertRows write whole
 * parameter sets with prepared, positionally bound commands, and three static helpers rearrange
 * the segments of a slash- or backslash-separated path.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Specialized;

/// <summary>
/// Holds the shared connection, the optional connection string, a driver flag and the last error
/// message. Every data method clears or overwrites that message, so it only describes the most
/// recent call.
/// </summary>
public sealed class OleDbAccess : IDataGateway
{

     #region [ Declarations ]

     /// <summary>
     /// Read only by QueryDataTable. When true, its connection string comes from
     /// PathResolver.GetCachePathWithMode, overriding even a connection string passed to the
     /// constructor.
     /// </summary>
     private bool mDisableDBDriver; 
     /// <summary>
     /// Last error text, or empty after a call that cleared it. It is written only through
     /// ExecuteCommand and read only through GetConnectionString.
     /// </summary>
     private String mExceptionMessage;

     /// <summary>
     /// Shared by IsConnected, OpenReader, GetValue and QueryString, which each reassign its
     /// ConnectionString. OLE DB accepts that only while the connection is closed. It is closed by
     /// CloseConnectionIfOpen, the finalizer, the finally blocks of GetValue and QueryString, and
     /// the cleanup of SaveTables and InsertRows.
     /// </summary>
     private OleDbConnection _oOleDbConnection = new OleDbConnection();

     /// <summary>
     /// Empty means fall back to PathResolver.GetCachePath. Every connecting method repeats this
     /// comparison, so the fallback path is resolved anew on each call.
     /// </summary>
     private String mBusinessEntityConnectionString = String.Empty;

     #endregion [ Declarations ]

     #region [ Parameterized Constructors ]

     /// <summary>
     /// Leaves the connection string empty, so every call connects through
     /// PathResolver.GetCachePath.
     /// </summary>
     public OleDbAccess()
     {
          // Sets the message to empty so GetConnectionString returns String.Empty rather than null
          // before any data call.
          ExecuteCommand(value:String.Empty);
     }

     /// <summary>
     /// Uses the given string for every connection except in QueryDataTable when the driver flag is
     /// set; this constructor leaves that flag false.
     /// </summary>
     public OleDbAccess(String connectionString)
     {
          ExecuteCommand(value:String.Empty);
          // An empty connectionString behaves like the parameterless constructor, because each
          // method compares this field against String.Empty.
          this.mBusinessEntityConnectionString = connectionString;
     }

     /// <summary>
     /// Keeps the cache-path fallback for all methods. Passing true only changes how QueryDataTable
     /// builds its connection string.
     /// </summary>
     public OleDbAccess(Boolean disableDBDriver)
     {
          ExecuteCommand(value:String.Empty);
          this.mDisableDBDriver = disableDBDriver;
     }

     #endregion [ Parameterized Constructors ]

     #region [ Properties ]

     /// <summary>
     /// Returns the message stored by the last ExecuteCommand call: the text of the last caught
     /// exception, or empty after a call that cleared it and then succeeded.
     /// </summary>
     public String GetConnectionString()
     {
          return mExceptionMessage;
     }

     /// <summary>
     /// Overwrites the stored message. Most data methods call this with String.Empty on entry and
     /// with the exception text in their catch blocks. The stored-procedure methods do not clear it
     /// first, so after them an earlier message may remain.
     /// </summary>
     public void ExecuteCommand(String value)
     {
          mExceptionMessage = value;
     }

     #endregion [ Properties ]

     #region [ Destructor ]

     /// <summary>
     /// Finalizer that closes the shared connection, for example when an instance is collected
     /// while a reader from OpenReader still holds it open.
     /// </summary>
     ~OleDbAccess()
     {
          if (_oOleDbConnection.State != ConnectionState.Closed || _oOleDbConnection.State != ConnectionState.Broken)
          {
               _oOleDbConnection.Close();
          }
     }
     #endregion [ Destructor ]

     #region [ Database connection subroutines ]

     /// <summary>
     ///	   <b>FunctionName</b>                : IsConnected
     ///        <b>Datatype IN function</b>        : void
     ///        <b>Datatype OUT function</b>       : bool
     ///        <b>Description of the function</b> : this function tests to see whether connection to the database
     ///                                             specified in the Options section can be achived.
     /// </summary>				
     public Boolean IsConnected()
     {
          // Clears the message so a stale error from an earlier call is not taken as the reason
          // for this result.
          ExecuteCommand(value:String.Empty);          

          try
          {
               // Same connection-string choice as the other methods, written inline. Assigning it
               // requires the shared connection to be closed; if it is still open, the exception
               // lands in the catch and the result is false.
               _oOleDbConnection.ConnectionString = mBusinessEntityConnectionString == String.Empty ? PathResolver.GetCachePath() : mBusinessEntityConnectionString;
               // Opening and closing at once is the whole test: true means the provider accepted
               // the string and reached the data source. Any failure yields false with the message
               // stored.
               _oOleDbConnection.Open();
               _oOleDbConnection.Close();
               return true;
          }
          catch (Exception exception)
          {
               ExecuteCommand(value:exception.Message);
          }

          return false;
     }

     #endregion [ Database connection subroutines ]
     
     #region [ Database query methods ]

     /// <summary>
     ///	   <b>FunctionName</b>                : OpenReader
     ///        This function executes a SELECT statement and returns
     ///        an OleDbDataReader.
     ///
     ///        <b>For transaction support</b>     : No
     ///        <b>Datatype IN function</b>        : string
     ///        <b>Datatype OUT function</b>       : OleDbDataReader
     ///        <b>Description of the function</b> : this function receives a SELECT statement and returns an OleDbDataReader
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns></returns>
     public OleDbDataReader OpenReader(String sSQL)
     {
          // The command is bound to the shared connection, which this method opens and leaves open
          // because the returned reader needs it. The caller must read and then call
          // CloseConnectionIfOpen, as JoinFirstColumn and HasRows do.
          OleDbCommand OleDbCommand = new OleDbCommand();

          ExecuteCommand(value:String.Empty);			

          // Logged before connecting, so a query that fails to connect still appears in the log,
          // followed by its error.
          Logger.LogQuery(sSQL);

          try
          {
               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               // Throws if the shared connection is still open from an earlier reader. That
               // exception is caught below and the method returns null.
               _oOleDbConnection.ConnectionString = sConString;

               _oOleDbConnection.Open();

               OleDbCommand.Connection      = _oOleDbConnection;
               OleDbCommand.CommandType     = CommandType.Text;
               // With CommandType.Text the whole sSQL string is sent as written. Any literal
               // values inside it must already be escaped, for example by doubling single quotes
               // as EscapeSqlValue does.
               OleDbCommand.CommandText     = sSQL;

               OleDbDataReader dr = OleDbCommand.ExecuteReader();

               if (dr != null)
               {
                    // Logs 1 when the reader has at least one row and 0 when it is empty. HasRows
                    // does not advance the reader, so the caller still gets the first row from
                    // Read.
                    Logger.LogResult(dr.HasRows ? 1 : 0);
               }
               else
               {
                    // -99 is the result logged when no reader object came back.
                    Logger.LogResult(-99);
               }

               return dr;
          }
          catch (Exception e)
          {
               // On failure the error is logged, its message stored and null returned. Callers
               // must test for null before reading.
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               return null;
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : QueryDataSet
     ///        This function executes a SELECT statement and
     ///        returns a disconnected DataSet.
     ///
     ///        <b>For transaction support</b>     : No
     ///        <b>Datatype IN function</b>        : string
     ///        <b>Datatype OUT function</b>       : DataSet
     ///        <b>Description of the function</b> : this function receives a SELECT statement and converts the results to a DataSet
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns></returns>
     public DataSet QueryDataSet(String sSQL)
     {
          // Clears the message first, so an empty GetConnectionString after the call means the
          // query succeeded.
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sSQL);

          // Uses a connection of its own rather than the shared one, so it does not disturb a
          // reader still open on _oOleDbConnection.
          OleDbConnection conn     = new OleDbConnection();
          OleDbCommand    cmd      = new OleDbCommand();
          OleDbDataAdapter da;
          // The DataSet is created before the try. On failure the catch still returns null, not
          // this empty object.
          DataSet          ds       = new DataSet();

          try
          {
               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               conn.ConnectionString = sConString;
               conn.Open();

               cmd.Connection       = conn;
               cmd.CommandType      = CommandType.Text;
               cmd.CommandText      = sSQL;
               // The connection is already open, so Fill leaves it open; the finally closes it.
               da                   = new OleDbDataAdapter(cmd);
               // Each result set of the statement becomes one table, named Table, Table1 and so on
               // by the adapter's default naming.
               da.Fill(ds);

               if (ds != null)
               {
                    // Logs the number of tables filled, for example 1 for a single SELECT.
                    Logger.LogResult(ds.Tables.Count);
               }
               else
               {
                    Logger.LogResult(-99);
               }

               return ds;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               return null;
          }
          finally
          {
               // Runs on success and failure alike. Open may have failed, so the state is checked
               // before closing.
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : QueryDataTable
     ///        This function receives SELECT statement and returns
     ///        a disconnected DataTable.
     ///
     ///        <b>For transaction support</b>     : No
     ///        <b>Datatype IN function</b>        : string
     ///        <b>Datatype OUT function</b>       : DataTable
     ///        <b>Description of the function</b> : this function receives a SELECT statement and converts the results to a DataTable
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns></returns>
     public DataTable QueryDataTable(String sSQL)
     {
          // Same flow as QueryDataSet, but it fills a single DataTable, which receives only the
          // first result set, and it honours the driver flag.
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sSQL);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();
          OleDbDataAdapter da;
          DataTable        dt   = new DataTable();

          try
          {
               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               // With the driver flag set, the connection string comes from
               // PathResolver.GetCachePathWithMode(true). That overrides both the cache path and
               // an explicit connection string chosen just above.
               if (mDisableDBDriver)
               {
                    sConString = PathResolver.GetCachePathWithMode(mDisableDBDriver);
               }

               conn.ConnectionString = sConString;
               conn.Open();

               cmd.Connection       = conn;
               cmd.CommandType      = CommandType.Text;
               cmd.CommandText      = sSQL;
               da                   = new OleDbDataAdapter(cmd);
               da.Fill(dt);

               if (dt != null)
               {
                    // Logs the number of rows loaded, 0 for an empty result.
                    Logger.LogResult(dt.Rows.Count);
               }
               else
               {
                    Logger.LogResult(-99);
               }

               return dt;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               // Returns null on failure, which NextSequentialName does not check for before
               // reading Rows.
               return null;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : FillMappedDataSet
     ///        Fills the data set, mapping each result table to the given name
     ///
     ///        <b>For transaction support</b>     : No
     ///        <b>Datatype IN function</b>        : DataSet, string, string[]
     ///        <b>Datatype OUT function</b>       : void
     /// </summary>
     /// <param name="ds"></param>
     /// <param name="sqlCmd"></param>
     /// <param name="tableNames"></param>
     public void FillMappedDataSet(DataSet ds, String sqlCmd, String[] tableNames)
     {
          // Fills the caller's DataSet in place and returns nothing, so success can only be read
          // from GetConnectionString afterwards: it is empty on success and holds the exception
          // text on failure.
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sqlCmd);

          // A local connection, opened and closed within this call, as in the other query methods.
          OleDbConnection cn  = new OleDbConnection();
          OleDbCommand    cmd = new OleDbCommand();
          OleDbDataAdapter da;

          try
          {
               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               cn.ConnectionString = sConString;

               cn.Open();
               cmd.Connection      = cn;
               cmd.CommandType     = CommandType.Text;
               cmd.CommandText     = sqlCmd;
               da                  = new OleDbDataAdapter(cmd);

               // Maps the adapter's default names to the caller's names by position. With
               // tableNames {"A", "B"}, i = 0 maps Table to A and i = 1 maps Table1 to B. Result
               // sets beyond tableNames.Length keep their default names, and a null tableNames
               // throws into the catch.
               for (int i = 0; i < tableNames.Length; i++)
               {
                    da.TableMappings.Add("Table" + (i == 0 ? String.Empty : i.ToString()), tableNames[i]);
               }

               // Fill adds rows to existing tables with the mapped names, appending them (or
               // merging where the table has a primary key), so calling this twice with the same
               // DataSet does not replace earlier rows.
               da.Fill(ds);

               if (ds != null)
               {
                    // On success the query text is logged a second time.
                    Logger.LogQuery(sqlCmd);
               }
               else
               {
                    Logger.LogResult(-99);
               }
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
          }
          finally
          {
               if (cn.State == ConnectionState.Open)
               {
                    cn.Close();
               }
          }
     }

     /// <summary>
     /// Saves the filter parameters, custom tags and history entries of the given parameter set.
     /// </summary>        
     public int SaveChanges(DataTable dtUEGUIParams, DataTable dtUEFilterParams, DataTable dtUEReturnParams, DataTable dtUECustomTags, DataTable dtHistoryLog)
     {
          // Writes one parameter set over one connection without a transaction, in three passes.
          // First, two statements are built around a value from the first dtUEGUIParams row. Then
          // one prepared statement runs per selected filter and return-parameter pair, and one per
          // custom tag and history row. Returns 1 when all passes finish, and 0 with the message
          // stored when anything outside the per-row try fails.
          try
          {
               ExecuteCommand(value:String.Empty);

               // AcceptChanges marks rows Unchanged and drops rows marked Deleted, so deleted rows
               // are not visited by the loops below. This runs before connecting, so the caller's
               // tables are changed even when the save then fails. dtHistoryLog may be null; the
               // other two tables may not.
               if (dtHistoryLog != null)
               {
                    dtHistoryLog.AcceptChanges();
               }

               dtUECustomTags.AcceptChanges();
               dtUEGUIParams.AcceptChanges();

               OleDbConnection cn = new OleDbConnection();
               OleDbCommand    cmd = new OleDbCommand();

               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               cn.ConnectionString = sConString;
               cmd.Connection = cn;

               cn.Open();

               // Only the first row of dtUEGUIParams is read. An empty table throws here and the
               // method returns 0.
               DataRow drUEGUIParams = dtUEGUIParams.Rows[0];

               // The value is escaped by doubling single quotes and spliced between two resolved
               // SQL fragments, because these two statements carry no parameters.
               cmd.CommandText = StringResolver.ResolveString(-1195661129) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
               cmd.ExecuteNonQuery();

               // Runs on the same command with the same value and closing fragment but a different
               // leading fragment, before any parameter is added.
               cmd.CommandText = StringResolver.ResolveString(-1195661172) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
               cmd.ExecuteNonQuery();

               // RESULT_FILTER_PARAM TABLE
               // ------------------------
               cmd.CommandText = StringResolver.ResolveString(-1195748110);
               // OLE DB binds parameters by position, not by name. These Add calls must therefore
               // stay in the order of the placeholders in the resolved command text; the names
               // only serve the lookups in the loop.
               cmd.Parameters.Clear();
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686777), OleDbType.VarChar, 50));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195658631), OleDbType.VarChar, 750));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659947), OleDbType.VarChar, 255));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195748017), OleDbType.VarChar, 75));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686870), OleDbType.Integer));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659425), OleDbType.VarChar, 150));
               // Long text gets a size of 999999999 because Prepare requires an explicit size on
               // every variable-length parameter.
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686665), OleDbType.LongVarWChar, 999999999));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195674358), OleDbType.VarChar, 350));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695575), OleDbType.VarChar, 75));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659456), OleDbType.VarChar, 255));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659472), OleDbType.VarChar, 255));
               // Preparing once lets the loop reuse the same statement, changing only the
               // parameter values for each pair.
               cmd.Prepare();

               // Pairs every filter row with every return parameter, so 3 filter rows and 4 return
               // parameters give up to 12 executions. A pair runs only when the filter row's flag
               // column for that return parameter is true.
               for (int j = 0; j < dtUEFilterParams.Rows.Count; j++)
               {
                    DataRow drUEFilterParams = dtUEFilterParams.Rows[j];

                    for (int k = 0; k < dtUEReturnParams.Rows.Count; k++)
                    {
                         String sReturnParamName = ValueConverter.ToText(dtUEReturnParams.Rows[k][StringResolver.ResolveString(-1195675901)]);

                         // Column names are formed by appending the return parameter name to a
                         // resolved prefix. dtUEFilterParams needs one such column per return
                         // parameter; otherwise the lookup throws outside the per-row try and the
                         // whole save returns 0.
                         if (ValueConverter.ToBoolean(drUEFilterParams[StringResolver.ResolveString(-1195702602) + sReturnParamName]))
                         {
                              cmd.Parameters[StringResolver.ResolveString(-1195686777)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702586) + sReturnParamName]);
                              cmd.Parameters[StringResolver.ResolveString(-1195658631)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195658631)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195659947)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195686680)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195748017)].Value = sReturnParamName;
                              cmd.Parameters[StringResolver.ResolveString(-1195686870)].Value = ValueConverter.ToInteger(drUEFilterParams[StringResolver.ResolveString(-1195659409)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195659425)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659425)]);
                              // TaxonomyLoader.IsTokenType, applied to the row's type value, picks
                              // which of two per-return-parameter columns supplies the long text
                              // value.
                              cmd.Parameters[StringResolver.ResolveString(-1195686665)].Value = TaxonomyLoader.IsTokenType(ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674004)])) ? ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702569) + sReturnParamName]) : ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702538) + sReturnParamName]);
                              cmd.Parameters[StringResolver.ResolveString(-1195674358)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674358)]);
                              // Every execution carries the same value from the first
                              // dtUEGUIParams row, which ties all written rows to this parameter
                              // set.
                              cmd.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195659456)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659456)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195659472)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659472)]);

                              // A failing pair is skipped and the loop continues, so one rejected
                              // row does not stop the save. Its error is neither logged nor
                              // stored.
                              try
                              {
                                   cmd.ExecuteNonQuery();
                              }
                              catch
                              {
                              }
                         }
                    }
               }

               // RESULT_TABLE
               // ------------
               cmd.CommandText = StringResolver.ResolveString(-1195748033);
               // The filter-pass parameters are cleared before the ten custom-tag parameters are
               // added, again in placeholder order.
               cmd.Parameters.Clear();
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695556), OleDbType.VarChar, 50));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195646483), OleDbType.VarChar, 50));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695575), OleDbType.VarChar, 50));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195660153), OleDbType.LongVarChar, 999999999));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195660149), OleDbType.VarChar, 255));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659910), OleDbType.Integer));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659947), OleDbType.VarChar, 255));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195674358), OleDbType.VarChar, 255));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195746694), OleDbType.Integer, 1));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195661114), OleDbType.VarChar, 50));
               cmd.Prepare();

               // Custom tag rows whose resolved value column is empty are skipped. Unlike the
               // filter pass, a failing row here is not caught per row: it ends the save with 0,
               // and statements already executed stay in place because no transaction is used.
               for (int iDnrp = 0; iDnrp < dtUECustomTags.Rows.Count; iDnrp++)
               {
                    DataRow drCustomTag = dtUECustomTags.Rows[iDnrp];

                    if (ValueConverter.IsEmpty(drCustomTag[StringResolver.ResolveString(-1195660153)]) == false)
                    {
                         cmd.Parameters[StringResolver.ResolveString(-1195695556)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195695556)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195646483)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195646483)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195660153)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195660153)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195660149)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195660149)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195659910)].Value = ValueConverter.ToInteger(drCustomTag[StringResolver.ResolveString(-1195659910)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195659947)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195659947)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195674358)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195674358)]);
                         // The integer flag parameter is 0 for custom tags here and 1 for history
                         // rows below.
                         cmd.Parameters[StringResolver.ResolveString(-1195746694)].Value = 0;
                         cmd.Parameters[StringResolver.ResolveString(-1195661114)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195661114)]);
                         cmd.ExecuteNonQuery();
                    }
               }

               // History rows reuse the same prepared statement. Fields a history row lacks are
               // sent as DBNull, and its integer column as 0.
               if (dtHistoryLog != null)
               {
                    for (int iDhd = 0; iDhd < dtHistoryLog.Rows.Count; iDhd++)
                    {
                         DataRow drHistoryData = dtHistoryLog.Rows[iDhd];

                         if (ValueConverter.IsEmpty(drHistoryData[StringResolver.ResolveString(-1195660153)]) == false)
                         {
                              cmd.Parameters[StringResolver.ResolveString(-1195695556)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195695556)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195646483)].Value = DBNull.Value;
                              cmd.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195660153)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195660153)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195660149)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195660149)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195659910)].Value = 0;
                              cmd.Parameters[StringResolver.ResolveString(-1195659947)].Value = DBNull.Value;
                              cmd.Parameters[StringResolver.ResolveString(-1195674358)].Value = DBNull.Value;
                              cmd.Parameters[StringResolver.ResolveString(-1195746694)].Value = 1;
                              cmd.Parameters[StringResolver.ResolveString(-1195661114)].Value = DBNull.Value;
                              cmd.ExecuteNonQuery();
                         }
                    }
               }

               cn.Close();

               // 1 means every pass ran, not that every filter pair was stored, since failing
               // pairs are skipped silently.
               return 1;
          }
          catch (Exception ex)
          {
               // Any uncaught failure stores its message and returns 0. Statements that already
               // ran remain applied, because nothing here is wrapped in a transaction.
               ExecuteCommand(value:ex.Message);
          }

          return 0;
     }

     /// <summary>
     /// Saves the filter parameters, filter structure, custom tags and history entries of the given parameter set.
     /// Existing rows are updated, missing rows are inserted.
     /// </summary>        
     public int SaveTables(DataTable dtUEGUIParams, DataTable dtUEFilterParams, DataTable dtUEFilterStructure, DataTable dtUEReturnParams, DataTable dtUECustomTags, DataTable dtHistoryLog, Hashtable htOptions)
     {
          // Declared outside the try so the finally can close it even when a later step throws.
          OleDbConnection cn = null;

          // Saves one parameter set in an update-or-fallback style. For each row, cmd runs first,
          // and cmdInsert runs only when cmd reports no affected rows. Before the row passes,
          // htOptions decides which of up to seven preparatory statements run, and after each pass
          // a statement built around the first-row value follows. Returns 1 on success, -199 when
          // the error text contains either of two resolved texts, and 0 on any other failure.
          try
          {
               ExecuteCommand(value:String.Empty);

               if (dtHistoryLog != null)
               {
                    dtHistoryLog.AcceptChanges();
               }

               dtUECustomTags.AcceptChanges();
               dtUEGUIParams.AcceptChanges();

               cn = new OleDbConnection();
               // Two commands share the connection: cmd for the first attempt on each row, and
               // cmdInsert for the fallback when cmd affected nothing.
               OleDbCommand    cmdInsert = new OleDbCommand();
               OleDbCommand    cmd = new OleDbCommand();

               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               cn.ConnectionString = sConString;

               cmdInsert.Connection = cn;
               cmd.Connection = cn;

               cn.Open();

               DataRow drUEGUIParams = dtUEGUIParams.Rows[0];
               // Both flags start true, which is where a null htOptions leaves them.
               Boolean bReplaceAll = true;
               Boolean bDeleteFilters = true;

               if (htOptions != null)
               {
                    ValueConverter.ToBoolean(htOptions[StringResolver.ResolveString(-1195746709)]);
               }

               // Optional extra name. When non-empty, several statements below get a resolved
               // fragment, the escaped name and the closing fragment appended.
               String sInputFilterTableName = htOptions != null ? ValueConverter.ToText(htOptions[StringResolver.ResolveString(-1195746749)]) : String.Empty;

               String sParsedFilterXML = String.Empty;

               if (htOptions != null)
               {
                    // When htOptions is present this flag comes from the option value, so a
                    // missing entry yields whatever ValueConverter.ToBoolean returns for null.
                    bDeleteFilters = ValueConverter.ToBoolean(htOptions[StringResolver.ResolveString(-1195746779)]);

                    // The mere presence of this key switches bReplaceAll off, even when its value
                    // is empty.
                    if (htOptions.ContainsKey(StringResolver.ResolveString(-1195746769)))
                    {
                         bReplaceAll = false;
                         sParsedFilterXML = ValueConverter.ToText(htOptions[StringResolver.ResolveString(-1195746769)]);

                         // Turns a comma list into a quoted SQL list. For example, "a,b," trims to
                         // "a,b", each single quote is doubled, and commas become ',' so the
                         // result is 'a','b'. An empty value gives '', which the check below
                         // treats as empty.
                         sParsedFilterXML = "'" + EscapeSqlValue(sParsedFilterXML.Trim(trimChars: new char[] {',' })).Replace(oldValue: ",", newValue: "','") + "'";
                    }
               }

               // Runs only while bDeleteFilters is true, built around the first-row value and, if
               // given, the input filter table name.
               if (bDeleteFilters)
               {
                    cmd.CommandText = StringResolver.ResolveString(-1195746790) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986) + (sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + EscapeSqlValue(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty);
                    cmd.ExecuteNonQuery();
               }

               // Runs when either flag is true. It is skipped only when htOptions turns
               // bDeleteFilters off and also supplies the list key.
               if (bDeleteFilters || bReplaceAll)
               {
                    cmd.CommandText = StringResolver.ResolveString(-1195746631) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986) + (sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + EscapeSqlValue(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty);
                    cmd.ExecuteNonQuery();
               }

               // Runs on cmdInsert only in the default case, where both flags stay true.
               if (bDeleteFilters)
               {
                    if (bReplaceAll)
                    {
                         cmdInsert.CommandText = StringResolver.ResolveString(-1195746460) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
                         cmdInsert.ExecuteNonQuery();
                    }
               }

               // Trimming quotes and spaces catches a list holding nothing but quotes, such as ''
               // from an empty option. The four list statements run only when values were actually
               // given.
               if (sParsedFilterXML.Trim(new char[] { '\'', ' ' }) != String.Empty)
               {
                    // The quoted list is spliced in unescaped because its quotes are part of the
                    // SQL; each value inside it was escaped before the quotes were added.
                    cmdInsert.CommandText = StringResolver.ResolveString(-1195746540) + sParsedFilterXML + StringResolver.ResolveString(-1195746393) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195747211) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
                    cmdInsert.ExecuteNonQuery();

                    cmdInsert.CommandText = StringResolver.ResolveString(-1195747233) + sParsedFilterXML + StringResolver.ResolveString(-1195747123) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
                    cmdInsert.ExecuteNonQuery();

                    cmd.CommandText = StringResolver.ResolveString(-1195747177) + sParsedFilterXML + StringResolver.ResolveString(-1195746393) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986) + (sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + EscapeSqlValue(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = StringResolver.ResolveString(-1195746961) + sParsedFilterXML + StringResolver.ResolveString(-1195747030) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986) + (sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + EscapeSqlValue(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty);
                    cmd.ExecuteNonQuery();
               }

               // RESULT_FILTER_PARAM TABLE
               // ------------------------
               cmd.CommandText = StringResolver.ResolveString(-1195747057);
               // cmd now holds four parameters in its own placeholder order, even though the same
               // names appear in a different order on cmdInsert.
               cmd.Parameters.Clear();
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686870), OleDbType.Integer));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659425), OleDbType.VarChar, 150));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686665), OleDbType.LongVarWChar, 999999999));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686777), OleDbType.VarChar, 50));
               cmd.Prepare();

               // cmdInsert uses the same resolved text and parameter list as the filter pass in
               // SaveChanges.
               cmdInsert.CommandText = StringResolver.ResolveString(-1195748110);
               cmdInsert.Parameters.Clear();
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686777), OleDbType.VarChar, 50));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195658631), OleDbType.VarChar, 750));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659947), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195748017), OleDbType.VarChar, 75));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686870), OleDbType.Integer));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659425), OleDbType.VarChar, 150));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686665), OleDbType.LongVarWChar, 999999999));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195674358), OleDbType.VarChar, 350));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695575), OleDbType.VarChar, 75));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659456), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659472), OleDbType.VarChar, 255));
               cmdInsert.Prepare();

               // Same filter-row by return-parameter pairing and flag test as SaveChanges. Each
               // selected pair fills both commands from the same row, so the fallback writes the
               // values cmd did not apply.
               for (int j = 0; j < dtUEFilterParams.Rows.Count; j++)
               {
                    DataRow drUEFilterParams = dtUEFilterParams.Rows[j];

                    for (int k = 0; k < dtUEReturnParams.Rows.Count; k++)
                    {
                         String sReturnParamName = ValueConverter.ToText(dtUEReturnParams.Rows[k][StringResolver.ResolveString(-1195675901)]);

                         if (ValueConverter.ToBoolean(drUEFilterParams[StringResolver.ResolveString(-1195702602) + sReturnParamName]))
                         {
                              cmd.Parameters[StringResolver.ResolveString(-1195686870)].Value = ValueConverter.ToInteger(drUEFilterParams[StringResolver.ResolveString(-1195659409)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195659425)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659425)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195686665)].Value = TaxonomyLoader.IsTokenType(ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674004)])) ? ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702569) + sReturnParamName]) : ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702538) + sReturnParamName]);
                              cmd.Parameters[StringResolver.ResolveString(-1195686777)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702586) + sReturnParamName]);

                              cmdInsert.Parameters[StringResolver.ResolveString(-1195686777)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702586) + sReturnParamName]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195658631)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195658631)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195659947)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195686680)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195748017)].Value = sReturnParamName;
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195686870)].Value = ValueConverter.ToInteger(drUEFilterParams[StringResolver.ResolveString(-1195659409)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195659425)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659425)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195686665)].Value = TaxonomyLoader.IsTokenType(ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674004)])) ? ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702569) + sReturnParamName]) : ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195702538) + sReturnParamName]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195674358)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195674358)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195659456)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659456)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195659472)].Value = ValueConverter.ToText(drUEFilterParams[StringResolver.ResolveString(-1195659472)]);

                              // cmd runs first. An affected-row count of 0 or less makes cmdInsert
                              // run, and any error in either is swallowed so the next pair is
                              // still tried.
                              try
                              {
                                   int iRows  = cmd.ExecuteNonQuery();
                                   if (iRows <= 0)
                                   {
                                        cmdInsert.ExecuteNonQuery();
                                   }
                              }
                              catch
                              {
                              }
                         }
                    }
               }

               // Parameters are cleared because the next statement carries its value in the text,
               // not as a placeholder.
               cmd.Parameters.Clear();
               cmd.CommandText = StringResolver.ResolveString(-1195746888) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
               cmd.ExecuteNonQuery();

               // RESULT_FILTER_TABLE
               // -------------------
               cmd.CommandText = StringResolver.ResolveString(-1195745683);
               // Filter structure pass: five parameters on cmd and thirteen on cmdInsert, each
               // list in its own placeholder order.
               cmd.Parameters.Clear();
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686870), OleDbType.Integer));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686861), OleDbType.VarChar, 150));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686665), OleDbType.LongVarWChar, 999999999));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195674667), OleDbType.VarChar, 750));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195745780), OleDbType.VarChar, 50));
               cmd.Prepare();

               cmdInsert.Parameters.Clear();
               cmdInsert.CommandText = StringResolver.ResolveString(-1195745540);
               cmdInsert.Parameters.Clear();
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195745780), OleDbType.VarChar, 50));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195674667), OleDbType.VarChar, 750));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686680), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686015), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195683505), OleDbType.VarChar, 75));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686870), OleDbType.Integer));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686861), OleDbType.VarChar, 150));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195686665), OleDbType.LongVarWChar, 999999999));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195675077), OleDbType.Integer));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695575), OleDbType.VarChar, 75));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195672010), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195675116), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195745502), OleDbType.VarChar, 255));
               cmdInsert.Prepare();

               for (int iDsnfp = 0; iDsnfp < dtUEFilterStructure.Rows.Count; iDsnfp++)
               {
                    DataRow drFilter = dtUEFilterStructure.Rows[iDsnfp];
                    cmd.Parameters[StringResolver.ResolveString(-1195686870)].Value = ValueConverter.ToInteger(drFilter[StringResolver.ResolveString(-1195659409)]);
                    cmd.Parameters[StringResolver.ResolveString(-1195686861)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659425)]);

                    // When the row's flag column is true, cmd sends DBNull for the long text
                    // value, and the fallback below is suppressed, so such a row only ever goes
                    // through cmd.
                    if (ValueConverter.ToBoolean(drFilter[StringResolver.ResolveString(-1195674720)]))
                    {
                         cmd.Parameters[StringResolver.ResolveString(-1195686665)].Value = DBNull.Value;
                    }
                    else
                    {
                         cmd.Parameters[StringResolver.ResolveString(-1195686665)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686665)]);
                    }

                    cmd.Parameters[StringResolver.ResolveString(-1195745780)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745780)]);
                    cmd.Parameters[StringResolver.ResolveString(-1195674667)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195674667)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195745780)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745780)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195686680)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686680)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195686015)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686015)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195683505)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195683505)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195686870)].Value = ValueConverter.ToInteger(drFilter[StringResolver.ResolveString(-1195659409)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195675077)].Value = ValueConverter.ToInteger(drFilter[StringResolver.ResolveString(-1195675077)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195686861)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659425)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195686665)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195686665)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195674667)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195674667)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195672010)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195672010)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195675116)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195675116)]);
                    cmdInsert.Parameters[StringResolver.ResolveString(-1195745502)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745502)]);

                    try
                    {
                         int iRows = cmd.ExecuteNonQuery();

                         // Both conditions are needed: no affected rows and the flag false. A
                         // flagged row that matches nothing leaves nothing written by cmdInsert.
                         if (iRows <= 0 && ValueConverter.ToBoolean(drFilter[StringResolver.ResolveString(-1195674720)]) == false)
                         {
                              cmdInsert.ExecuteNonQuery();
                         }
                    }
                    catch
                    {
                    }
               }

               cmd.Parameters.Clear();
               // Another statement built around the first-row value follows the structure pass,
               // before cmd is reused for custom tags.
               cmd.CommandText = StringResolver.ResolveString(-1195745511) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
               cmd.ExecuteNonQuery();

               // RESULT_TABLE
               // ------------
               cmd.CommandText = StringResolver.ResolveString(-1195745331);
               // Custom tag and history pass: cmd takes three parameters, and cmdInsert takes the
               // same ten, in the same order, as in SaveChanges.
               cmd.Parameters.Clear();
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195660153), OleDbType.LongVarChar, 999999999));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195660149), OleDbType.VarChar, 255));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695556), OleDbType.VarChar, 50));
               cmd.Prepare();

               cmdInsert.CommandText = StringResolver.ResolveString(-1195748033);
               cmdInsert.Parameters.Clear();
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695556), OleDbType.VarChar, 50));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195646483), OleDbType.VarChar, 50));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695575), OleDbType.VarChar, 50));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195660153), OleDbType.LongVarChar, 999999999));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195660149), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659910), OleDbType.Integer));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659947), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195674358), OleDbType.VarChar, 255));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195746694), OleDbType.Integer, 1));
               cmdInsert.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195661114), OleDbType.VarChar, 50));
               cmdInsert.Prepare();

               for (int iDnrp = 0; iDnrp < dtUECustomTags.Rows.Count; iDnrp++)
               {
                    DataRow drCustomTag = dtUECustomTags.Rows[iDnrp];

                    // Rows with an empty value column are skipped as in SaveChanges, but failures
                    // here are swallowed per row instead of ending the save.
                    if (ValueConverter.IsEmpty(drCustomTag[StringResolver.ResolveString(-1195660153)]) == false)
                    {
                         cmd.Parameters[StringResolver.ResolveString(-1195660153)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195660153)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195660149)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195660149)]);
                         cmd.Parameters[StringResolver.ResolveString(-1195695556)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195695556)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195695556)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195695556)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195646483)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195646483)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195660153)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195660153)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195660149)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195660149)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195659910)].Value = ValueConverter.ToInteger(drCustomTag[StringResolver.ResolveString(-1195659910)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195659947)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195659947)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195674358)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195674358)]);
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195746694)].Value = 0;
                         cmdInsert.Parameters[StringResolver.ResolveString(-1195661114)].Value = ValueConverter.ToText(drCustomTag[StringResolver.ResolveString(-1195661114)]);

                         try
                         {
                              int iRows = cmd.ExecuteNonQuery();

                              if (iRows <= 0)
                              {
                                   cmdInsert.ExecuteNonQuery();
                              }
                         }
                         catch
                         {
                         }
                    }
               }

               if (dtHistoryLog != null)
               {
                    for (int iDhd = 0; iDhd < dtHistoryLog.Rows.Count; iDhd++)
                    {
                         DataRow drHistoryData = dtHistoryLog.Rows[iDhd];

                         // History rows go through the same two commands. When cmd affects
                         // nothing, cmdInsert writes the row with integer flag 1 and DBNull in the
                         // fields a history row lacks.
                         if (ValueConverter.IsEmpty(drHistoryData[StringResolver.ResolveString(-1195660153)]) == false)
                         {
                              cmd.Parameters[StringResolver.ResolveString(-1195660153)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195660153)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195660149)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195660149)]);
                              cmd.Parameters[StringResolver.ResolveString(-1195695556)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195695556)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195695556)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195695556)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195646483)].Value = DBNull.Value;
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195695575)].Value = ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195660153)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195660153)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195660149)].Value = ValueConverter.ToText(drHistoryData[StringResolver.ResolveString(-1195660149)]);
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195659910)].Value = 0;
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195659947)].Value = DBNull.Value;
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195674358)].Value = DBNull.Value;
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195746694)].Value = 1;
                              cmdInsert.Parameters[StringResolver.ResolveString(-1195661114)].Value = DBNull.Value;

                              try
                              {
                                   int iRows = cmd.ExecuteNonQuery();

                                   if (iRows <= 0)
                                   {
                                        cmdInsert.ExecuteNonQuery();
                                   }
                              }
                              catch
                              {
                              }
                         }
                    }
               }

               cmd.Parameters.Clear();
               // Final statement built around the first-row value. A failure here still ends in
               // the catch, even though all row passes finished.
               cmd.CommandText = StringResolver.ResolveString(-1195746191) + EscapeSqlValue(ValueConverter.ToText(drUEGUIParams[StringResolver.ResolveString(-1195702477)])) + StringResolver.ResolveString(-1195674986);
               cmd.ExecuteNonQuery();

               return 1;
          }
          catch (Exception ex)
          {
               ExecuteCommand(value:ex.Message);

               // Returns -199 when the stored message contains either resolved text and 0 for any
               // other failure, so callers can tell that kind of error apart from the rest.
               if (GetConnectionString().Contains(value:StringResolver.ResolveString(-1195746248)) || GetConnectionString().Contains(value:StringResolver.ResolveString(-1195746257)))
               {
                    return -199;
               }
               else
               {
                    return 0;
               }
          }
          finally
          {
               // Closes both the local and the shared connection, ignoring errors. Close on an
               // already closed connection does nothing, so this also runs quietly when neither
               // was opened.
               try
               {
                    if (cn != null)
                    {
                         cn.Close();
                    }

                    _oOleDbConnection.Close();
               }
               catch
               {
               }
          }
     }

     /// <summary>
     /// Replaces the rows stored for the given key with the rows of the table.
     /// </summary>        
     public int InsertRows(DataTable dtRows, String sTableName, Hashtable htOptions)
     {
          // Writes the rows of dtRows under sTableName inside one transaction: a leading statement
          // chosen by htOptions, then one prepared execution per row, committed together. Returns
          // 1 after the commit and 0, with the message stored, on any failure.
          OleDbConnection cn = null;

          try
          {
               ExecuteCommand(value:String.Empty);

               cn = new OleDbConnection();
               OleDbCommand    cmd = new OleDbCommand();

               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               cn.ConnectionString = sConString;

               cmd.Connection              = cn;

               cn.Open();
               // Only cmd is enlisted, and every statement here uses cmd. OLE DB requires each
               // command on a connection with a pending local transaction to carry that
               // transaction.
               cmd.Transaction = cn.BeginTransaction();

               Boolean bReplaceAll = true;
               String sParsedFilterXML = String.Empty;

               if (htOptions != null)
               {
                    ValueConverter.ToBoolean(htOptions[StringResolver.ResolveString(-1195746709)]);
               }

               String sInputFilterTableName = htOptions != null ? ValueConverter.ToText(htOptions[StringResolver.ResolveString(-1195746749)]) : String.Empty;

               // As in SaveTables, the presence of the list key switches from the whole-table
               // statement to the list-restricted one.
               if (htOptions != null && htOptions.ContainsKey(StringResolver.ResolveString(-1195746769)))
               {
                    bReplaceAll = false;
                    sParsedFilterXML = ValueConverter.ToText(htOptions[StringResolver.ResolveString(-1195746769)]);

                    // Builds the same quoted list as SaveTables; for example, "x,y" becomes
                    // 'x','y'.
                    sParsedFilterXML = "'" + EscapeSqlValue(sParsedFilterXML.Trim(trimChars: new char[] {',' })).Replace(oldValue: ",", newValue: "','") + "'";
               }

               // Exactly one of the two leading statements runs. Unlike SaveTables, an empty list
               // option still takes the list branch.
               if (bReplaceAll)
               {
                    cmd.CommandText = StringResolver.ResolveString(-1195659963) + EscapeSqlValue(sTableName) + StringResolver.ResolveString(-1195674986) + (sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + EscapeSqlValue(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty);
                    cmd.ExecuteNonQuery();
               }
               else
               {
                    cmd.CommandText = StringResolver.ResolveString(-1195746304) + sParsedFilterXML + StringResolver.ResolveString(-1195747030) + EscapeSqlValue(sTableName) + StringResolver.ResolveString(-1195674986) + (sInputFilterTableName != String.Empty ? StringResolver.ResolveString(-1195746618) + EscapeSqlValue(sInputFilterTableName) + StringResolver.ResolveString(-1195674986) : String.Empty);
                    cmd.ExecuteNonQuery();
               }

               // Six positional parameters, the first bound to sTableName for every row.
               cmd.CommandText = StringResolver.ResolveString(-1195746083);
               cmd.Parameters.Clear();
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195695575), OleDbType.VarChar, 75));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659837), OleDbType.VarChar, 750));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195659843), OleDbType.LongVarWChar, 999999999));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195745941), OleDbType.VarChar, 750));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195672010), OleDbType.VarChar, 750));
               cmd.Parameters.Add(new OleDbParameter(StringResolver.ResolveString(-1195683505), OleDbType.VarChar, 750));
               cmd.Prepare();

               // An empty dtRows still commits the leading statement and returns 1.
               for (int iEsf = 0; iEsf < dtRows.Rows.Count; iEsf++)
               {
                    DataRow drFilter = dtRows.Rows[iEsf];
                    cmd.Parameters[StringResolver.ResolveString(-1195695575)].Value = sTableName;
                    cmd.Parameters[StringResolver.ResolveString(-1195659837)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659837)]);
                    cmd.Parameters[StringResolver.ResolveString(-1195659843)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195659843)]);
                    cmd.Parameters[StringResolver.ResolveString(-1195745941)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195745941)]);
                    cmd.Parameters[StringResolver.ResolveString(-1195672010)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195672010)]);
                    cmd.Parameters[StringResolver.ResolveString(-1195683505)].Value = ValueConverter.ToText(drFilter[StringResolver.ResolveString(-1195683505)]);

                    // A failing row is not swallowed here. It jumps to the catch before Commit, so
                    // the leading statement and every row of this call stay uncommitted.
                    cmd.ExecuteNonQuery();
               }

               cmd.Transaction.Commit();
               return 1;
          }
          catch (Exception ex)
          {
               // The transaction is not committed on this path. Closing the connection in the
               // finally rolls it back.
               ExecuteCommand(value:ex.Message);
          }
          finally
          {
               try
               {
                    if (cn != null)
                    {
                         cn.Close();
                    }

                    _oOleDbConnection.Close();
               }
               catch
               {
               }
          }

          return 0;
     }

     /// <summary>
     ///	   <b>FunctionName</b> : CountRows
     ///	   Executes the statement and returns the number of affected rows, or -1 on failure
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns></returns>
     public int CountRows(String sSQL)
     {
          // Clears the message, so after a return value of -1 an empty GetConnectionString means
          // the statement ran rather than failed.
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sSQL);

          // The command is configured before opening so that a failed Open can be reported on its
          // own path with -1.
          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;
          cmd.Connection = conn;
          cmd.CommandText = sSQL;

          try
          {
               // Open failures return -1 with the message stored but, unlike execution failures,
               // are not passed to Logger.LogError.
               conn.Open();
          }
          catch (Exception e)
          {
               ExecuteCommand(value:e.Message);

               try
               {
                    conn.Close();
               }
               catch
               {
               }

               return -1;
          }

          try
          {
               // ExecuteNonQuery returns the affected row count for INSERT, UPDATE and DELETE and
               // -1 for other statements such as SELECT, so -1 alone does not mean failure.
               Int32 iRows = cmd.ExecuteNonQuery();

               Logger.LogResult(iRows);

               return iRows;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());

               return -1;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     #endregion [ Database query methods ]

     /// <summary>
     ///	   <b>FunctionName</b> : BulkInsert
     ///	   Executes the statement in a transaction, taking the parameter names and values from the data table
     /// </summary>
     /// <param name="sInsertSQL"></param>
     /// <returns></returns>
     public int BulkInsert(String sInsertSQL, DataTable dtData, String sInputValue, String sReturnValue)
     {
          // Runs sInsertSQL once inside a serializable transaction, with one parameter per row of
          // dtData: its name comes from the sInputValue column and its value from the sReturnValue
          // column. With rows (p1, 1) and (p2, 2), the statement executes once with two
          // parameters, not once per row.
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sInsertSQL);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString               = sConString;

          cmd.Connection                      = conn;
          cmd.CommandText                     = sInsertSQL;


          // Open and BeginTransaction run outside the try, so a connection failure throws to the
          // caller instead of returning -1.
          conn.Open();

          OleDbTransaction transaction = conn.BeginTransaction(isolationLevel: IsolationLevel.Serializable);
          cmd.Transaction = transaction;

          try
          {
               Int32 iRows = 0;
               for (iRows = 0; iRows < dtData.Rows.Count; iRows++)
               {
                    // OLE DB binds these by position, so the row order of dtData must match the
                    // placeholder order in sInsertSQL; the names only label the parameters.
                    cmd.Parameters.AddWithValue(Convert.ToString(dtData.Rows[iRows][sInputValue]), dtData.Rows[iRows][sReturnValue]);
               }

               // The count is read before Commit and logged after it, so a failed commit is logged
               // as an error instead of a result.
               int iAffectedRows = cmd.ExecuteNonQuery();

               transaction.Commit();

               Logger.LogResult(iAffectedRows);

               return iAffectedRows;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               // Rolls back before closing, so nothing from the failed call is kept. The
               // connection is closed here and checked again in the finally.
               transaction.Rollback();

               if (transaction.Connection != null)
               {
                    if (transaction.Connection.State != ConnectionState.Closed || transaction.Connection.State != ConnectionState.Broken)
                    {
                         transaction.Connection.Close();
                    }
               }

               return -1;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                 : ExecuteInTransaction
     ///        This function receives SQL statement and paramaters.
     ///
     ///        <b>For transaction support</b>      : Yes
     ///        <b>Datatype IN function</b>         : string, pairs of parameter name and value
     ///        <b>Datatype OUT function</b>        : Int32
     ///        <b>Description the function</b>     : Inserts Data to Database
     /// </summary>
     /// <param name="sInsertSQL"></param>
     /// <returns></returns>
     public int ExecuteInTransaction(String sInsertSQL, object[] parameters)
     {
          // Same serializable single-statement flow as BulkInsert, but the parameters come as a
          // flat array of alternating names and values: {"p1", 5, "p2", "x"} adds p1 = 5 and p2 =
          // "x".
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sInsertSQL);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;

          cmd.Connection = conn;
          cmd.CommandText = sInsertSQL;


          conn.Open();

          OleDbTransaction transaction = conn.BeginTransaction(isolationLevel: IsolationLevel.Serializable);
          cmd.Transaction = transaction;

          try
          {
               Int32 loopCounter = 0, iRows = 0;

               // Length / 2 uses integer division, so an odd-length array drops its last element,
               // and an empty array runs the statement with no parameters. A null array throws
               // inside the try and returns -1 after rollback.
               for (iRows = 0; iRows < parameters.Length / 2; iRows++)
               {
                    cmd.Parameters.AddWithValue(Convert.ToString(parameters[loopCounter]), parameters[loopCounter + 1]);
                    // loopCounter walks the array two elements at a time, while iRows counts the
                    // pairs.
                    loopCounter += 2;
               }

               int iAffectedRows = cmd.ExecuteNonQuery();

               transaction.Commit();

               Logger.LogResult(iAffectedRows);

               return iAffectedRows;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               transaction.Rollback();

               if (transaction.Connection != null)
               {
                    if (transaction.Connection.State != ConnectionState.Closed || transaction.Connection.State != ConnectionState.Broken)
                    {
                         transaction.Connection.Close();
                    }
               }

               return -1;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : JoinFirstColumn
     ///        Joins the values of the first column of the result into one string,
     ///        optionally numbering each value.
     /// </summary>
     /// <param name="sSQL"></param>
     /// <param name="bUseDefaultSeparator"></param>
     /// <param name="bNumbered"></param>
     /// <param name="sSeparator"></param>
     /// <returns>string</returns>
     public string JoinFirstColumn(String sSQL, Boolean bUseDefaultSeparator, Boolean bNumbered, String sSeparator)
     {
          String sReturnValue = String.Empty;
          int iCount = 0;
          // Reads through OpenReader, so the shared connection stays open until the finally calls
          // CloseConnectionIfOpen. When OpenReader returned null, HasRows throws, the empty catch
          // swallows it, and an empty string comes back.
          OleDbDataReader oOleDbDataReader = OpenReader(sSQL:sSQL);

          try
          {
               if (oOleDbDataReader.HasRows)
               {
                    while (oOleDbDataReader.Read())
                    {
                         // Counts rows from 1 for the numbered forms.
                         iCount++;

                         // Four shapes: the resolved separator or sSeparator after each value,
                         // each with or without a resolved prefix, the count and a resolved middle
                         // text placed before the value.
                         if (bUseDefaultSeparator)
                         {
                              if (bNumbered)
                              {
                                   sReturnValue = sReturnValue + StringResolver.ResolveString(-1195674758) + iCount.ToString() + StringResolver.ResolveString(-1195659859) + oOleDbDataReader[0].ToString() + StringResolver.ResolveString(-1195672521);
                              }
                              else
                              {
                                   sReturnValue = sReturnValue + oOleDbDataReader[0].ToString() + StringResolver.ResolveString(-1195672521);
                              }
                         }
                         else if (bNumbered)
                         {
                              sReturnValue = sReturnValue + StringResolver.ResolveString(-1195674758) + iCount.ToString() + StringResolver.ResolveString(-1195659859) + oOleDbDataReader[0].ToString() + sSeparator;
                         }
                         else
                         {
                              sReturnValue = sReturnValue + oOleDbDataReader[0].ToString() + sSeparator;
                         }
                    }
               }
          }
          catch (Exception)
          {
          }
          finally
          {
               CloseConnectionIfOpen();
          }

          // Cuts the trailing separator. With bUseDefaultSeparator and bNumbered false, sSeparator
          // ", " and rows x and y, the six-character text "x, y, " becomes "x, y". With the
          // default separator, one more character than sSeparator.Length is removed, so sSeparator
          // must be non-null in both modes; results of length 0 or 1 are left as they are.
          if (sReturnValue.Length > 1)
          {
               if (bUseDefaultSeparator)
               {
                    sReturnValue = sReturnValue.Substring(0, sReturnValue.Length - sSeparator.Length - 1);
               }
               else
               {
                    sReturnValue = sReturnValue.Substring(0, sReturnValue.Length - sSeparator.Length);
               }
          }

          return sReturnValue;
     }

     /// <summary>
     ///	   <b>FunctionName</b> : ExecuteStoredProcedure
     ///	   Runs the stored procedure in a transaction; the parameter types are looked up by parameter name
     /// </summary>
     public int ExecuteStoredProcedure(HybridDictionary htParameters, HybridDictionary htParameterTypes, String sProcedureName)
     {
          // Unlike most data methods, it does not clear the stored message first, so after success
          // GetConnectionString may still hold an earlier error.
          Logger.LogQuery(sProcedureName);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;
          // Open and BeginTransaction run outside the try, so connection failures throw to the
          // caller.
          conn.Open();

          cmd.Connection = conn;
          // With CommandType.StoredProcedure, OLE DB still binds parameters by position, so the
          // dictionary's enumeration order must match the procedure's parameter order.
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.CommandText = sProcedureName;

          // ReadCommitted here, whereas BulkInsert, ExecuteInTransaction and the output-procedure
          // methods use Serializable.
          OleDbTransaction transaction = conn.BeginTransaction(isolationLevel: IsolationLevel.ReadCommitted);
          cmd.Transaction = transaction;

          try
          {
               foreach (DictionaryEntry entry in htParameters)
               {
                    if (entry.Value != null)
                    {
                         // The type comes from htParameterTypes under the same key. A missing key
                         // yields null, whose cast to OleDbType throws, which rolls back and
                         // returns -1.
                         cmd.Parameters.Add(entry.Key.ToString(), (OleDbType)htParameterTypes[entry.Key.ToString()]);
                         cmd.Parameters[entry.Key.ToString()].Value = entry.Value;
                    }
                    else
                    {
                         cmd.Parameters.Add(entry.Key.ToString(), (OleDbType)htParameterTypes[entry.Key.ToString()]);
                         // Null values are sent as DBNull.Value so the procedure receives an SQL
                         // NULL.
                         cmd.Parameters[entry.Key.ToString()].Value = DBNull.Value;
                    }
               }

               int iAffectedRows = cmd.ExecuteNonQuery();

               transaction.Commit();

               Logger.LogResult(iAffectedRows);

               return iAffectedRows;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               transaction.Rollback();

               return -1;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b> : RunStoredProcedure
     ///	   Runs the stored procedure in a transaction, passing the values as text
     /// </summary>
     public int RunStoredProcedure(HybridDictionary htParameters, String sProcedureName)
     {
          // Same transaction and rollback flow as ExecuteStoredProcedure, without a type
          // dictionary.
          Logger.LogQuery(sProcedureName);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;
          conn.Open();

          cmd.Connection = conn;
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.CommandText = sProcedureName;

          OleDbTransaction transaction = conn.BeginTransaction(isolationLevel: IsolationLevel.ReadCommitted);
          cmd.Transaction = transaction;

          try
          {
               foreach (DictionaryEntry entry in htParameters)
               {
                    if (entry.Value != null)
                    {
                         // Each non-null value is passed as its ToString text, so numbers and
                         // dates reach the procedure as strings formatted with the current
                         // culture.
                         cmd.Parameters.AddWithValue(entry.Key.ToString(), entry.Value.ToString());
                    }
                    else
                    {
                         cmd.Parameters.AddWithValue(entry.Key.ToString(), DBNull.Value);
                    }
               }

               int iAffectedRows = cmd.ExecuteNonQuery();

               transaction.Commit();

               Logger.LogResult(iAffectedRows);

               return iAffectedRows;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               transaction.Rollback();

               return -1;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b> : RunCommand
     ///	   Executes the statement and returns the number of affected rows, or -1 on failure
     /// </summary>
     public int RunCommand(String sSQL)
     {
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sSQL);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;
          cmd.Connection = conn;
          cmd.CommandText = sSQL;

          // Open sits outside the try, so unlike CountRows a connection failure throws to the
          // caller instead of returning -1.
          conn.Open();

          try
          {
               Int32 iRows = cmd.ExecuteNonQuery();

               Logger.LogResult(iRows);

               return iRows;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());

               return -1;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b> : ExecuteProcedureWithOutput
     ///	   Runs the stored procedure in a transaction and returns its integer output parameters
     /// </summary>
     public HybridDictionary ExecuteProcedureWithOutput(HybridDictionary htParameters, HybridDictionary htOutputParameters, String sProcedureName)
     {
          // Does not clear the stored message first, like the other stored-procedure methods.
          Logger.LogQuery(sProcedureName);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;
          conn.Open();

          cmd.Connection = conn;
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.CommandText = sProcedureName;

          OleDbTransaction transaction = conn.BeginTransaction(isolationLevel: IsolationLevel.Serializable);
          cmd.Transaction = transaction;

          try
          {
               // Output parameters are added before the inputs, all typed Integer, so under
               // positional binding the procedure's output parameters must come first in its
               // parameter list. Only the keys of htOutputParameters are used here.
               foreach (DictionaryEntry entry in htOutputParameters)
               {
                    cmd.Parameters.Add(entry.Key.ToString(), OleDbType.Integer);
                    cmd.Parameters[entry.Key.ToString()].Direction = ParameterDirection.Output;
               }

               foreach (DictionaryEntry entry in htParameters)
               {
                    if (entry.Value != null)
                    {
                         // Inputs are passed as text, as in RunStoredProcedure.
                         cmd.Parameters.AddWithValue(entry.Key.ToString(), entry.Value.ToString());
                    }
                    else
                    {
                         cmd.Parameters.AddWithValue(entry.Key.ToString(), DBNull.Value);
                    }
               }

               int iAffectedRows = cmd.ExecuteNonQuery();

               transaction.Commit();

               Logger.LogResult(iAffectedRows);

               // The caller's dictionary is cleared and refilled only after Commit, with each
               // output parameter's name mapped to its returned value, so the same object comes
               // back with new contents.
               htOutputParameters.Clear();

               for (int i = 0; i < cmd.Parameters.Count; i++)
               {
                    if (cmd.Parameters[i].Direction == ParameterDirection.Output)
                    {
                         htOutputParameters[cmd.Parameters[i].ParameterName] = cmd.Parameters[i].Value;
                    }
               }

               return htOutputParameters;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               transaction.Rollback();

               // On failure the same dictionary is returned. When the failure came before the
               // refill, it still holds the caller's original entries.
               return htOutputParameters;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b> : ExecuteProcedureWithInOut
     ///	   Runs the stored procedure in a transaction with typed input parameters and returns its integer output parameters
     /// </summary>
     public HybridDictionary ExecuteProcedureWithInOut(HybridDictionary htParameters, HybridDictionary htParameterTypes, HybridDictionary htOutputParameters, String sProcedureName)
     {
          Logger.LogQuery(sProcedureName);

          OleDbConnection conn = new OleDbConnection();
          OleDbCommand    cmd  = new OleDbCommand();

          string sConString = string.Empty;
          if (mBusinessEntityConnectionString == string.Empty)
          {
               sConString = PathResolver.GetCachePath();
          }
          else
          {
               sConString = mBusinessEntityConnectionString;
          }

          conn.ConnectionString = sConString;
          conn.Open();

          cmd.Connection = conn;
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.CommandText = sProcedureName;

          OleDbTransaction transaction = conn.BeginTransaction(isolationLevel: IsolationLevel.Serializable);
          cmd.Transaction = transaction;

          try
          {
               // Same flow as ExecuteProcedureWithOutput, with the outputs added first, but the
               // inputs are typed through htParameterTypes as in ExecuteStoredProcedure.
               foreach (DictionaryEntry entry in htOutputParameters)
               {
                    cmd.Parameters.Add(entry.Key.ToString(), OleDbType.Integer);
                    cmd.Parameters[entry.Key.ToString()].Direction = ParameterDirection.Output;
               }

               foreach (DictionaryEntry entry in htParameters)
               {
                    if (entry.Value != null)
                    {
                         // A key missing from htParameterTypes makes the cast throw, which rolls
                         // back and returns the dictionary with its original entries.
                         cmd.Parameters.Add(entry.Key.ToString(), (OleDbType)htParameterTypes[entry.Key.ToString()]);
                         cmd.Parameters[entry.Key.ToString()].Value = entry.Value;
                    }
                    else
                    {
                         cmd.Parameters.Add(entry.Key.ToString(), (OleDbType)htParameterTypes[entry.Key.ToString()]);
                         cmd.Parameters[entry.Key.ToString()].Value = DBNull.Value;
                    }
               }

               int iAffectedRows = cmd.ExecuteNonQuery();

               transaction.Commit();

               Logger.LogResult(iAffectedRows);

               htOutputParameters.Clear();

               for (int i = 0; i < cmd.Parameters.Count; i++)
               {
                    if (cmd.Parameters[i].Direction == ParameterDirection.Output)
                    {
                         htOutputParameters[cmd.Parameters[i].ParameterName] = cmd.Parameters[i].Value;
                    }
               }

               return htOutputParameters;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               transaction.Rollback();

               return htOutputParameters;
          }
          finally
          {
               if (conn.State == ConnectionState.Open)
               {
                    conn.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : GetValue
     ///        Returns the first column of the first row of the result, or null on failure
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns>object</returns>
     public object GetValue(String sSQL)
     {
          ExecuteCommand(value:String.Empty);

          Logger.LogQuery(sSQL);

          OleDbCommand cmd = new OleDbCommand();

          try
          {
               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               // Uses the shared connection. If an earlier reader left it open, this assignment
               // throws and the method returns null.
               _oOleDbConnection.ConnectionString = sConString;

               _oOleDbConnection.Open();

               cmd.Connection = _oOleDbConnection;
               cmd.CommandText = sSQL;

               // ExecuteScalar returns the first column of the first row, null when no row came
               // back, and DBNull.Value for an SQL NULL. Only null is logged as -99; DBNull logs
               // 1.
               Object oValue = cmd.ExecuteScalar();

               Logger.LogResult(oValue != null ? 1 : -99);

               return oValue;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               // Null is also the result for an empty query, so callers tell an empty result from
               // an error only through GetConnectionString.
               return null;
          }
          finally
          {
               // Closes the shared connection whenever this call left it open, on success and
               // failure alike.
               if (_oOleDbConnection.State == ConnectionState.Open)
               {
                    _oOleDbConnection.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : QueryString
     ///        Returns the first column of the first row of the result as a string
     ///
     ///        <b>For transaction support</b>     : No
     ///        <b>Datatype OUT function</b>       : String
     /// </summary>
     /// <param name="sSQL"></param>
     /// <param name="sValue"></param>
     /// <returns>string</returns>
     public string QueryString(String sSQL, string sValue)
     {
          // Same flow as GetValue, but it returns text.
          ExecuteCommand(value:String.Empty);


          Logger.LogQuery(sSQL);


          OleDbCommand cmd = new OleDbCommand();

          try
          {
               string sConString = string.Empty;
               if (mBusinessEntityConnectionString == string.Empty)
               {
                    sConString = PathResolver.GetCachePath();
               }
               else
               {
                    sConString = mBusinessEntityConnectionString;
               }

               _oOleDbConnection.ConnectionString = sConString;

               _oOleDbConnection.Open();

               cmd.Connection = _oOleDbConnection;
               cmd.CommandText = sSQL;

               Object oValue = cmd.ExecuteScalar();

               Logger.LogResult(oValue != null ? 1 : -99);

               // An empty result gives String.Empty and an SQL NULL gives DBNull's ToString, also
               // empty, while a failure gives null.
               return oValue != null ? oValue.ToString() : String.Empty;
          }
          catch (Exception e)
          {
               Logger.LogError(e);

               ExecuteCommand(value:e.Message.ToString());
               return null;
          }
          finally
          {
               if (_oOleDbConnection.State == ConnectionState.Open)
               {
                    _oOleDbConnection.Close();
               }
          }
     }

     /// <summary>
     ///	   <b>FunctionName</b>                 : HasRows
     ///        Checks whether the query returns any rows.
     ///       
     ///	   <b>For transaction support</b>      : No
     ///	   <b>Datatype IN function</b>         : String
     ///	   <b>Datatype OUT function</b>        : Boolean
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns>bool</returns>
     public Boolean HasRows(String sSQL)
     {
          // Relies on OpenReader. A null reader makes HasRows throw, which is caught, stored as
          // the message and reported as false.
          OleDbDataReader oOleDbDataReader = OpenReader(sSQL:sSQL);

          try
          {
               if (oOleDbDataReader.HasRows)
               {
                    // Closing the shared connection also ends the reader. The call in the finally
                    // then finds the connection closed, which Close tolerates.
                    CloseConnectionIfOpen();

                    return true;
               }
               else
               {
                    CloseConnectionIfOpen();

                    return false;
               }
          }
          catch (Exception e)
          {
               ExecuteCommand(value:e.Message.ToString());
          }
          finally
          {
               CloseConnectionIfOpen();
          }

          return false;
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : NextSequentialName
     ///        This function returns the incremented key value based
     ///        in the parameter supplied.
     ///       
     ///	   <b>For transaction support</b>     : No
     ///	   <b>Datatype IN function</b>        : String, String
     ///	   <b>Datatype OUT function</b>       : String
     ///	   <b>Description of the function</b> : Returns the prefix followed by the next number, padded to three digits.
     /// </summary>
     /// <param name="sSQL"></param>
     /// <returns>string</returns>
     public string NextSequentialName(String sSQL, String sMatchText)
     {
          // QueryDataTable supplies the existing names. Each first-column value must start with a
          // prefix as long as sMatchText, followed only by digits.
          DataTable oDataTable = QueryDataTable(sSQL: sSQL);
          int iMaxValue = 0, iNumber;
          String sReturnValue = String.Empty;

          for (Int32 iRows = 0; iRows < oDataTable.Rows.Count; iRows++)
          {
               sReturnValue = oDataTable.Rows[iRows][0].ToString();

               // Strips the prefix by length alone, without comparing it: with sMatchText "ABC",
               // the value "ABC012" gives 12. A value shorter than the prefix, or one whose rest
               // is empty or not numeric, throws to the caller.
               iNumber = Convert.ToInt32(sReturnValue.Substring(sMatchText.Length, sReturnValue.Length - sMatchText.Length));

               if (iMaxValue < iNumber)
               {
                    iMaxValue = iNumber;
               }
          }

          // One past the largest number found. An empty result gives 1, so the first name is
          // sMatchText followed by 001.
          iMaxValue++;

          if (sMatchText != String.Empty)
          {
               // Pads to three digits: with prefix ABC, 7 becomes ABC007, 42 becomes ABC042, and
               // 100 or more is written unpadded, such as ABC1000.
               if (iMaxValue < 10)
               {
                    return sMatchText + "00" + iMaxValue;
               }
               else if (iMaxValue >= 10 & iMaxValue < 100)
               {
                    return sMatchText + "0" + iMaxValue;
               }
               else if (iMaxValue >= 100)
               {
                    return sMatchText + iMaxValue;
               }
          }
          else
          {
               // Without a prefix, the bare number is returned, unpadded.
               return iMaxValue.ToString();
          }

          return String.Empty;
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : MoveLastToFront
     ///        Moves the last segment of the path to the front and the first segment to the end,
     ///        keeping the separator found in the string.
     ///	   <b>Datatype IN function</b>        : string
     ///	   <b>Datatype OUT function</b>       : string
     /// </summary>
     /// <param name="sParsedString"></param>
     /// <returns>string</returns>
     public static string MoveLastToFront(string sParsedString)
     {
          String sReturnValue = String.Empty;

          // Backslash is tested first, so a string holding both separators is split only on
          // backslashes. For example, a\b\c gives c\b\a, a\b\c\d gives d\b\c\a, a\b gives b\a, and
          // a string with no separator gives String.Empty.
          if (sParsedString.IndexOf(value:"\\") > -1)
          {
               sReturnValue = sParsedString.Substring(sParsedString.LastIndexOf(value:"\\") + 1) + "\\" + MiddleSegment(sParsedString, "\\", "\\") + sParsedString.Substring(0, sParsedString.IndexOf(value:"\\"));
          }
          else if (sParsedString.IndexOf(value:"/") > -1)
          {
               sReturnValue = sParsedString.Substring(sParsedString.LastIndexOf(value:"/") + 1) + "/" + MiddleSegment(sParsedString, "/", "/") + sParsedString.Substring(0, sParsedString.IndexOf(value:"/"));
          }
          
          return sReturnValue;
     }

     /// <summary>
     ///	   <b>FunctionName</b>                : MoveLastToFrontSeparated
     ///        Moves the last segment of the path to the front and the first segment to the end,
     ///        always joining the segments with a forward slash.
     ///	   <b>Datatype IN function</b>        : string
     ///	   <b>Datatype OUT function</b>       : string
     /// </summary>
     /// <param name="sParsedString"></param>
     /// <returns>string</returns>
     public static string MoveLastToFrontSeparated(string sParsedString)
     {
          String sReturnValue = String.Empty;

          // Joins with forward slashes but keeps any backslashes inside the middle: a\b\c gives
          // c/b/a, while a\b\c\d gives d/b\c/a.
          if (sParsedString.IndexOf(value:"\\") > -1)
          {
               sReturnValue = sParsedString.Substring(sParsedString.LastIndexOf(value:"\\") + 1) + "/" + MiddleSegment(sParsedString, "\\", "/") + sParsedString.Substring(0, sParsedString.IndexOf(value:"\\"));
          }
          else if (sParsedString.IndexOf(value:"/") > -1)
          {
               sReturnValue = sParsedString.Substring(sParsedString.LastIndexOf(value:"/") + 1) + "/" + MiddleSegment(sParsedString, "/", "/") + sParsedString.Substring(0, sParsedString.IndexOf(value:"/"));
          }

          return sReturnValue;
     }

     /// <summary>
     ///     Moves the first segment of the path between the middle and the last segment
     ///
     ///	   <b>Datatype IN function</b>        : string
     ///	   <b>Datatype OUT function</b>       : string
     /// </summary>
     /// <param name="sParsedString"></param>
     /// <returns>string</returns>
     public static string MoveFirstToMiddle(string sParsedString)
     {
          String sReturnValue = String.Empty;

          if (sParsedString.IndexOf(value:"\\") > -1)
          {
               // For example, a\b\c gives b\a\c and a\b\c\d gives b\c\a\d. With two segments, a\b
               // comes back unchanged; with none, the result is empty.
               sReturnValue = MiddleSegment(sParsedString, "\\", "\\") + sParsedString.Substring(0, sParsedString.IndexOf(value:"\\")) + "\\" + sParsedString.Substring(sParsedString.LastIndexOf(value:"\\") + 1);
          }
          else if (sParsedString.IndexOf(value:"/") > -1)
          {
               sReturnValue = MiddleSegment(sParsedString, "/", "/") + sParsedString.Substring(0, sParsedString.IndexOf(value:"/")) + "/" + sParsedString.Substring(sParsedString.LastIndexOf(value:"/") + 1);
          }

          return sReturnValue;
     }

     /// <summary>
     /// Calls Close on the shared connection. Close on an already closed connection does nothing,
     /// so callers may invoke this repeatedly, as HasRows does.
     /// </summary>
     public void CloseConnectionIfOpen()
     {
          if (_oOleDbConnection.State != ConnectionState.Closed || _oOleDbConnection.State != ConnectionState.Broken)
          {
               _oOleDbConnection.Close();
          }
     }

     /// <summary>
     /// Doubles each single quote so a value can sit inside a quoted SQL literal: it's becomes
     /// it''s. Null is returned unchanged, and callers splice the result directly into command
     /// text.
     /// </summary>
     private static String EscapeSqlValue(String value)
     {
          return value == null ? value : value.Replace("'", "''");
     }

     /// <summary>
     /// Returns the text between the first and last separator followed by sJoiner, or String.Empty
     /// when the string has at most one separator. For example, a\b\c\d with separator \ and joiner
     /// / gives b\c/.
     /// </summary>
     private static String MiddleSegment(String sParsedString, String sSeparator, String sJoiner)
     {
          int iFirst = sParsedString.IndexOf(value:sSeparator);
          int iLast = sParsedString.LastIndexOf(value:sSeparator);
          // The +1 offset skips a one-character separator, which is what every caller passes.
          return iLast > iFirst ? sParsedString.Substring(iFirst + 1, iLast - iFirst - 1) + sJoiner : String.Empty;
     }
}
