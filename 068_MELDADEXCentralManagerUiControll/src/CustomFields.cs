namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// One custom field as the custom field screen lists it: the field's own name, the caption
    /// the user gave it, and its caption style (CustomCaptionStyle).
    /// </summary>
    public class CustomFields
    {
        public CustomFields(string name, string caption, int style)
        {
            Name = name;
            Caption = caption;
            Style = style;
        }

        public string Name { get; }
        public string Caption { get; }
        public int Style { get; }
    }
}
