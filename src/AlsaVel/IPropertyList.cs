/*
 * Contract for objects that supply a list of value and text items, which the drop-down property
 * editor offers for selection.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace AlsaVel
{
    public interface IPropertyList
    {
        System.Collections.Generic.List<IPropertyListItem> CurrentList { get; set; }

    }

    [System.ComponentModel.TypeConverter(typeof(PropertyListBoxTypeConverter))]
    public interface IPropertyListItem
    {
        string Value { get; set; }

        string Text { get; set; }

    } // IPropertyListItem
}
