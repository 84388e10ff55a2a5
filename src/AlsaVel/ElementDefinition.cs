namespace AlsaVel
{
    // The taxonomy's definition of a concept, as the editor's property grid shows it.
    public class ElementDefinition
    {
        public string Abstract { get; set; }

        public string Balance { get; set; }

        public string DataType { get; set; }

        public string ElementID { get; set; }

        public string ElementName { get; set; }

        public string ElemType { get; set; }

        public string Nillable { get; set; }

        public string ParentTuple { get; set; }

        public string PeriodType { get; set; }

        public string TupleChild { get; set; }

        public string DisplayName { get; set; }

        public string LabelRole { get; set; }
    }
}
