/*
 * Converts receipt XML into printed or HTML output, and moves stored receipt text between plain
 * XML and a compressed, encrypted form. The render and print methods each parse the XML into a
 * node tree with the shared XMLReceiptBuilder instance and pass it to a printer object: an HTML
 * printer whose pages are returned, or an OPOS or Windows printer chosen by the caller's printer
 * name. WriteReceipt compresses and then encrypts. ReadReceipt tries plain XML first, then several
 * orders of decompression and decryption, and cleans out characters that are invalid in XML.
 */
namespace SelneRia.POS.Receipt
{
    using System;
    using System.Xml.Xsl;
    using SelneRia.POS.Core.Shared.Helpers;
    using SelneRia.POS.Core.Shared.ZipArchive;
    using SelneRia.POS.Receipt.Builders;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
    using SelneRia.POS.Receipt.Printers;
    using SelneRia.POS.Core.Shared;
    using ReceiptPrinterClass = Printers.WindowReceiptPrinter;
    using System.Collections.Generic;

    /// <summary>
    /// Print Receipt
    /// </summary>
    public class PrintReceipt
	{
		/// <summary>
		/// HTML for all sheets (in WPF frame).
		/// </summary>
		/// <param name="xml">xml</param>
		/// <returns>List</returns>
		public static List<string> RenderToHtml(string xml)
		{
			// Uses the non-email form of the HTML output.
			return RenderToHtml(xml, false);
		}

		/// <summary>
		/// HTML for all sheets (in WPF frame).
		/// </summary>
		/// <param name="xml">xml</param>
		/// <param name="isEmailReceipt">is Receipt for Email</param>
		/// <returns>List</returns>
		public static List<string> RenderToHtml(string xml, bool isEmailReceipt)
		{
			var printer = new HtmlReceiptPrinter(isEmailReceipt);
			INode receiptDocument = XMLReceiptBuilder.Instance.SerializeDocument(xml);
			printer.Print(receiptDocument);
			// The page list is read after Print, so it holds whatever that call produced.
			return printer.HtmlPages;
		}

        /// <summary>
        /// Read Receipt Text
        /// </summary>
        /// <param name="input">Data to be Read</param>
        public static string ReadReceipt(string input)
        {
            string receiptText = input;
            // Input that already validates as XML needs no unpacking and is only cleaned.
            if (XmlHelper.ValidateXML(input))
            {
                return XmlHelper.CleanInvalidXmlChars(input);
            }

            try
            {
                if (ZipArchive.IsCompressed(input))
                {
                    string deCompressedText = ZipArchive.Decompress(input);
                    // An empty decompression result falls back to decrypting the original input
                    // and then decompressing it, the order WriteReceipt produces.
                    if (string.IsNullOrEmpty(deCompressedText))
                    {
                        receiptText = ZipArchive.Decompress(Cryptographer.Decrypt(receiptText));
                    }
                    else 
                    {
                        // Strips the marker before decryption; Replace removes every occurrence of
                        // it, not only the leading one.
                        if (deCompressedText.StartsWith("!=!enc!=!"))
                        {
                            deCompressedText = deCompressedText.Replace("!=!enc!=!", string.Empty);
                        }
						try
						{
							receiptText = Cryptographer.Decrypt(deCompressedText);
						}
						catch
						{
							// If the decompressed text will not decrypt, the original input is
							// retried in the decrypt-then-decompress order.
							receiptText = DecryptThenDecompressReceiptText(input);
						}
                    }
                }
                else
                {
                    // Input that is neither XML nor compressed is treated as WriteReceipt output:
                    // encrypted on the outside, compressed inside.
                    receiptText = DecryptThenDecompressReceiptText(input);                   
                }
            }
            catch (Exception ex)
            {                
                throw ex;
            }

            return XmlHelper.CleanInvalidXmlChars(receiptText);
        }

        /// <summary>
        /// Reverses WriteReceipt by decrypting the whole input and then decompressing the result;
        /// any failure is rethrown to the caller.
        /// </summary>
        private static string DecryptThenDecompressReceiptText(string input)
        {
            string receiptText = input;
            try
            {
                receiptText = ZipArchive.Decompress(Cryptographer.Decrypt(input));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return receiptText;            
        }

        /// <summary>
        /// Write Receipt Text
        /// </summary>
        /// <param name="xml">Data to be Write</param>
        public static string WriteReceipt(string xml)
        {
            // Compression comes before encryption, so a reader must decrypt first and decompress
            // second.
            return Cryptographer.Encrypt(ZipArchive.Compress(xml));
        }

        public static void PrintToOPOSPrinter(string printerName, string xmlString)
        {
            // Follows the same steps as PrintToWindowPrinter; only the printer class differs.
            var printer = new OposReceiptPrinter(printerName);
            INode receiptDocument = XMLReceiptBuilder.Instance.SerializeDocument(xmlString);
            printer.Print(receiptDocument);
        }

        public static void PrintToWindowPrinter(string printerName, string xmlString)
        {
            var printer = new WindowReceiptPrinter(printerName);
            INode receiptDocument = XMLReceiptBuilder.Instance.SerializeDocument(xmlString);
            printer.Print(receiptDocument);
        }
    }
}
