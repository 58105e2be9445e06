using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Framework.Structural;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// A part of an extension that is initialized with its own argument.
    /// </summary>
    public interface IRMHFlashComponent<TArgument> : IRMHInitializableComponent<TArgument>
        where TArgument : MELDADEXFlashComponentInitArgument
    {
        TArgument InitArgument { get; }
    }
}
