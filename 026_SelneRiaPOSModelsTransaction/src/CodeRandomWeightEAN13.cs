/*
 * Fixed text codes that name random-weight EAN-13 barcode layouts, kept as constants so every
 * caller compares against the same spelling.
 */
namespace SelneRia.POS.Models.Transaction
{
  public static class CodeRandomWeightEAN13
  {
    public const string Code4IV5P = "4I-V-5P";
    public const string Code5IV4P = "5I-V-4P";
    public const string Code6I4P  = "6I-4P";
    public const string Code5I5P  = "5I-5P";
    public const string Code4I6P  = "4I-6P";
    public const string Code3I7P  = "3I-7P";
    public const string Code2I8P  = "2I-8P";
  }
}
