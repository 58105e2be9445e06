// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinMaskedEdit that the suite names.
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars }
    public enum MaskedEditTabNavigation { NextControl, NextSection }
}
