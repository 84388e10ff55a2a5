/*
 * Contract for a database layer that runs SQL text and returns the results as tables, data sets,
 * row counts or single values. It also saves or inserts rows from DataTables, passing a hashtable
 * of date keys.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections;

public interface IDataGateway
{
    string GetConnectionString();
    void ExecuteCommand(string Sql);
    int CountRows(string SelectSql);
    System.Data.DataTable QueryDataTable(string SelectSql);
    System.Data.DataSet QueryDataSet(string SelectSql);
    int SaveTables(System.Data.DataTable TargetData, System.Data.DataTable DeleteData, System.Data.DataTable xbrl_Master, System.Data.DataTable xbrl_Entity, System.Data.DataTable xbrl_Taxonomy, System.Data.DataTable xbrl_Schema, Hashtable xbrlDateKeys);
    int InsertRows(System.Data.DataTable TargetDt, string txt_SqlIns, Hashtable xbrlDateKeys);
    object GetValue(string SelectSql);
    bool IsConnected();
}
