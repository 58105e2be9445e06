using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using MELDADEX.RMSPOP.Common;
using Microsoft.Win32;
using Infragistics.Win.UltraWinGrid;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// Specifies the CommonHelper class for manage common data
    /// </summary>
    public class CommonHelper
    {
        #region Field
        /// <summary>
        /// Set only by CreateFile. It stays empty until the first call and is shared by every
        /// caller in the process.
        /// </summary>
        private static String _filePath = "";
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonHelper"/> class.
        /// </summary>
        public CommonHelper()
        {
        }

        #endregion

        /// <summary>
        /// Gets the file path.
        /// </summary>
        public static string FilePath
        {
            get
            {
                return CommonHelper._filePath;
            }
        }

        /// <summary>
        /// Select system all country data.
        /// </summary>
        public static DataTable SelectSystemCountry()
        {
            DataTable dt = new DataTable("SystemCountry");
            dt.Columns.Add("CountryCode");
            dt.Columns.Add("CountryName");

            // Each subkey of this key is one country. If the key is absent, the table comes back
            // with its two columns and no rows.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Telephony\Country List");
            if (key != null)
            {
                foreach (string c in key.GetSubKeyNames())
                {
                    RegistryKey subKey = key.OpenSubKey(c);

                    string sCountryName = subKey.GetValue("Name").ToString();
                    string sCountryCode = subKey.GetValue("CountryCode").ToString();
                    DataRow dr = dt.NewRow();
                    dr[0] = sCountryCode;
                    dr[1] = sCountryName;
                    dt.Rows.Add(dr);
                    subKey.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Create csv or txt file.
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strFileName"></param>
        public static void CreateFile(string strPath, string strFileName)
        {
            // The full path is stored before the file is touched. FilePath therefore points at it
            // even if the delete or create below throws.
            CommonHelper._filePath = strPath + @"\" + strFileName;
            FileInfo file = new FileInfo(CommonHelper._filePath);
            if (file.Exists)
            {
                // Deleting first means the result is always a new, empty file.
                file.Delete();
            }

            // Create returns an open stream; closing it at once frees the file for later writers.
            file.Create().Close();
        }
        /// <summary>
        /// Read column header from table
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] ReadColumnFile(string path)
        {
            // A missing file yields one empty string rather than an empty array, so callers always
            // get at least one element.
            string[] allLines = new string[] { "" };
            FileInfo file = new FileInfo(path);
            if (file.Exists)
            {
                allLines = System.IO.File.ReadAllLines(path);
            }
            return allLines;
        }
        /// <summary>
        /// Gets the RMS pictures store path from windows registry.
        /// </summary>
        public static string GetRMSPicturePath()
        {
            string path = "";
            // Returns an empty string when this key does not exist.
            RegistryKey key2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Retail Management System\Store Operations\Manager\Path");

            if (key2 != null)
            {
                path = key2.GetValue("Pictures").ToString();
            }

            return path;
        }
        /// <summary>
        /// Follows the last child at each level down to the deepest last descendant. A row with no
        /// children is returned as is.
        /// </summary>
        public static UltraGridRow GetLastRow(UltraGridRow row)
        {
            UltraGridRow r = row;
            while (r.HasChild())
                r = r.GetChild(ChildRow.Last);
            return r;
        }
        public static bool IsNumeric(System.Object Expression)
        {
            double retNum;

            // Convert.ToString turns null into an empty string, which fails to parse.
            // NumberStyles.Any with the invariant format accepts forms such as "1,234.50", "(12)"
            // and "1e3".
            bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Converts bytes of a image file and returns it as a byte array
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static byte[] ReadFile(string sPath)
        {
            //Initialize byte array with a null value initially.
            byte[] data = null;

            //Use FileInfo object to get file size.
            FileInfo fInfo = new FileInfo(sPath);
            // FileInfo.Length throws FileNotFoundException for a missing path, before any stream
            // is opened.
            long numBytes = fInfo.Length;

            //Open FileStream to read file
            using (FileStream fStream = new FileStream(sPath, FileMode.Open, FileAccess.Read))
            {
                //Use BinaryReader to read file stream into byte array.
                System.IO.BinaryReader br = new System.IO.BinaryReader(fStream);

                //When you use BinaryReader, you need to supply number of bytes to read from file.
                //In this case we want to read entire file. So supplying total number of bytes.
                data = br.ReadBytes((int)numBytes);
            }

            return data;
        }
        public static byte[] ReadImage(Bitmap bmp)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bmp.Save(ms, ImageFormat.Jpeg);
            return ms.GetBuffer();
        }
        /// <summary>
        /// Once either side reaches its target, the image is stretched to exactly width by height
        /// without keeping the aspect ratio. Smaller images are returned unchanged, as the same
        /// object.
        /// </summary>
        public static Bitmap CreateThumbnail(Bitmap PostedFile, int width, int height)
        {
            try
            {
                if (PostedFile.Width >= width || PostedFile.Height >= height)
                {
                    int changedHeight = height;
                    int changedWidth = width;
                    System.Drawing.Bitmap NewThumbnailImage = new System.Drawing.Bitmap(changedWidth, changedHeight);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(NewThumbnailImage);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    // The white fill shows through wherever the source image is transparent.
                    g.FillRectangle(Brushes.White, 0, 0, changedWidth, changedHeight);
                    g.DrawImage(PostedFile, 0, 0, changedWidth, changedHeight);
                    // The source bitmap is disposed on the resize path, so callers must use only
                    // the returned bitmap afterwards.
                    PostedFile.Dispose();
                    return NewThumbnailImage;
                }
                else
                {
                    return PostedFile;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// CalculationAge function itinialize year, month and days
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static object DateDiff(DateTime StartDate, DateTime EndDate)
        {

            int intYear = 0;
            int intMonth = 0;
            int intDay = 0;
            DateDetail models = new DateDetail();
            TimeSpan tempDate96;
            tempDate96 = new TimeSpan(EndDate.Ticks - StartDate.Ticks);
            // This is a first estimate of whole years, using 365-day years. The month loop below
            // counts on from this year offset.
            intYear = tempDate96.Days / 365;
            while (intYear > 0 && StartDate.AddYears(intYear) > EndDate)
                intYear--;
            do
            {
                // Keeps the largest month count, up to 12, that still leaves the shifted start
                // strictly before the end. Example: start on the 2nd and end on the 1st of the
                // same month three years later. That gives 1094 days, so 2 years, then 11 months,
                // then 30 days when that eleventh month is December.
                for (int intcounter = 0; intcounter <= 12; intcounter++)
                {
                    int tempDate97;
                    TimeSpan tempDate98;
                    tempDate98 = new TimeSpan(EndDate.Ticks - StartDate.AddYears(intYear).AddMonths(intcounter).Ticks);
                    tempDate97 = tempDate98.Days;
                    if (tempDate97 <= 0)
                        break;

                    intMonth = intcounter;
                }

                if (intMonth > 12)
                    intYear++;
            }
            while (intMonth > 12);

            int tempDate99;
            TimeSpan tempDate100;
            tempDate100 = new TimeSpan(EndDate.Ticks - StartDate.AddYears(intYear).AddMonths(intMonth).Ticks);
            tempDate99 = tempDate100.Days;
            intDay = tempDate99;

            if (tempDate96.Days > 0)
            {
                // Each field is set only when positive, so zero or negative spans leave the
                // DateDetail defaults.
                models.TotalDays = tempDate96.Days;
            }
            if (intYear > 0)
            {
                models.Years = intYear;
            }
            if (intMonth > 0)
            {
                models.Months = intMonth;
            }
            if (intDay > 0)
            {
                models.Days = intDay;
            }

            // Months are appended as decimal digits, not as a fraction of a year: 2 years 11
            // months gives 2.11, and 2 years 5 months gives 2.5.
            models.Age = Convert.ToDecimal(intYear) + Convert.ToDecimal("0." + intMonth.ToString());
            // Returned as object, so callers must cast it to DateDetail.
            return models;
        }

        /// <summary>
        /// Check input email format is valid or not.
        /// If valid return true otherwise show validate message box and return false.
        /// </summary>
        /// <param name="inputEmail">Email id for check.</param>
        public static bool isValidEmail(string inputEmail)
        {
            if (ValidateEmailAddress(inputEmail))
            {
                return true;
            }
            else
            {
                // The warning box is shown before false is returned; use ValidateEmailAddress for
                // a check with no UI.
                System.Windows.Forms.MessageBox.Show(APP.Resources.AppResource.MSG_VALIDEMAIL, APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Check input email format is valid or not
        /// </summary>
        /// <param name="inputEmail">Email id for check.</param>
        public static bool ValidateEmailAddress(string inputEmail)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" + @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            // Regex.IsMatch throws ArgumentNullException for null input.
            return regex.IsMatch(inputEmail);
        }
    }
}
