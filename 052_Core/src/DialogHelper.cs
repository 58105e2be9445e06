/*
 * Wraps modal message boxes whose captions come from the application's resource strings, for error
 * reports and for asking whether to go on after a failed module check.
 */
using System.Windows.Forms;
using MELDADEX.APP.Resources;

static class DialogHelper
{
	public static void ShowError(string description)
	{
		MessageBox.Show(description, AppResource.DLG_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
	}

	public static bool ConfirmContinue(string description)
	{
		// Returns true only when OK is chosen; Cancel or closing the box gives false.
		return MessageBox.Show(description, AppResource.DLG_ERROR, MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.OK;
	}

	public static void ShowMessage(string description)
	{
		MessageBox.Show(description, AppResource.DLG_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
	}
}
