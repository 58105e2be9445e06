// Stand-in for the PerpetuumSoft report engine: the export filters. The PDF filter writes the rendered
// document as a plain PDF file (Helvetica, sixty lines a page); the TIFF filter is only configured.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;

namespace PerpetuumSoft.Reporting.Export
{
    public class ExtraParameters
    {
    }

    public abstract class ExportFilter : Component
    {
        protected ExportFilter(IContainer container)
        {
            container?.Add(this);
        }

        public ExtraParameters ExtraParameters { get; set; } = new ExtraParameters();
    }
}

namespace PerpetuumSoft.Reporting.Export.Graph
{
    public class TiffExportFilter : ExportFilter
    {
        public TiffExportFilter(IContainer container) : base(container)
        {
        }
    }
}

namespace PerpetuumSoft.Reporting.Export.Pdf
{
    public class PdfExportFilter : ExportFilter
    {
        private const int LinesPerPage = 60;

        public PdfExportFilter(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Writes the document to fileName; showDialog is not supported here and must be false.
        /// </summary>
        public void Export(Document document, string fileName, bool showDialog)
        {
            // The library opens its export settings dialog when showDialog is true; this stub
            // throws instead.
            if (showDialog)
                throw new NotSupportedException("The export dialog is not available.");

            var lines = new List<string> { document.Title, string.Empty };
            lines.AddRange(document.Lines);
            var pages = Enumerable.Range(0, (lines.Count + LinesPerPage - 1) / LinesPerPage)
                .Select(i => lines.Skip(i * LinesPerPage).Take(LinesPerPage).ToList()).ToList();

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per page.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
                foreach (string line in pages[i])
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Encoding1252.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }

            using (var stream = new MemoryStream())
            {
                var offsets = new List<long>();
                Write(stream, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Write(stream, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                Write(stream, "xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                    Write(stream, offset.ToString("D10") + " 00000 n \n");
                Write(stream, "trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                File.WriteAllBytes(fileName, stream.ToArray());
            }
        }

        private static Encoding Encoding1252 => Encoding.GetEncoding(1252);

        private static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ");
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding1252.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
