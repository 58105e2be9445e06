/*
 * Saves and restores a form's window placement in a settings file, with one settings key per form.
 * LoadSettings opens the file or, if opening fails, reports the error and calls Create instead.
 * RestoreLocationSize reads "Location", "Size" and "Maximised" from the form's key and is meant to
 * run before the form is first shown. SaveLocationSize writes the same names back, choosing by
 * window state. GetLaytoutSettings and SaveLayoutSettings move any other name/value pairs between
 * a dictionary and a key.
 */
namespace MELDADEX.APP.Forms
{
    using MELDADEX.APP.Common;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public static class FormIniFile
    {
        #region Public Fields

        public static string APPNAME = "RRAPP";

        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Reads every attribute of the key's XML text into the dictionary as name to value; XML
        /// forbids repeated attribute names, so Add meets no duplicate key.
        /// </summary>
        public static Dictionary<string, string> GetLaytoutSettings(Form f, SettingsFile ini, string key)
        {
            //init
            SettingsKey inikey = ini.Settings[key];

            // get values
            Dictionary<string, string> values = new Dictionary<string, string>();

            //parse xml string to get attirbutes
            foreach (XAttribute attr in XElement.Parse(inikey.ToXml()).Attributes())
                values.Add(Convert.ToString(attr.Name), attr.Value);

            return values;
        }

        /// <summary>
        /// Each pair is stored under its own name in the key, in the dictionary's enumeration
        /// order.
        /// </summary>
        public static void SaveLayoutSettings(Form f, SettingsFile ini, string key, Dictionary<string, string> values)
        {
            //init
            SettingsKey inikey = ini.Settings[key];

            //load values
            foreach (KeyValuePair<string, string> foo in values)
            {
                inikey.StoreSetting(foo.Key, foo.Value);
            }
        }

        /// <summary>
        /// The object from SettingsFile.Create is returned in both paths: opened if Open succeeds,
        /// or otherwise passed to Create after the error message is shown.
        /// </summary>
        public static SettingsFile LoadSettings(string datapath, string appname)
        {
            // open file
            SettingsFile result = SettingsFile.Create(datapath, appname);

            try
            {
                result.Open();
                return result;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }

            result.Create();
            return result;
        }

        /// <summary>
        /// Returns without change for an MDI child, a null file or an empty key, and acts only when
        /// the form uses the default location or a sizable border; otherwise the designer's
        /// placement stands.
        /// </summary>
        public static void RestoreLocationSize(Form f, SettingsFile ini, string key)
        {
            // exception
            if (f.MdiParent != null)
            {
                return;
            }

            // if file not created then do nothing
            if (ini == null)
            {
                return;
            }

            // if no key then do nothing
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            //if form is resizable then restore values
            if (f.StartPosition == FormStartPosition.WindowsDefaultLocation || f.FormBorderStyle == FormBorderStyle.Sizable || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                // init
                SettingsKey inikey = ini.Settings[key];

                //if setting was saved
                if (inikey != null)
                {
                    // fixpos marks that the form should be centred over its owner instead of
                    // placed at a stored point.
                    bool fixpos = false;

                    //form postion
                    if (f.StartPosition == FormStartPosition.WindowsDefaultLocation)
                    {
                        // The default (-1,-1) means nothing was stored; only points with both
                        // coordinates above zero are used, so (0, 120) also counts as unset.
                        Point location = inikey.GetPoint("Location", new Point(-1, -1));

                        if (location.X > 0 && location.Y > 0)
                        {
                            // Location set on a form is only honoured at first show when
                            // StartPosition is Manual.
                            f.StartPosition = FormStartPosition.Manual;
                            f.Location = location;
                        }
                        else
                        {
                            fixpos = true;
                        }
                    }

                    //form size
                    if (f.FormBorderStyle == FormBorderStyle.Sizable || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    {
                        // get setting
                        Size size = inikey.GetSize("Size", f.Size);

                        //if size is defined
                        if (size.Width >= f.MaximumSize.Width && size.Height >= f.MaximumSize.Height)
                        {
                            // A stored size is applied only when both sides are at least the
                            // form's MaximumSize; with the default 0x0 maximum any stored size
                            // passes. fixpos is then set from CenterParent alone, replacing the
                            // value from the location step.
                            f.Size = size;
                            fixpos = f.StartPosition == FormStartPosition.CenterParent;
                        }
                    }

                    //correct position is outside owner
                    if (fixpos && f.Owner != null)
                    {
                        // Starts at the owner's top-left corner and shifts by half the size
                        // difference on each axis where the form is smaller. Example: owner at X
                        // 100 and 800 wide, form 500 wide, so X = 100 + 150 = 250.
                        Point point = new Point(f.Owner.Location.X, f.Owner.Location.Y);

                        if (f.Size.Width < f.Owner.Size.Width)
                        {
                            point.X += (f.Owner.Size.Width - f.Size.Width) / 2;
                        }

                        if (f.Size.Height < f.Owner.Size.Height)
                        {
                            point.Y += (f.Owner.Size.Height - f.Size.Height) / 2;
                        }

                        f.Location = point;
                    }

                    //if is mdi then restore as maximised
                    if (f.IsMdiContainer && inikey.GetSetting("Maximised", false))
                    {
                        // Only MDI containers read the flag, matching SaveLocationSize, which only
                        // writes it for them.
                        f.WindowState = FormWindowState.Maximized;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same early returns plus a missing key. A minimized window writes nothing, so
        /// the last saved values remain.
        /// </summary>
        public static void SaveLocationSize(Form f, SettingsFile ini, string key)
        {
            // exception
            if (f.MdiParent != null)
            {
                return;
            }

            // if file not created then do nothing
            if (ini == null)
            {
                return;
            }

            // if no key then do nothing
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // init
            SettingsKey inikey = ini.Settings[key];

            // error
            if (inikey == null)
            {
                return;
            }

            // save values
            switch (f.WindowState)
            {
                case FormWindowState.Normal:
                    {
                        // preserve previous
                        if (f.IsMdiContainer)
                        {
                            inikey.StoreSetting("Maximised", false);
                        }

                        // save current
                        if (f.StartPosition == FormStartPosition.WindowsDefaultLocation || f.StartPosition == FormStartPosition.Manual)
                        {
                            // Manual is accepted too, because RestoreLocationSize switches a
                            // default-located form to Manual before it is shown.
                            inikey.StorePoint("Location", f.Location);
                        }

                        // init
                        if (f.FormBorderStyle == FormBorderStyle.Sizable || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                        {
                            inikey.StoreSize("Size", f.Size);
                        }
                    }
                    break;

                case FormWindowState.Maximized:
                    {
                        // State
                        if (f.IsMdiContainer)
                        {
                            // Only the flag is written here, so the location and size from the
                            // last normal-state save stay stored as the bounds to come back to.
                            inikey.StoreSetting("Maximised", true);
                        }
                    }
                    break;
            }
        }

        #endregion Public Methods
    }
}
