/*
 * Signature of handlers told which field changed through FieldChangedEventArgs.
 */
namespace MELDADEX.APP.BO
{
    public delegate void FieldChangedEventHandler(object sender, FieldChangedEventArgs e);
}
