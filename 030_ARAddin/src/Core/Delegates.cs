/*
 * Handler signature for field-change events carrying FieldChangedEventArgs.
 */
namespace ARAddin.Core
{
    public delegate void FieldChangedEventHandler(object sender, FieldChangedEventArgs e);
}
