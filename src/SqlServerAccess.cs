using System;
using System.Data.SqlClient;

/// <summary>
/// The gateway on a SQL Server database.
/// </summary>
public sealed class SqlServerAccess : DbProviderAccess
{
     public SqlServerAccess() : base(SqlClientFactory.Instance, String.Empty, false)
     {
     }

     public SqlServerAccess(String connectionString) : base(SqlClientFactory.Instance, connectionString, false)
     {
     }

     public SqlServerAccess(Boolean disableDBDriver) : base(SqlClientFactory.Instance, String.Empty, disableDBDriver)
     {
     }
}
