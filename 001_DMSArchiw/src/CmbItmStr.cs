namespace DMSArchiw
{
    /// <summary>
    /// A combo item with a text value. Two items are equal when value and text are, so
    /// Items.Remove(new CmbItmStr(...)) finds the one in the list.
    /// </summary>
    public class CmbItmStr
    {
        public string Value { get; }
        public string Text { get; }

        public CmbItmStr(string value, string text)
        {
            Value = value;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }

        public override bool Equals(object obj)
        {
            CmbItmStr itm = obj as CmbItmStr;
            return itm != null && itm.Value == Value && itm.Text == Text;
        }

        public override int GetHashCode()
        {
            return (Value + "\n" + Text).GetHashCode();
        }
    }
}
