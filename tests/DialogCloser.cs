using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

// Answers the message boxes and modal dialogs that the program's code opens during a test,
// and keeps what each one said, so a test can run a job that asks or reports through them.
internal sealed class DialogCloser : IDisposable
{
    private readonly Timer timer = new Timer { Interval = 50 };
    private readonly DialogResult answer;
    public readonly List<string> Messages = new List<string>();

    public DialogCloser(DialogResult answer = DialogResult.OK)
    {
        this.answer = answer;
        timer.Tick += delegate { CloseModalForms(); };
        timer.Start();
    }

    private void CloseModalForms()
    {
        foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
        {
            if (!form.Modal || !form.Visible)
                continue;
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
            // A file dialog gives OK, with its file name, only through its own Save or Open button.
            if (answer == DialogResult.OK && form.AcceptButton != null && form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")
            {
                form.AcceptButton.PerformClick();
                continue;
            }
            form.DialogResult = answer;
            form.Close();
        }
    }

    public void Dispose()
    {
        timer.Stop();
        timer.Dispose();
    }
}

internal static class FormCollectionExtensions
{
    public static IEnumerable<Form> Cast(this FormCollection forms)
    {
        foreach (Form form in forms)
            yield return form;
    }
}
