/*
 * Base for flash components that take a typed init argument. Initialize stores the argument and
 * then calls OnInitialize. Logger reads through the stored argument, so it is null before
 * initialization.
 */
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Components
{
    public abstract class MELDADEXFlashComponent<TArgument> : IRMHFlashComponent<TArgument>
        where TArgument : MELDADEXFlashComponentInitArgument
    {
        public TArgument InitArgument { get; private set; }

        public IRMHLogger Logger => InitArgument?.Logger;

        public void Initialize(TArgument argument)
        {
            InitArgument = argument;
            OnInitialize(argument);
        }

        protected virtual void OnInitialize(TArgument argument)
        {
        }
    }
}
