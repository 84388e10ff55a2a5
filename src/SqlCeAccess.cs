using System;
using System.Data.SqlServerCe;

/// <summary>
/// The gateway on SQL Server Compact database files.
/// </summary>
public sealed class SqlCeAccess : DbProviderAccess
{
     public SqlCeAccess() : base(SqlCeProviderFactory.Instance, String.Empty, false)
     {
     }

     public SqlCeAccess(String connectionString) : base(SqlCeProviderFactory.Instance, connectionString, false)
     {
     }

     public SqlCeAccess(Boolean disableDBDriver) : base(SqlCeProviderFactory.Instance, String.Empty, disableDBDriver)
     {
     }
}
