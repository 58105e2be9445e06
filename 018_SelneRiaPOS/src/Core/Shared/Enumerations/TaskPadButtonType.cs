namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TaskPadButtonType
    {
        None = 0,
        Task = 11, 
        TaskPad = 12
    }
}
