namespace SelneRia.POS.Receipt.Printers.Html {
    
    /// <summary>
    /// HTML Tag Constants
    /// </summary>
    public static class HtmlTags {
        /// <summary>
        /// html
        /// </summary>
        public static string Html => "html";
        /// <summary>
        /// table
        /// </summary>
        public static string Table => "table";
        /// <summary>
        /// td
        /// </summary>
        public static string Td => "td";
        /// <summary>
        /// tr
        /// </summary>
        public static string Tr => "tr";
        /// <summary>
        /// div
        /// </summary>
        public static string Div => "div";
        /// <summary>
        /// span
        /// </summary>
        public static string Span => "span";
        /// <summary>
        /// img
        /// </summary>
        public static string Img => "img";
        /// <summary>
        /// paragraph
        /// </summary>
        public static string P => "p";
        /// <summary>
        /// svg
        /// </summary>
        public static string SVG => "svg";
        /// <summary>
        /// rect
        /// </summary>
        public static string Rect => "rect";
        /// <summary>
        /// head
        /// </summary>
        public static string Head => "head";
        /// <summary>
        /// meta
        /// </summary>
        public static string Meta => "meta";
    }
}
