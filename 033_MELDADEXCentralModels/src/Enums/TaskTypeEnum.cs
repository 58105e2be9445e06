/*
 * Holds one task type valued 5020; the default value 0 has no name here.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TaskTypeEnum
    {
        Task5020 = 5020
    }
}
