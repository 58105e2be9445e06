/*
 * Appends one line per call to a named file, creating the folder first if needed; a null message
 * writes an empty line.
 */
using System;
using System.IO;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
	public class FileLogger
	{
		static private FileLogger instance;
		static public FileLogger Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new FileLogger();
				}

				return instance;
			}
		}

		public void Log(string folderPath, string fileName, string message)
		{
			if (!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}

			string filePath = Path.Combine(folderPath, fileName);

			// Only the write is guarded: a failure creating the folder propagates to the caller,
			// while write failures go to the console.
			try
			{
				// Append to the File
				using (StreamWriter writer = new StreamWriter(filePath, true)) // 'true' means append mode
				{
					writer.WriteLine(message ?? string.Empty);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error logging message: " + ex.Message);
			}
		}
	}
}
