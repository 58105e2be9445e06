namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TaskPadButtonType
    {
        None = 0,
        Task = 11, 
        TaskPad = 12,
        /// <summary>
        /// A task button runs the commands it names.
        /// </summary>
        CommandAction = Task,
        /// <summary>
        /// The empty place the task pad view shows where no button is stored.
        /// </summary>
        Add = TaskPad + 1
    }
}
