/*
 * Gives grid library drop-downs and grids one fixed appearance and behaviour. InitDropDown and
 * InitGrid build new Appearance objects on each call and set them between BeginInit and EndInit,
 * so the layout changes apply as one batch. InitGrid also takes an edit flag: read-only grids
 * block updates and highlight the active row. CreateDropDown builds a drop-down through
 * InitDropDown. LayoutLookup reduces a lookup grid to Code and Name columns.
 */
namespace MELDADEX.APP.Forms
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using MELDADEX.APP.Resources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;

    public static class GridFormat
    {
        #region Public Fields

        /// <summary>
        /// DISABLED_COLOR = Lavender
        /// </summary>
        public static Color DISABLED_COLOR = Color.Lavender;

        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Throws for a null drop-down and otherwise sets window-coloured display, row and cell
        /// appearances with silver borders.
        /// </summary>
        public static void InitDropDown(UltraDropDown d)
        {
            //exit
            if (d == null)
            {
                throw new ArgumentException("dropdown");
            }

            // defines
            ((ISupportInitialize)(d)).BeginInit();

            //Display

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            d.DisplayLayout.Appearance = appearance1;

            //Active Cell

            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.BackColor = SystemColors.Window;
            appearance2.ForeColor = SystemColors.ControlText;
            // The active cell keeps plain window colours while the active row takes the system
            // highlight colours.
            d.DisplayLayout.Override.ActiveCellAppearance = appearance2;

            //Active Row

            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            appearance3.BackColor = SystemColors.Highlight;
            appearance3.ForeColor = SystemColors.HighlightText;
            d.DisplayLayout.Override.ActiveRowAppearance = appearance3;

            //Cell

            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            appearance9.BorderColor = Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            // Cell text too long for its column is cut at a character and ends in an ellipsis.
            d.DisplayLayout.Override.CellAppearance = appearance9;

            //Stuff

            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            appearance27.BackColor = SystemColors.Window;
            appearance27.BorderColor = Color.Silver;
            d.DisplayLayout.Override.RowAppearance = appearance27;
            d.DisplayLayout.BorderStyle = UIElementBorderStyle.SolidAutoErase;
            d.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            // One column and one row scroll region stop the user from splitting the drop-down.
            // Clicking a header sorts by that single column, and there are no row selectors.
            d.DisplayLayout.MaxColScrollRegions = 1;
            d.DisplayLayout.MaxRowScrollRegions = 1;
            d.DisplayLayout.Override.CellPadding = 0;
            d.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            d.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            d.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            d.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            d.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;

            d.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            ((ISupportInitialize)(d)).EndInit();
        }

        /// <summary>
        /// With edit false, updates are blocked and the active row is highlighted. With edit true
        /// those three settings are not touched, so the grid keeps whatever values it already had
        /// for them.
        /// </summary>
        public static void InitGrid(UltraGrid g, bool edit)
        {
            //exit
            if (g == null)
            {
                throw new ArgumentException("grid");
            }

            // defines
            ((ISupportInitialize)(g)).BeginInit();

            //Display

            Appearance appearance1 = new Appearance();
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            g.DisplayLayout.Appearance = appearance1;

            //GroupBy

            Appearance appearance2 = new Appearance();
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            g.DisplayLayout.GroupByBox.Appearance = appearance2;

            //Band label

            Appearance appearance3 = new Appearance();
            appearance3.ForeColor = SystemColors.GrayText;
            g.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;

            //Prompt

            Appearance appearance42 = new Appearance();
            appearance42.BackColor = SystemColors.ControlLightLight;
            appearance42.BackColor2 = SystemColors.Control;
            appearance42.BackGradientStyle = GradientStyle.Horizontal;
            appearance42.ForeColor = SystemColors.GrayText;
            g.DisplayLayout.GroupByBox.PromptAppearance = appearance42;

            // Read-only branch; an editable grid gets none of these three settings.
            if (!edit)
            {
                //Active Cell

                Appearance appearance5 = new Appearance();
                appearance5.BackColor = SystemColors.Window;
                appearance5.ForeColor = SystemColors.ControlText;
                g.DisplayLayout.Override.ActiveCellAppearance = appearance5;

                // no interaction
                g.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;

                //Active Row

                Appearance appearance6 = new Appearance();
                appearance6.BackColor = SystemColors.Highlight;
                appearance6.ForeColor = SystemColors.HighlightText;
                g.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            }

            //Card area

            Appearance appearance38 = new Appearance();
            appearance38.BackColor = SystemColors.Window;
            g.DisplayLayout.Override.CardAreaAppearance = appearance38;

            //Cell

            Appearance appearance39 = new Appearance();
            appearance39.BorderColor = Color.Silver;
            appearance39.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            g.DisplayLayout.Override.CellAppearance = appearance39;

            //Group by row

            Appearance appearance40 = new Appearance();
            appearance40.BackColor = SystemColors.Control;
            appearance40.BackColor2 = SystemColors.ControlDark;
            appearance40.BackGradientAlignment = GradientAlignment.Row;
            appearance40.BackGradientStyle = GradientStyle.Horizontal;
            appearance40.BorderColor = SystemColors.Window;
            g.DisplayLayout.Override.GroupByRowAppearance = appearance40;

            //Row

            Appearance appearance41 = new Appearance();
            appearance41.BackColor = SystemColors.Window;
            appearance41.BorderColor = Color.Silver;
            g.DisplayLayout.Override.RowAppearance = appearance41;

            //Template row

            Appearance appearance43 = new Appearance();
            appearance43.BackColor = SystemColors.ControlLight;
            g.DisplayLayout.Override.TemplateAddRowAppearance = appearance43;
            // The template add-row colour only shows when the grid offers an add row.
            g.DisplayLayout.BorderStyle = UIElementBorderStyle.SolidAutoErase;
            g.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            g.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.SolidAutoErase;

            g.DisplayLayout.MaxColScrollRegions = 1;
            g.DisplayLayout.MaxRowScrollRegions = 1;
            g.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            g.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            g.DisplayLayout.Override.CellPadding = 0;
            g.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;
            g.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            // ScrollToFill stops scrolling once the last row fills the view, and Immediate scrolls
            // the rows while the thumb is dragged.
            g.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            g.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            // OutlookGroupBy shows the group-by box, so the group-by box and group-by row
            // appearances above come into view.
            g.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Lets the user copy selected cells together with their column headers.
            g.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.CopyWithHeaders;
            g.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;

            ((ISupportInitialize)(g)).EndInit();

            // Set after EndInit; this replaces any draw filter already on the grid and suppresses
            // the focus rectangle.
            g.DrawFilter = new NoFocusRectDrawFilter();
        }

        /// <summary>
        /// Only band 0 is changed. Code (width 100) and Name (width 200) get captions from
        /// resources, and every other column is hidden. The SortedList orders the shown columns
        /// Code then Name, and positions count from 0 over whichever are present, so a grid with
        /// only Name puts it at position 0. Errors go to Dialog.HandleError instead of propagating.
        /// </summary>
        public static void LayoutLookup(UltraGridLayout layout)
        {
            try
            {
                //init
                SortedList<int, UltraGridColumn> sorted = new SortedList<int, UltraGridColumn>();

                //loop
                foreach (UltraGridColumn col in layout.Bands[0].Columns)
                {
                    //assume hide
                    switch (col.Key)
                    {
                        case "Code":
                            col.Header.Caption = AppResource.FRM_SELECT_CODE;
                            col.Width = 100;
                            sorted.Add(0, col);
                            break;

                        case "Name":
                            col.Header.Caption = AppResource.FRM_SELECT_NAME;
                            col.Width = 200;
                            sorted.Add(1, col);
                            break;

                        default:
                            col.Hidden = true;
                            break;
                    }
                }

                // assign
                for (int i = 0; i < sorted.Count; i++)
                {
                    sorted.Values[i].Header.VisiblePosition = i;
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(null, ex);
            }
        }

        /// <summary>
        /// Value and display members are set after formatting. The drop-down is returned with no
        /// data source, so the caller must bind one.
        /// </summary>
        public static UltraDropDown CreateDropDown(string value, string display)
        {
            // init
            UltraDropDown result = new UltraDropDown();

            // format
            InitDropDown(result);
            result.ValueMember = value;
            result.DisplayMember = display;

            // result
            return result;
        }

        #endregion Public Methods
    }
}
