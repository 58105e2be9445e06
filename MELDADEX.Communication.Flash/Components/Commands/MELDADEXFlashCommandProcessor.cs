using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;

namespace MELDADEX.Communication.Flash.Components.Commands
{
    /// <summary>
    /// Runs the business command of its name, given the command's parameter as JSON.
    /// </summary>
    public abstract class MELDADEXFlashCommandProcessor<TArgument> : MELDADEXFlashComponent<TArgument>
        where TArgument : MELDADEXFlashCommandProcessorInitArgument
    {
        public abstract string CommandName { get; }

        public Task<bool> Process(string parameter)
        {
            return OnProcess(parameter);
        }

        protected abstract Task<bool> OnProcess(string parameter);
    }
}
