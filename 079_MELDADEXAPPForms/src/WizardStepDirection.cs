/*
 * None is 0, the type's default value, followed by Back 1 and Next 2.
 */
namespace MELDADEX.APP.Forms
{
    public enum WizardStepDirection
    {
        None,
        Back,
        Next,
    }
}
