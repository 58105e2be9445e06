/*
 * Contract for turning one string value into a processed string.
 */
namespace SelneRia.POS.Receipt.Framework
{
    public interface IValueProcessor
    {
        string Process(string value);
    }
}
