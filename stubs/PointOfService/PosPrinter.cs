// Stand-in for Microsoft.PointOfService (POS for .NET): a simulated receipt printer. Its paper is the
// text file PosPrinter.txt in the Microsoft.PointOfService folder under the temporary folder: printed
// lines are appended there, the UnifiedPOS escape sequences turned into line feeds and cuts or dropped,
// bar codes and bitmaps written as one bracketed line each.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.PointOfService
{
    public enum PrinterStation
    {
        None,
        Journal,
        Receipt,
        Slip
    }

    public enum PrinterTransactionControl
    {
        Transaction,
        Normal
    }

    public enum BarCodeSymbology
    {
        Unknown,
        Upca,
        Upce,
        Ean8S,
        Ean13S,
        Codabar,
        Code39,
        Code93,
        Code128,
        Ean128
    }

    public enum BarCodeAlignment
    {
        Left = -1,
        Center = -2,
        Right = -3
    }

    public enum BarCodeTextPosition
    {
        None,
        Above,
        Below
    }

    public enum Rotation
    {
        Normal,
        Right90,
        Left90,
        Rotate180
    }

    public enum PrintRotation
    {
        Normal,
        Right90,
        Left90,
        Rotate180
    }

    public class PosPrinter : PosCommon
    {
        private const string CutMark = "-------------------- cut --------------------";
        private static readonly Regex escapeSequence = new Regex(@"\x1B\|(\d*)([a-z]*[A-Z])");

        private readonly StringBuilder transaction = new StringBuilder();
        private bool inTransaction;
        private int characterSet = 1252;
        private int recLineChars = 42;

        public PosPrinter(DeviceInfo device) : base(device)
        {
        }

        public int[] CharacterSetList { get; } = { 437, 850, 1252 };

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

        public int[] RecLineCharsList { get; } = { 42, 56 };

        public int RecLineChars
        {
            get { return recLineChars; }
            set
            {
                if (!RecLineCharsList.Contains(value))
                    throw new PosControlException(value + " characters per line are not supported.", ErrorCode.Illegal);
                recLineChars = value;
            }
        }

        public int RecLineHeight => 24;

        public int RecLineWidth => 512;

        public Rotation[] RecBarCodeRotationList { get; } = { Rotation.Normal, Rotation.Right90, Rotation.Left90, Rotation.Rotate180 };

        public void PrintNormal(PrinterStation station, string data)
        {
            CheckStation(station);
            Print(Translate(data ?? string.Empty));
        }

        public void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
        {
            CheckStation(station);
            if (string.IsNullOrEmpty(data))
                throw new PosControlException("No bar code data.", ErrorCode.Illegal);
            Print("[" + symbology + " bar code: " + data + "]" + Environment.NewLine);
        }

        public void PrintBitmap(PrinterStation station, string fileName, int width, int alignment)
        {
            CheckStation(station);
            if (!File.Exists(fileName))
                throw new PosControlException("The bitmap " + fileName + " does not exist.", ErrorCode.NoExist);
            Print("[bitmap " + Path.GetFileName(fileName) + ", " + width + " dots wide]" + Environment.NewLine);
        }

        public void CutPaper(int percentage)
        {
            CheckEnabled();
            // The percentage is ignored and every cut writes the same mark, whereas the library
            // passes it on so that the device can make a partial or a full cut.
            Print(Environment.NewLine + CutMark + Environment.NewLine);
        }

        public void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            // Only the station and the enabled state are checked; the rotation is not kept, so
            // later bar codes and bitmaps print as before, unlike the library, which switches the
            // station into the rotated mode.
            CheckStation(station);
        }

        /// <summary>
        /// Transaction starts keeping what is printed; Normal prints all of it at once.
        /// </summary>
        public void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            CheckStation(station);
            if (control == PrinterTransactionControl.Transaction)
            {
                inTransaction = true;
                return;
            }

            inTransaction = false;
            string text = transaction.ToString();
            transaction.Clear();
            Print(text);
        }

        private void CheckStation(PrinterStation station)
        {
            CheckEnabled();
            if (station != PrinterStation.Receipt)
                throw new PosControlException("Only the receipt station is present.", ErrorCode.Illegal);
        }

        private void Print(string text)
        {
            if (inTransaction)
                transaction.Append(text);
            else if (text.Length > 0)
                File.AppendAllText(OutputPath(), text, new UTF8Encoding(false));
        }

        private static string Translate(string data)
        {
            return escapeSequence.Replace(data, m =>
            {
                int count = m.Groups[1].Value.Length > 0 ? int.Parse(m.Groups[1].Value) : 1;
                switch (m.Groups[2].Value)
                {
                    case "lF":
                        return string.Concat(Enumerable.Repeat(Environment.NewLine, Math.Max(count, 1)));
                    case "fP":
                    case "P":
                    case "sP":
                        return Environment.NewLine + CutMark + Environment.NewLine;
                    default:
                        return string.Empty;
                }
            });
        }
    }
}
