namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A custom field of customers, suppliers or items: the field's name, its place among the
    /// custom captions (CustomCaption.Style) and the caption shown for it.
    /// </summary>
    public class rrCustomFieldDat
    {
        public rrCustomFieldDat()
        {
        }

        public rrCustomFieldDat(int style, string name, string caption)
        {
            Style = style;
            Name = name;
            Caption = caption;
        }

        public int Style { get; set; }

        public string Name { get; set; }

        public string Caption { get; set; }
    }
}
