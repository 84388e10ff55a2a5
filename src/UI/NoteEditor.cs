/*
 * Builds a composite element with a one-line input box, a button flush right and a multi-line note
 * box that starts collapsed. CreateChildElements creates the children, and the getters return null
 * until it has run. ArrangeOverride places the input and button inside the element and puts the
 * note box as a 180 by 150 panel just below it. The panel is moved right-aligned and/or above when
 * its position would pass the root element's size.
 */
using System.Drawing;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Layouts;

internal sealed class NoteEditor : LightVisualElement
{
	public NoteEditor()
	{
	}

	private RadTextBoxItem inputBox;
	private RadTextBoxItem noteBox;
	private RadButtonElement actionButton;

	public RadTextBoxItem GetInputBox()
	{
		return this.inputBox;
	}

	public RadTextBoxItem GetNoteBox()
	{
		return this.noteBox;
	}

	public RadButtonElement GetActionButton()
	{
		return this.actionButton;
	}

	protected override void CreateChildElements()
	{
		this.inputBox = new RadTextBoxItem();
		this.inputBox.RouteMessages = false;
		((VisualElement)this.inputBox).BackColor = Color.White;
		this.noteBox = new RadTextBoxItem();
		this.noteBox.RouteMessages = false;
		this.noteBox.AutoSize = false;
		this.noteBox.Multiline = true;
		this.noteBox.AcceptsReturn = true;
		((VisualElement)this.noteBox).BackColor = Color.FromArgb(255, 255, 234);
		((TextBoxBase)((HostedTextBoxBase)this.noteBox.HostedControl)).BorderStyle = BorderStyle.Fixed3D;
		this.noteBox.ScrollBars = ScrollBars.Both;
		this.actionButton = new RadButtonElement(StringResolver.ResolveString(-1195650142));
		this.actionButton.Padding = new Padding(2, 0, 2, 0);
		this.Children.Add(this.inputBox);
		this.Children.Add(this.actionButton);
		this.Children.Add(this.noteBox);
		this.noteBox.Visibility = ElementVisibility.Collapsed;
	}

	protected override SizeF ArrangeOverride(SizeF finalSize)
	{
		RectangleF client = GetClientRectangle(finalSize);
		RectangleF buttonRect = new RectangleF(client.Right - ((Telerik.WinControls.RadElement)(this.actionButton)).DesiredSize.Width, client.Top, ((Telerik.WinControls.RadElement)(this.actionButton)).DesiredSize.Width, client.Height);
		// The button takes its desired width at the right edge, and the input fills the rest less
		// a 2 px gap and is centred vertically. For example, a client area 200 wide with a 40 px
		// button gives a button spanning 160 to 200 and an input width of 158.
		RectangleF inputRect = new RectangleF(client.Left, client.Top + (client.Height - ((Telerik.WinControls.RadElement)(this.inputBox)).DesiredSize.Height) / 2f, (buttonRect.Left - client.Left) - 2f, ((Telerik.WinControls.RadElement)(this.inputBox)).DesiredSize.Height);
		RectangleF noteRect = new RectangleF(client.Left, client.Top + client.Height + 1f, 180, 150);
		foreach (RadElement child in this.Children)
		{
			if (child == this.inputBox)
			{
				child.Arrange(inputRect);
			}
			else if (child == this.actionButton)
			{
				child.Arrange(buttonRect);
			}
			else if (child == this.noteBox)
			{
				child.Arrange(noteRect);
				// With AutoSize off, the hosted text box height is set to match the 150 px panel.
				this.noteBox.HostedControl.Height = 150;
				Size rootSize = ((Telerik.WinControls.RadElement)(this.noteBox.ElementTree).RootElement).Size;
				Point location = this.noteBox.LocationToControl();
				// Checked after the first arrange. With a 400x300 root and location (300, 200),
				// 480 > 400 and 350 > 300, so the panel moves above and right-aligned. Bottom
				// overflow alone places it above at 150 px wide.
				if (location.X + 180 > rootSize.Width && location.Y + 150 > rootSize.Height)
				{
					noteRect = new RectangleF(client.Left + client.Width - 180, client.Top - 150, 180, 150);
					child.Arrange(noteRect);
				}
				else if (location.X + 180 > rootSize.Width)
				{
					noteRect = new RectangleF(client.Left + client.Width - 180, client.Top + client.Height - 1, 180, 150);
					child.Arrange(noteRect);
				}
				else if (location.Y + 150 > rootSize.Height)
				{
					noteRect = new RectangleF(client.Left, client.Top - 150, 150, 150);
					child.Arrange(noteRect);
				}
			}
			else
			{
				ArrangeElement(child, finalSize);
			}
		}
		// Returns finalSize unchanged, so the note panel placed outside the bounds does not grow
		// the element.
		return finalSize;
	}
	
}
