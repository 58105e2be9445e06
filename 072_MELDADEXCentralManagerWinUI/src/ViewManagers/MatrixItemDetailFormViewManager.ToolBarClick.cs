/*
 * Runs the matrix item detail toolbar. Each save command asks the controller to save. On failure
 * the form stays open with its save buttons refreshed and an error box if there is text. On
 * success the change cache is cleared and the form closes, reloads as a new item, or reloads its
 * dimensions. The toolbar and matrix tab stay disabled across every awaited call and are always
 * re-enabled in the finally block.
 */
using System;
using System.ComponentModel.Design;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class MatrixItemDetailFormViewManager : IViewManager<MatrixItemDetailForm>, IMatrixItemDetailViewModel
    {
        private async void _toolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The flag is true when any of the three dimension controls reports a change or a
            // quantity prompt is pending. Example: only the second dimension changed, so it is
            // true.
            bool asknew = false;

            if (_ctlDimension1.DimensionChanged || _ctlDimension2.DimensionChanged || _ctlDimension3.DimensionChanged)
            {
                asknew = true;
            }

            if (_PromptForSavetoViewQty)
            {
                asknew = true;
            }

            using (new WaitCursor(_form))
            {
                try
                {
                    // Both are disabled before the first await, so no second click can start
                    // another save or refresh while one is still pending.
                    _cardViewManager.ToolBar.Enabled = false;
                    _tabMatrix.Enabled = false;

                    switch (e.Tool.Key)
                    {
                        case "SAVE1":
                            {
                                // A null result means the save went through. Any other result
                                // means it did not, and an empty or whitespace message means
                                // failure without a message box.
                                var message = await _controller.TrySaveOrGetErrorMessageAsync(asknew);

                                if (message != null)
                                {
                                    // The three save commands pass different arguments here, so
                                    // each failure refreshes the buttons in its own way.
                                    _cardViewManager.changeTracking.RefreshSaveButtons(true);

                                    if (!string.IsNullOrWhiteSpace(message))
                                    {
                                        MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    _cardViewManager.changeTracking.ResetCache();

                                    // The flag is cleared only after a successful save, so the
                                    // next save does not set the flag again on its account.
                                    _PromptForSavetoViewQty = false;
                                    _form.Close();
                                }
                                break;
                            }
                        case "SAVE2":
                            {
                                var message = await _controller.TrySaveOrGetErrorMessageAsync(asknew);
                                
                                if (message != null)
                                {
                                    _cardViewManager.changeTracking.RefreshSaveButtons(null, true);

                                    if (!string.IsNullOrWhiteSpace(message))
                                    {
                                        MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    _cardViewManager.changeTracking.ResetCache();

                                    _PromptForSavetoViewQty = false;

                                    // Resetting the ID to zero and the item type to its default,
                                    // then running InitializeAsync again, reloads the same form as
                                    // an empty new item instead of closing it.
                                    _context.ID = 0;
                                    _context.ItemType = default(ItemType);
                                    await _controller.InitializeAsync(this, _context);
                                }
                                break;
                            }
                        case "SAVE3":
                            {
                                var message = await _controller.TrySaveOrGetErrorMessageAsync(asknew);

                                if (message != null)
                                {
                                    _cardViewManager.changeTracking.RefreshSaveButtons();

                                    if (!string.IsNullOrWhiteSpace(message))
                                    {
                                        MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    _cardViewManager.changeTracking.ResetCache();

                                    _PromptForSavetoViewQty = false;

                                    // The form stays on the saved item and only reloads its
                                    // dimensions.
                                    await GetDimensionAsync();
                                }
                                break;
                            }
                        // Refresh saves nothing, but it still runs with the toolbar and tab
                        // disabled.
                        case "Refresh":
                            {
                                await _controller.RefreshDataAsync();
                                break;
                            }
                    }
                }
                finally
                {
                    // This also runs when a save throws or the tool key matches no case, so the
                    // controls are never left disabled.
                    _cardViewManager.ToolBar.Enabled = true;
                    _tabMatrix.Enabled = true;
                }
            }
        }
    }
}
