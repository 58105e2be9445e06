// Stand-in for Microsoft.PointOfService (POS for .NET): a simulated two-line, twenty-column customer
// display. What it shows is kept in the text file LineDisplay.txt in the Microsoft.PointOfService folder
// under the temporary folder, rewritten on every change.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.PointOfService
{
    public class LineDisplay : PosCommon
    {
        private readonly char[][] screen;
        private int characterSet = 437;

        public LineDisplay(DeviceInfo device) : base(device)
        {
            screen = Enumerable.Range(0, Rows).Select(_ => new string(' ', Columns).ToCharArray()).ToArray();
        }

        public int Rows => 2;

        public int Columns => 20;

        public int[] CharacterSetList { get; } = { 437, 1252 };

        public int CharacterSet
        {
            get { return characterSet; }
            set
            {
                if (!CharacterSetList.Contains(value))
                    throw new PosControlException("Character set " + value + " is not supported.", ErrorCode.Illegal);
                characterSet = value;
            }
        }

        public void ClearText()
        {
            CheckEnabled();
            foreach (char[] row in screen)
                for (int i = 0; i < row.Length; i++)
                    row[i] = ' ';
            Show();
        }

        /// <summary>
        /// Writes the text from the given row and column on; what passes the end of the row is cut.
        /// </summary>
        public void DisplayTextAt(int row, int column, string data)
        {
            CheckEnabled();
            if (row < 0 || row >= Rows || column < 0 || column >= Columns)
                throw new PosControlException("Row " + row + ", column " + column + " is outside the display.", ErrorCode.Illegal);
            string text = data ?? string.Empty;
            for (int i = 0; i < text.Length && column + i < Columns; i++)
                screen[row][column + i] = text[i];
            Show();
        }

        private void Show()
        {
            File.WriteAllLines(OutputPath(), screen.Select(r => new string(r)), new UTF8Encoding(false));
        }
    }
}
