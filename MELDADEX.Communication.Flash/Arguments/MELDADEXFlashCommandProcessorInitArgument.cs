/*
 * Adds nothing to the component argument; a command processor gets only the inherited Logger.
 */
namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashCommandProcessorInitArgument : MELDADEXFlashComponentInitArgument
    {
    }
}
