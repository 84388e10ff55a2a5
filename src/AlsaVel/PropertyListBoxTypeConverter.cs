#region Using Directives

using System;
using System.ComponentModel;
using System.Globalization;

#endregion

namespace AlsaVel
{
    // Shows a property list item by its text where the property grid shows the value.
    public class PropertyListBoxTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            IPropertyListItem item = value as IPropertyListItem;
            if (destinationType == typeof(string) && item != null)
                return item.Text;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
