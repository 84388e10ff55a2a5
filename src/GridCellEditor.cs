/*
 * Cell editor for a Telerik grid, built on a NoteEditor element that holds an input box, a note
 * box and an action button. While the input box is enabled, Value reads from it; after the action
 * button is clicked, Value reads from the note box. BeginEdit attaches handlers that report text
 * changes as value changes and pass navigation keys to the grid. EndEdit detaches those same
 * handlers, so each BeginEdit needs a matching EndEdit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

	internal sealed class GridCellEditor : Telerik.WinControls.UI.BaseGridEditor
	{
		private string currentText;
		/// <summary>
		/// Starts true. Only the action button sets it to false, and nothing in this class sets it
		/// back for that editor instance.
		/// </summary>
		private bool endEditOnLostFocus = true;

		public GridCellEditor()
		{
		}

		public override object Value
		{
			get
			{
				NoteEditor editorElement = (NoteEditor)base.EditorElement;
				if (editorElement.GetInputBox().Enabled)
				{
					return editorElement.GetInputBox().Text;
				}
				return editorElement.GetNoteBox().Text;
			}
			set
			{
				NoteEditor editorElement = (NoteEditor)base.EditorElement;
				// Both null and DBNull clear both boxes; any other value is written to both as its
				// string form.
				if (value != null && value != DBNull.Value)
				{
					editorElement.GetInputBox().Text = value.ToString();
					editorElement.GetNoteBox().Text = value.ToString();
					return;
				}
				editorElement.GetInputBox().Text = string.Empty;
				editorElement.GetNoteBox().Text = string.Empty;
			}
		}

		public override bool EndEditOnLostFocus
		{
			get
			{
				return this.endEditOnLostFocus;
			}
		}

		public void SetImage(Image image)
		{
			NoteEditor editorElement = (NoteEditor)base.EditorElement;
			editorElement.GetActionButton().Image = image;
			// The button's text is cleared along with setting the image.
			editorElement.GetActionButton().Text = string.Empty;
		}

		public override void Initialize(object owner, object value)
		{
			base.Initialize(owner, value);
		}

		public override void BeginEdit()
		{
			base.BeginEdit();
			NoteEditor editorElement = (NoteEditor)base.EditorElement;
			editorElement.GetInputBox().SelectAll();
			editorElement.GetInputBox().HostedControl.Focus();
			// These handlers are added on every BeginEdit. Without the matching EndEdit, a second
			// edit would add them twice and raise each change twice.
			editorElement.GetInputBox().TextChanging += new Telerik.WinControls.TextChangingEventHandler(this.OnTextChanging);
			editorElement.GetNoteBox().TextChanging += new Telerik.WinControls.TextChangingEventHandler(this.OnTextChanging);
			editorElement.GetInputBox().TextChanged += new EventHandler(this.OnTextChanged);
			editorElement.GetNoteBox().TextChanged += new EventHandler(this.OnTextChanged);
			editorElement.GetInputBox().KeyDown += new KeyEventHandler(this.OnInputKeyDown);
			editorElement.GetActionButton().Click += new EventHandler(this.OnActionButtonClick);
		}

		public override bool EndEdit()
		{
			NoteEditor editorElement = (NoteEditor)base.EditorElement;
			// A new delegate for the same method and target removes the one added in BeginEdit.
			editorElement.GetInputBox().TextChanging -= new Telerik.WinControls.TextChangingEventHandler(this.OnTextChanging);
			editorElement.GetNoteBox().TextChanging -= new Telerik.WinControls.TextChangingEventHandler(this.OnTextChanging);
			editorElement.GetInputBox().TextChanged -= new EventHandler(this.OnTextChanged);
			editorElement.GetNoteBox().TextChanged -= new EventHandler(this.OnTextChanged);
			editorElement.GetInputBox().KeyDown -= new KeyEventHandler(this.OnInputKeyDown);
			editorElement.GetActionButton().Click -= new EventHandler(this.OnActionButtonClick);
			return base.EndEdit();
		}

		protected override Telerik.WinControls.RadElement CreateEditorElement()
		{
			return new NoteEditor();
		}

		private void OnTextChanging(object sender, Telerik.WinControls.TextChangingEventArgs e)
		{
			// Copying Cancel back lets a value-changing handler veto the text change.
			Telerik.WinControls.UI.ValueChangingEventArgs valueChangingEventArgs = new Telerik.WinControls.UI.ValueChangingEventArgs(e.NewValue);
			valueChangingEventArgs.OldValue = e.OldValue;
			this.OnValueChanging(valueChangingEventArgs);
			e.Cancel = valueChangingEventArgs.Cancel;
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			this.OnValueChanged();
		}

		private void OnInputKeyDown(object sender, KeyEventArgs e)
		{
			// Keys are forwarded only when the element sits in a RadGridView. Return, Escape, Up
			// and Down go to the grid's behaviour, and all other keys stay with the input box.
			Telerik.WinControls.UI.RadGridView radGridView = ((Telerik.WinControls.RadElement)sender).ElementTree.Control as Telerik.WinControls.UI.RadGridView;
			if (radGridView != null)
			{
				switch (e.KeyCode)
				{
				case Keys.Return:
				case Keys.Escape:
				case Keys.Up:
				case Keys.Down:
					radGridView.GridBehavior.ProcessKeyDown(e);
					break;
				}
			}
		}

		private void OnActionButtonClick(object sender, EventArgs e)
		{
			// Editing stays open when focus moves into the note box.
			this.endEditOnLostFocus = false;
			NoteEditor editorElement = (NoteEditor)base.EditorElement;
			editorElement.GetNoteBox().Visibility = Telerik.WinControls.ElementVisibility.Visible;
			// With the input box disabled, Value reads the note box from now on.
			editorElement.GetInputBox().Enabled = false;
			editorElement.GetNoteBox().HostedControl.Focus();
			editorElement.GetNoteBox().Focus();
			// The caret goes to the end of the existing note text.
			editorElement.GetNoteBox().Select(editorElement.GetNoteBox().Text.Length, 0);
		}

		#region Properties

		public override Type DataType
		{
			get
			{
				return typeof(string);
			}
		}
		#endregion

	}
