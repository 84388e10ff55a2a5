/*
 * Shows message boxes whose titles all start with AppConfig.GetBuildTag(), with error, exception
 * and info titles adding a resolved suffix, and opens a target through Process.Start. Every method
 * is static and stands alone, so the empty constructor is not needed to use them.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

internal sealed class Dialogs
{
	public Dialogs()
	{
	}

	public static void ShowError(string message)
	{
		MessageBox.Show((message), (AppConfig.GetBuildTag() + StringResolver.ResolveString(-1195729408)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	public static void ShowInfo(string message)
	{
		MessageBox.Show((message), (AppConfig.GetBuildTag() + StringResolver.ResolveString(-1195729167)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	}

	public static void ShowWarning(string message)
	{
		MessageBox.Show((message), (AppConfig.GetBuildTag()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	public static DialogResult AskYesNo(string message)
	{
		return MessageBox.Show((message), (AppConfig.GetBuildTag()), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
	}

	public static DialogResult AskYesNoCancel(string message)
	{
		return MessageBox.Show((message), (AppConfig.GetBuildTag()), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
	}

	public static DialogResult AskYesNoInfo(string message)
	{
		return MessageBox.Show((message), (AppConfig.GetBuildTag()), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
	}

	/// <summary>
	/// Shows only ex.Message under the same title and icon as ShowError, so the exception type and
	/// stack trace are not displayed.
	/// </summary>
	internal static void ShowException(Exception ex)
	{
		MessageBox.Show((ex.Message), (AppConfig.GetBuildTag() + StringResolver.ResolveString(-1195729408)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	internal static void OpenTarget(string target, bool silent)
	{
		try
		{
			// Any exception from Process.Start is caught, and it is reported only when silent is
			// false.
			Process.Start(target);
		}
		catch (Exception ex)
		{
			if (!(silent))
				ShowException(ex);
		}
	}
	
}
