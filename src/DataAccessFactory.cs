/// <summary>
/// Returns a gateway for one of three database backends by comparing AppConfig.GetBackupDirectory()
/// with two resolved strings: the first match yields SqlServerAccess, the second SqlCeAccess, and
/// anything else OleDbAccess. The three overloads pass nothing, a connection string or a flag
/// through to the chosen constructor.
/// </summary>
public sealed class DataAccessFactory {
    public DataAccessFactory() {
    }
    public static IDataGateway Create() {
        // The config value is read again on every call, so a changed setting affects only gateways
        // created afterwards.
        if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195761989)) {
            return new SqlServerAccess();
        } else {
            if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195762014)) {
                return new SqlCeAccess();
            }
            return new OleDbAccess();
        }
    }
    public static IDataGateway Create(string connectionString) {
        if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195761989)) {
            return new SqlServerAccess(connectionString);
        } else {
            if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195762014)) {
                return new SqlCeAccess(connectionString);
            }
            return new OleDbAccess(connectionString);
        }
    }
    public static IDataGateway Create(bool flag) {
        if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195761989)) {
            return new SqlServerAccess(flag);
        } else {
            if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195762014)) {
                return new SqlCeAccess(flag);
            }
            return new OleDbAccess(flag);
        }
    }
}
