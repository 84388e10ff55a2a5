namespace AlsaVel
{
    // One entry of a property's drop-down list: the text shown and the code it stands for.
    public class PropertyItem : IPropertyListItem
    {
        public PropertyItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Value { get; set; }

        public string Text { get; set; }
    }
}
