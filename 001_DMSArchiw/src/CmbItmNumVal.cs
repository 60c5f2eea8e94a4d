namespace DMSArchiw
{
    /// <summary>
    /// A combo item with a numeric value, bound through DisplayMember "Text" and ValueMember
    /// "Value"; Value2 carries a third column such as a symbol. It keeps the default ToString:
    /// the forms test SelectedValue.ToString() against the type name while the binding is set up.
    /// </summary>
    public class CmbItmNumVal
    {
        public int Value { get; set; }
        public string Text { get; set; }
        public string Value2 { get; set; }

        public CmbItmNumVal(int value, string text)
        {
            Value = value;
            Text = text;
        }

        public CmbItmNumVal(int value, string text, string value2) : this(value, text)
        {
            Value2 = value2;
        }
    }
}
