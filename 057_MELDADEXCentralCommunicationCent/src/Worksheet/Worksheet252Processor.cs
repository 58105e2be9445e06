/*
 * Reuses the style-251 price query and ItemDynamic update unchanged, but answers to worksheet
 * style 252.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet252Processor : Worksheet251Processor
    {
        public override int WorksheetStyle
        {
            get { return 252; }
        }
    }
}
