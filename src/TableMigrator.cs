/*
 * Moves data from a SQL Server Compact database into SQL Server and runs fixed maintenance scripts
 * on the server side. CopyQueryToTarget runs one query on both databases, keeps the rows whose key
 * value appears only on the Compact side, and bulk-copies them into a table named from a fixed
 * prefix plus the table name. MigrateTables drives that method for a fixed set of names.
 * RunSetupScripts runs eleven statements in list order, each on its own connection. CopySourceData
 * first calls RunSchemaScripts, which fills elementGuids and runs a preparation command for each
 * entry, then streams two Compact queries into the tables named by elementGuids, matched by index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows.Forms;

internal sealed class TableMigrator
{
    /// <summary>
    /// Connection string for the Compact database; each method opens its own connection from it.
    /// </summary>
    string ceConnectionString = string.Empty;
    /// <summary>
    /// Despite the name, this is the SQL Server connection string, used both for SqlConnection and
    /// for SqlBulkCopy.
    /// </summary>
    string sql = string.Empty;
    /// <summary>
    /// Holds the target-table name suffixes added by RunSchemaScripts. CopySourceData pairs entry i
    /// with source query i. Every RunSchemaScripts call appends two more entries without clearing
    /// the list, and PrepareTargetTables then processes all of them.
    /// </summary>
    List<string> elementGuids = new List<string>();

    public TableMigrator(string ceConnection, string sqlConnection)
    {
        ceConnectionString = ceConnection;
        sql = sqlConnection;
    }
    /// <summary>
    /// The same query text serves as the source of new rows on the Compact side and as the
    /// comparison set on the server side. Both results therefore need a column named fieldName, or
    /// the row indexer throws.
    /// </summary>
    public void CopyQueryToTarget(string tableName, string fieldName, string query)
    {
        using (SqlCeConnection ceConnection = new SqlCeConnection(ceConnectionString))
        {
            ceConnection.Open();
            SqlCeCommand ceCommand = new SqlCeCommand();
            SqlCeDataAdapter ceAdapter;
            DataTable newTable = new DataTable();
            ceCommand.Connection = ceConnection;
            ceCommand.CommandType = CommandType.Text;
            ceCommand.CommandText = query;
            ceAdapter = new SqlCeDataAdapter(ceCommand);
            ceAdapter.Fill(newTable);
            newTable.TableName = "MyTable";

            using (SqlConnection sqlConnection = new SqlConnection(sql))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = new SqlCommand();
                SqlDataAdapter sqlAdapter;
                DataTable oldTable = new DataTable();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = query;
                sqlAdapter = new SqlDataAdapter(sqlCommand);
                sqlAdapter.Fill(oldTable);
                oldTable.TableName = "old";

                List<string> primaryKeys = new List<string>();
                List<string> compareKeys = new List<string>();
                List<string> diff = new List<string>();

                int _i;

                // Keys are compared as the text ValueConverter produces, with ordinal string
                // equality under Except, so "ab" and "AB" count as different keys.
                for (_i = 0; _i < newTable.Rows.Count; _i++)
                {
                    primaryKeys.Add(ValueConverter.ToText(newTable.Rows[_i][fieldName]));
                }

                for (_i = 0; _i < oldTable.Rows.Count; _i++)
                {
                    compareKeys.Add(ValueConverter.ToText(oldTable.Rows[_i][fieldName]));
                }

                // Except is a set difference that yields each Compact key missing from the server
                // keys, once even if it repeats. For example, new keys A, B, B, C against old key
                // B give A and C.
                IEnumerable<string> missingKeys = primaryKeys.Except(compareKeys);

                foreach (String _s in missingKeys)
                {
                    diff.Add(_s);
                }

                DataTable diffTable = new DataTable();

                // The view is filtered to the rows matching each missing key, and those rows are
                // merged into diffTable. The first Merge also brings in the schema, so with no
                // missing keys diffTable has no columns and no rows.
                for (_i = 0; _i < diff.Count; _i++)
                {
                    // Quotes are doubled inside the filter literal, so the key O'Neil becomes
                    // fieldName= 'O''Neil'.
                    newTable.DefaultView.RowFilter = (fieldName + "= '") + (diff[_i] ?? string.Empty).Replace("'", "''") + "'";
                    diffTable.Merge(newTable.DefaultView.ToTable());
                }

                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(sql))
                {
                    // The target is a fixed database and schema prefix plus tableName. No column
                    // mappings are added, so columns map by position.
                    bulkCopy.DestinationTableName = "elementNameLookupRTl.dbo.element_name_" + tableName;
                    try
                    {
                        // A failed copy shows a message box and the method returns normally.
                        // Exceptions from opening connections or filling tables are not caught
                        // here and leave the method.
                        bulkCopy.WriteToServer(diffTable);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Data Saving", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names outside the fixed set are skipped without notice. Each recognized name uses a stored
    /// procedure with the same suffix and a resolved key column, except gp_dei, which passes
    /// platform_code directly.
    /// </summary>
    public void MigrateTables(string[] _schemaTables)
    {

        for (int i = 0; i < _schemaTables.Length; i++)
        {
            string query = string.Empty;
            if (_schemaTables[i] == "gp_dei")
            {
                // A bare procedure name is sent as text; SQL Server executes a procedure name that
                // is the first statement in a batch.
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_gp_dei";
                CopyQueryToTarget("gp_dei", "platform_code", query);
            }

            else if (_schemaTables[i] == "cn_dei")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_cn_dei";
                CopyQueryToTarget("cn_dei", StringResolver.ResolveString(-1195768989), query);
            }

            else if (_schemaTables[i] == "gcd")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_gcd";
                CopyQueryToTarget("gcd", StringResolver.ResolveString(-1195750691), query);
            }

            else if (_schemaTables[i] == "gp_entity")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_gp_entity";
                CopyQueryToTarget("gp_entity", StringResolver.ResolveString(-1195695556), query);
            }

            else if (_schemaTables[i] == "cn_entity")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_cn_entity";
                CopyQueryToTarget("cn_entity", StringResolver.ResolveString(-1195702477), query);
            }

            else if (_schemaTables[i] == "gps")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_gps";
                CopyQueryToTarget("gps", StringResolver.ResolveString(-1195768263), query);
            }

            else if (_schemaTables[i] == "cn_prc")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_cn_prc";
                CopyQueryToTarget("cn_prc", StringResolver.ResolveString(-1195768149), query);
            }

            else if (_schemaTables[i] == "gp_sedr_1")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_gp_sedr_1";
                CopyQueryToTarget("gp_sedr_1", StringResolver.ResolveString(-1195768016), query);
            }

            else if (_schemaTables[i] == "roles")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_roles";
                CopyQueryToTarget("roles", StringResolver.ResolveString(-1195673120), query);
            }

            else if (_schemaTables[i] == "refs")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_refs";
                CopyQueryToTarget("refs", StringResolver.ResolveString(-1195768777), query);
            }

            else if (_schemaTables[i] == "cn_sedr_1")
            {
                query = @"elementNameLookupRTl.dbo.usp_replace_string_element_name_value_cn_sedr_1";
                CopyQueryToTarget("cn_sedr_1", StringResolver.ResolveString(-1195686777), query);
            }
        }
        // Shown after the loop even if any table's bulk copy reported an error.
        MessageBox.Show("Save successfull.", "Data Saving", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Statements run strictly in list order, each on a fresh connection. An exception stops the
    /// loop, so later statements and the count message never run.
    /// </summary>
    public void RunSetupScripts()
    {
        int totalCommandsExecuted = 0;
        List<string> commandTexts = new List<string>();
        // Steps 01 to 06 join against temp_node_related, which step 11 rebuilds last, so they see
        // the table as an earlier run left it.
        commandTexts.Add(GetSetupSql01());
        commandTexts.Add(GetSetupSql02());
        commandTexts.Add(GetSetupSql03());
        commandTexts.Add(GetSetupSql04());
        commandTexts.Add(GetSetupSql05());
        commandTexts.Add(GetSetupSql06());
        commandTexts.Add(GetSetupSql07());
        commandTexts.Add(GetSetupSql08());
        commandTexts.Add(GetSetupSql09());
        commandTexts.Add(GetSetupSql10());
        commandTexts.Add(GetSetupSql11());

        for (int index = 0; index < commandTexts.Count; index++)
        {
            SqlConnection objConnection = new SqlConnection(sql);
            objConnection.Open();
            string commandText = commandTexts[index];
            SqlCommand cmd = new SqlCommand(commandText, objConnection);
            cmd.ExecuteNonQuery();
            totalCommandsExecuted++;
            objConnection.Close();
        }
        MessageBox.Show(totalCommandsExecuted + " Commands Executed.", "Data Saving", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    #region "update queries"
    /// <summary>
    /// Copies element_name from temp_node_related into usUDpsAr rows matched on primary_key. It
    /// only touches entries tagged with this table's name whose keys are numeric and non-zero.
    /// </summary>
    public String GetSetupSql01()
    {
        return @"update o 
set o.element_name= n.element_name
from usUDpsAr o 
inner join temp_node_related n on n.primary_key=o.primary_key
where n.tname ='usUDpsAr' and IsNumeric(o.primary_key)=1 and o.primary_key<>0";
    }

    /// <summary>
    /// Same pattern as GetSetupSql01, applied to uscomUDpsAr.
    /// </summary>
    public String GetSetupSql02()
    {
        return @"update o 
set o.element_name= n.element_name
from uscomUDpsAr o 
inner join temp_node_related n on n.primary_key=o.primary_key
where n.tname ='uscomUDpsAr' and IsNumeric(o.primary_key)=1 and o.primary_key<>0";
    }

    public String GetSetupSql03()
    {
        return @"update o 
set o.element_name= n.element_name
from usefUDpsAr o 
inner join temp_node_related n on n.primary_key=o.primary_key
where n.tname ='usefUDpsAr' and IsNumeric(o.primary_key)=1 and o.primary_key<>0";
    }

    public String GetSetupSql04()
    {
        // GetSetupSql04 to GetSetupSql06 repeat the pattern for the three validation tables, each
        // filtering tname by its own table name.
        return @"update o 
set o.element_name= n.element_name
from validation2009 o 
inner join temp_node_related n on n.primary_key=o.primary_key
where n.tname ='validation2009' and IsNumeric(o.primary_key)=1 and o.primary_key<>0";
    }

    public String GetSetupSql05()
    {
        return @"update o 
set o.element_name= n.element_name
from validation2010 o 
inner join temp_node_related n on n.primary_key=o.primary_key
where n.tname ='validation2010' and IsNumeric(o.primary_key)=1 and o.primary_key<>0";
    }

    public String GetSetupSql06()
    {
        return @"update o 
set o.element_name= n.element_name
from validation2011 o 
inner join temp_node_related n on n.primary_key=o.primary_key
where n.tname ='validation2011' and IsNumeric(o.primary_key)=1 and o.primary_key<>0";
    }

    /// <summary>
    /// Prefixes one zero to codes shorter than three characters. Each run adds only one zero: '7'
    /// becomes '07', and reaches '007' only on a second run.
    /// </summary>
    public String GetSetupSql07()
    {
        return @"update o 
set o.platform_code = (case when LEN(o.platform_code)<3 then '0'+ o.platform_code else o.platform_code end)
from PlatformReference o where LEN(o.platform_code)<3;";
    }

    public String GetSetupSql08()
    {
        return @"update o 
set o.platform_code = (case when LEN(o.platform_code)<3 then '0'+ o.platform_code else o.platform_code end)
from PlatformExampleReference o where LEN(o.platform_code)<3";
    }

    /// <summary>
    /// Same padding applied to the code column of Platform.
    /// </summary>
    public String GetSetupSql09()
    {
        return @"update o 
set o.code = (case when LEN(o.code)<3 then '0'+ o.code else o.code end)
from Platform o where LEN(o.code)<3";
    }

    /// <summary>
    /// Drops element_names_temp if it exists, then recreates it with SELECT INTO. It gets one row
    /// per user-table column whose name contains element_name, listing table, column id, column
    /// name, nullability and max length.
    /// </summary>
    public String GetSetupSql10()
    {
        return @"IF EXISTS(SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[dbo].[element_names_temp]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
DROP TABLE [dbo].[element_names_temp]
End

select distinct t.name as table_name,tc.column_id ,tc.name as column_name,tc.is_nullable ,tc.max_length into element_names_temp
from sys.columns tc
inner join sys.tables t
on tc.object_id = t.object_id
where tc.name like '%element_name%'";
    }

    /// <summary>
    /// Rebuilds temp_node_related from distinct element names in six tables. Names must also appear
    /// in block_relationships_combined_with_context and have a numeric display_order, and names
    /// already added are skipped; the first SELECT INTO creates the table, so it must come first.
    /// It then recreates an empty error log, and adds tname, primary_key and error_count columns,
    /// which are NULL in every row. ExecuteNonQuery discards the final select.
    /// </summary>
    public String GetSetupSql11()
    {
        return @"if exists(select * from INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'temp_node_related')
begin
drop table temp_node_related
end
begin
select distinct element_name into temp_node_related from usUDpsAr where element_name in (select distinct element_name from block_relationships_combined_with_context) and IsNumeric(display_order)=1;
     insert into temp_node_related (element_name) select distinct element_name from uscomUDpsAr
    where element_name in (select distinct element_name from block_relationships_combined_with_context)  and IsNumeric(display_order)=1 and element_name not in (select element_name from temp_node_related)
	insert into temp_node_related (element_name) select distinct element_name from usefUDpsAr 
    where element_name in(select distinct element_name from block_relationships_combined_with_context)  and IsNumeric(display_order)=1 and element_name not in (select element_name from temp_node_related)
	insert into temp_node_related (element_name) select distinct element_name from validation2009 
    where element_name in(select distinct element_name from block_relationships_combined_with_context)  and IsNumeric(display_order)=1 and element_name not in (select element_name from temp_node_related)
	insert into temp_node_related (element_name) select distinct element_name from validation2010 
    where element_name in(select distinct element_name from block_relationships_combined_with_context)  and IsNumeric(display_order)=1 and element_name not in  (select element_name from temp_node_related)
	insert into temp_node_related (element_name) select distinct element_name from validation2011 
    where element_name in(select distinct element_name from block_relationships_combined_with_context)  and IsNumeric(display_order)=1 and element_name not in  (select element_name from temp_node_related)
end
--create table for debug : delete first

if exists(select * from INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'temp_node_related_errors_log')
begin
drop table temp_node_related_errors_log
end

create table temp_node_related_errors_log (tname varchar(100),primary_key int, element_name varchar(150))
--exec sp_..usUDpsAr

alter table temp_node_related add tname varchar(100), primary_key int,error_count int
select * from temp_node_related";
    }
    #endregion

    /// <summary>
    /// RunSchemaScripts must run first because it fills elementGuids; query i then targets
    /// elementGuids[i]. A repeat call appends more names, but indexes 0 and 1 still point to the
    /// first pair.
    /// </summary>
    public void CopySourceData()
    {
        List<string> sourceQueries = new List<string>();
        sourceQueries.Add(StringResolver.ResolveString(-1195759778));
        sourceQueries.Add(StringResolver.ResolveString(-1195759694));
        RunSchemaScripts();
        for (int index = 0; index < sourceQueries.Count; index++)
        {
            using (SqlCeConnection ceConnection = new SqlCeConnection(ceConnectionString))
            {
                ceConnection.Open();
                SqlCeCommand ceCommand = new SqlCeCommand(sourceQueries[index], ceConnection);
                // The reader streams rows straight into SqlBulkCopy without buffering them in a
                // DataTable, and the finally block closes it whether or not the copy fails.
                SqlCeDataReader reader = ceCommand.ExecuteReader();
                using (SqlConnection sqlConnection = new SqlConnection(sql))
                {
                    sqlConnection.Open();
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(sql))
                    {
                        bulkCopy.DestinationTableName = "elementNameLookupRTl.dbo.element_name_" + elementGuids[index];
                        try
                        {
                            try
                            {
                                // A copy error shows a message and the loop moves to the next
                                // query; the final success message still appears.
                                bulkCopy.WriteToServer(reader);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Data Saving", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
        }
        MessageBox.Show("Save successfull.", "Data Saving", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Adds two resolved names to elementGuids and then calls PrepareTargetTables, which runs a
    /// command for every entry so far, including entries from earlier calls. The two schema
    /// statements run after that.
    /// </summary>
    public void RunSchemaScripts()
    {
        int totalCommandsExecuted = 0;
        elementGuids.Add(StringResolver.ResolveString(-1195760601));
        elementGuids.Add(StringResolver.ResolveString(-1195760611));
        List<string> commandTexts = new List<string>();
        commandTexts.Add(GetSchemaSql01());
        commandTexts.Add(GetSchemaSql02());
        PrepareTargetTables();
        for (int index = 0; index < commandTexts.Count; index++)
        {
            SqlConnection objConnection = new SqlConnection(sql);
            objConnection.Open();
            string commandText = commandTexts[index];
            SqlCommand cmd = new SqlCommand(commandText, objConnection);
            cmd.ExecuteNonQuery();
            totalCommandsExecuted++;
            objConnection.Close();
        }
        MessageBox.Show(totalCommandsExecuted + " Commands Executed.", "Data Saving", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Builds one command per name by placing the name between resolved fragments twice, and runs
    /// each on its own connection.
    /// </summary>
    private void PrepareTargetTables()
    {
        for (int index = 0; index < elementGuids.Count; index++)
        {
            SqlConnection objConnection = new SqlConnection(sql);
            objConnection.Open();
            string commandText = StringResolver.ResolveString(-1195760397) + elementGuids[index] + StringResolver.ResolveString(-1195760454) + elementGuids[index];
            SqlCommand cmd = new SqlCommand(commandText, objConnection);
            cmd.ExecuteNonQuery();
            objConnection.Close();
        }
    }

    /// <summary>
    /// Resolved on every call; nothing is cached.
    /// </summary>
    public String GetSchemaSql01()
    {
        return StringResolver.ResolveString(-1195760500);
    }

    public String GetSchemaSql02()
    {
        return StringResolver.ResolveString(-1195758718);
    }
}
