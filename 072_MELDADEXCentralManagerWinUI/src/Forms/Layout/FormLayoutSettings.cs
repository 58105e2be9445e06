/*
 * Keeps list-window record limits, settings and numbered layouts per form in the login data table,
 * always under login ID 1, with CommandSettings doing the storage. The objectid string passed to
 * each method serves as the FormName key. Each save builds a record with a Type code (1 record
 * limit, 2 settings, 3 layout) and hands it to PostRecord, which upserts or deletes it.
 * GetListData reads every record for the form back and rebuilds an rrListData from them.
 */
using System;
using System.Collections.Generic;

using MELDADEX.RMSPOP.Common;

namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
    public class FormLayoutSettings : MELDADEX.APP.Forms.FormSettings
    {
        private int _maxlistrows = 0;
        private rrListSettings _settings = null;
        private rrListPrinting _printing = null;
        private rrListLayout _layouts = null;
        private CommandSettings _cmdSetting = null;

        public FormLayoutSettings()
        {
            // These are the defaults returned by Settings: grid columns auto-fit and the search
            // box is shown.
            _settings = new rrListSettings();
            _settings.AutoFit = rrGridAutoFit.All;
            _settings.SearchBox = true;

            _printing = new rrListPrinting(0, false);
            _cmdSetting = new CommandSettings();
        }
        public int MaxListRows
        {
            get
            {
                return _maxlistrows;
            }
        }
        public rrListSettings Settings
        {
            get
            {
                return _settings;
            }
        }
        public rrListLayout Layouts
        {
            get
            {
                return _layouts;
            }
        }
        public rrListPrinting Printing
        {
            get
            {
                return _printing;
            }
        }
        public override rrListData GetListData(string objectid)
        {
            List<rrListLayout> layouts = new List<rrListLayout>();
            rrListLayout layout;
            rrListData data = new rrListData();
            // Records whose Type is not 1, 2 or 3 are skipped. When several rows of type 1 or 2
            // come back, the last one read wins.
            foreach (recSysLoginData rec in this._cmdSetting.GetList(1, objectid))
            {
                switch (rec.Type)
                {
                    case 1: //RecLimit
                        data.RecLimit = new rrListRecLimit(rec.Text);
                        break;
                    case 2: //Settings
                        data.Settings = (rrListSettings)ObjectEncoder.TryParse(rec.Data, typeof(rrListSettings), null);
                        break;
                    case 3: //Layout
                        layout = (rrListLayout)ObjectEncoder.TryParse(rec.Data, typeof(rrListLayout), null);
                        if (layout != null)
                        {
                            // Each layout stands at index Number, where the list window reads
                            // and saves it; numbers with no row leave a null slot.
                            while (layouts.Count <= rec.Number)
                            {
                                layouts.Add(null);
                            }
                            layouts[rec.Number] = layout;
                        }
                        break;
                }
            }
            // When no layout was stored, or none parsed, Layouts stays unset rather than becoming
            // an empty array.
            if (layouts.Count > 0)
            {
                data.Layouts = layouts.ToArray();
            }
            return data;
        }
        public override void SaveRecLimit(string objectid, rrListRecLimit reclimit)
        {
            if (reclimit == null)
            {
                throw new ArgumentNullException("reclimit");
            }
            recSysLoginData rec = new recSysLoginData();
            // Number stays at 0, so each form holds a single record-limit row. Data stays null and
            // is stored as an empty string.
            rec.Type = 1;
            rec.Text = reclimit.ToString();
            this.PostRecord(objectid, rec, null);
        }
        public override void SaveSettings(string objectid, rrListSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            recSysLoginData rec = new recSysLoginData();
            rec.Type = 2;
            rec.Data = ObjectEncoder.ToString(settings);
            this.PostRecord(objectid, rec, null);
        }
        public override void RestoreSettings(string objectid)
        {
            recSysLoginData rec = new recSysLoginData();
            rec.Type = 2;
            // Deletes the Type 2, Number 0 row written by SaveSettings. Afterwards GetListData
            // leaves Settings unset for this form.
            this.PostRecord(objectid, rec, "D");
        }
        public override void SaveLayout(string objectid, byte number, rrListLayout layout)
        {
            if (layout == null)
            {
                throw new ArgumentNullException("layout");
            }
            recSysLoginData rec = new recSysLoginData();
            rec.Type = 3;
            rec.Number = number;
            rec.Data = ObjectEncoder.ToString(layout);
            this.PostRecord(objectid, rec, null);
        }
        public override void RestoreLayout(string objectid, byte number)
        {
            recSysLoginData rec = new recSysLoginData();
            rec.Type = 3;
            rec.Number = number;
            // Deletes only the layout at this number. GetListData then leaves a null at that index
            // if a higher number still exists, or returns a shorter array otherwise.
            this.PostRecord(objectid, rec, "D");
        }
        private void PostRecord(string objectid, recSysLoginData rec, string param)
        {
            // Only the exact string D deletes; null or any other value upserts.
            if (param == "D")
            {
                this._cmdSetting.Delete(1, objectid, rec);
            }
            else
            {
                this._cmdSetting.Insert(1, objectid, rec);
            }
        }
        private string BuildKey(string objectid)
        {
            return string.Format("{0}:{1}", 1, objectid);
        }
    }
}
