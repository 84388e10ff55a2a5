#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

#endregion

namespace AlsaVel
{
    // What the property grid shows of the workbook cell a fact is mapped to. The context, unit, decimals and scale are
    // chosen from the list of the property selected (CurrentList), and their labels are the names the editor tests.
    public class FieldInfo : IPropertyList
    {
        [ReadOnly(true)]
        public string ID { get; set; }

        [ReadOnly(true)]
        public string ElementName { get; set; }

        [ReadOnly(true)]
        public string Location { get; set; }

        [ReadOnly(true)]
        public string DisplayName { get; set; }

        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public PropertyItem Period { get; set; }

        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public PropertyItem Unit { get; set; }

        [DisplayName("Decimals")]
        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public PropertyItem Precision { get; set; }

        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public PropertyItem Scale { get; set; }

        [Browsable(false)]
        public List<IPropertyListItem> PeriodList { get; set; }

        [Browsable(false)]
        public List<IPropertyListItem> UnitList { get; set; }

        [Browsable(false)]
        public List<IPropertyListItem> PrecisionList { get; set; }

        [Browsable(false)]
        public List<IPropertyListItem> ScaleList { get; set; }

        [Browsable(false)]
        public List<IPropertyListItem> CurrentList { get; set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ElementDefinition ElementDetails { get; set; }
    }
}
