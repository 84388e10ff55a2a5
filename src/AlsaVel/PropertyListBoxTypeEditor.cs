/*
 * Shows a drop-down list of the edited object's items in a property editor and returns the item
 * the user picks. EditValue fills the list, preselects the item whose Value matches the current
 * value, and then waits in DropDownControl. The selection-changed handler closes the drop-down
 * through the service kept in the shared field.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace AlsaVel
{
    public class PropertyListBoxTypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// EditValue sets this before opening the drop-down, and the selection handler needs it to
        /// close the drop-down.
        /// </summary>
        private IWindowsFormsEditorService _editorService = null;

        public PropertyListBoxTypeEditor()
            : base()
        {
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox _ColorListBox = new ListBox();

            _ColorListBox.SelectionMode = SelectionMode.One;
            _ColorListBox.SelectedValueChanged += OnListBoxSelectedValueChanged;
            _ColorListBox.DisplayMember = "Text";

            // The edited object must implement IPropertyList, or this cast throws.
            IPropertyList pl = (IPropertyList)context.Instance;

            foreach (IPropertyListItem pli in pl.CurrentList)
            {
                int i = _ColorListBox.Items.Add(pli);
                // Items are matched by their Value string, not by reference.
                if (value != null && pli.Value == ((IPropertyListItem)value).Value)
                {
                    _ColorListBox.SelectedIndex = i;
                }
            }

            _editorService.DropDownControl(_ColorListBox);
            if (_ColorListBox.SelectedItem == null) // no selection, return the passed-in value as is
                return value;
            
            return _ColorListBox.SelectedItem;
        }

        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }
}
