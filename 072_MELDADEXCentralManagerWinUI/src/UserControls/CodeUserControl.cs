/*
 * Shows a labelled code box above a labelled name box and hands the two text editors to callers,
 * who read and set their values directly. The whole layout is built in the constructor. Each
 * editor is exposed through two properties: CodeText and InputCode return the same code editor,
 * and NameText and InputName return the same name editor.
 */
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public class CodeUserControl : UserControl
    {
        private UltraLabel _ultraLabel1;
        private UltraTextEditor _txtName;
        private UltraTextEditor _txtCode;
        private UltraLabel _ultraLabel2;

        public UltraTextEditor CodeText
        {
            get { return _txtCode; }
        }

        public UltraTextEditor NameText
        {
            get { return _txtName; }
        }

        /// <summary>
        /// Creates all four children, sets their positions and captions, then adds them inside one
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket, so layout runs once after
        /// everything is in place.
        /// </summary>
        public CodeUserControl()
        {
            _ultraLabel1 = new UltraLabel();
            _txtName = new UltraTextEditor();
            _txtCode = new UltraTextEditor();
            _ultraLabel2 = new UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(_txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtCode)).BeginInit();
            SuspendLayout();
            // 
            // _ultraLabel1
            // 
            _ultraLabel1.Location = new System.Drawing.Point(10, 7);
            _ultraLabel1.Name = "ultraLabel1";
            _ultraLabel1.Size = new System.Drawing.Size(114, 19);
            _ultraLabel1.TabIndex = 0;
            // The caption comes from the resource text with a colon appended, so it follows the
            // resource language.
            _ultraLabel1.Text = AppResource.COL_CAP_CODE + ":";
            // 
            // txtName
            // 
            _txtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            // The name row sits 24 pixels below the code row (y 28 against 4). The Top|Left|Right
            // anchor makes both editors widen with the control while the labels keep a fixed
            // 114-pixel width.
            _txtName.Location = new System.Drawing.Point(130, 28);
            _txtName.Name = "txtName";
            _txtName.Size = new System.Drawing.Size(241, 21);
            // Limits typed names to 30 characters. Any code that writes a longer value through the
            // property is not checked here.
            _txtName.MaxLength = 30;
            _txtName.TabIndex = 4;
            // 
            // _txtCode
            // 
            _txtCode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _txtCode.Location = new System.Drawing.Point(130, 4);
            _txtCode.Name = "txtCode";
            _txtCode.Size = new System.Drawing.Size(241, 21);
            // Limits typed codes to 17 characters, which is narrower than the name limit.
            _txtCode.MaxLength = 17;
            // Tab indexes 1 (code) and 4 (name) give the code box its place before the name box in
            // the tab order.
            _txtCode.TabIndex = 1;
            // 
            // ultraLabel2
            // 
            _ultraLabel2.Location = new System.Drawing.Point(10, 32);
            _ultraLabel2.Name = "ultraLabel2";
            _ultraLabel2.Size = new System.Drawing.Size(114, 19);
            _ultraLabel2.TabIndex = 2;
            _ultraLabel2.Text = AppResource.FRM_SELECT_NAME + ":";
            // 
            // ctlCode
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(_ultraLabel1);
            Controls.Add(_txtName);
            Controls.Add(_txtCode);
            Controls.Add(_ultraLabel2);
            Name = "ctlCode";
            // The 416x58 size fits both rows: the name editor ends at y 49.
            Size = new System.Drawing.Size(416, 58);
            ((System.ComponentModel.ISupportInitialize)(_txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtCode)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Returns the same editor as NameText.
        /// </summary>
        public UltraTextEditor InputName
        {
            get { return _txtName; }
        }

        public UltraTextEditor InputCode
        {
            // Returns the same editor as CodeText.
            get { return _txtCode; }
        }
    }
}
