using System.Windows.Forms;

public sealed class PathResolver
{
	public static string GetCachePath()
	{
		checked
		{
			string result;
			if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195762014))
			{
				if (AppConfig.GetUserName() != string.Empty)
				{
					result = AppConfig.GetUserName();
				}
				else if (AppConfig.IsLegacyMode())
				{
					result = "http://" + AppConfig.GetLogDirectory() + "/";
				}
				else
				{
					result = StringResolver.ResolveString(-1195751594) + AppConfig.GetExportDirectory() + StringResolver.ResolveString(-1195751633);
				}
			}
			else if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195761989))
			{
				result = "http://" + Application.StartupPath + "/";
			}
			else
			{
				result = "http://" + AppConfig.GetExportDirectory() + "/";
			}
			return result;
		}
	}

	public static string GetCachePathWithMode(bool blnConvert)
	{
		checked
		{
			string result;
			if (!blnConvert)
			{
				result = GetCachePath();
			}
			else if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195762014))
			{
				if (AppConfig.GetUserName() != string.Empty)
				{
					result = AppConfig.GetUserName();
				}
				else if (AppConfig.IsLegacyMode())
				{
					result = "http://" + AppConfig.GetLogDirectory() + "/";
				}
				else
				{
					result = StringResolver.ResolveString(-1195751594) + AppConfig.GetDefaultArchiveDirectory() + StringResolver.ResolveString(-1195751633);
				}
			}
			else if (AppConfig.GetBackupDirectory() == StringResolver.ResolveString(-1195761989))
			{
				result = "http://" + Application.StartupPath + StringResolver.ResolveString(-1195796759);
			}
			else
			{
				result = "http://" + AppConfig.GetDefaultArchiveDirectory() + "/";
			}
			return result;
		}
	}
}
