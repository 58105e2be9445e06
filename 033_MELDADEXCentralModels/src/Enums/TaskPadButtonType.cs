/*
 * None is 0; Task and TaskPad hold the explicit codes 11 and 12.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TaskPadButtonType
    {
        None = 0,
        Task = 11, 
        TaskPad = 12
    }
}
