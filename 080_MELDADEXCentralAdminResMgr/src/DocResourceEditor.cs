using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;

namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// A set of resources being translated into one culture: the neutral .resx files of a folder
    /// (the one chosen first), each as rows of key, neutral value and new value. The new values are
    /// kept in &lt;name&gt;.&lt;culture&gt;.resx beside the neutral file, and exported as compiled
    /// &lt;name&gt;.&lt;culture&gt;.resources files that satellite assemblies are built from.
    /// </summary>
    public class DocResourceEditor
    {
        public const string COL_KEY = "KeyName";
        public const string COL_VALUE = "ValueData";
        public const string COL_NEW = "NewValues";

        /// <summary>
        /// One resource of the set.
        /// </summary>
        public class Resource
        {
            public Resource(string fileName, DataTable data)
            {
                FileName = fileName;
                Data = data;
            }

            /// <summary>
            /// The resource's name: its neutral file name without the extension.
            /// </summary>
            public string FileName { get; }

            public DataTable Data { get; }
        }

        private DocResourceEditor(string folder, string culture)
        {
            SourceFilePath = folder;
            Culture = culture;
            Resources = new List<Resource>();
        }

        public string SourceFilePath { get; }

        public string Culture { get; }

        public List<Resource> Resources { get; }

        public bool IsDirty { get; set; }

        /// <summary>
        /// Loads the chosen neutral .resx file and the other neutral ones beside it, with their
        /// values in the culture; null when the file is not there or no culture is given.
        /// </summary>
        public static DocResourceEditor LoadResource(string resourceFileName, string cultureName)
        {
            if (string.IsNullOrEmpty(resourceFileName) || string.IsNullOrEmpty(cultureName) || !File.Exists(resourceFileName)) return null;
            string folder = Path.GetDirectoryName(Path.GetFullPath(resourceFileName));
            var doc = new DocResourceEditor(folder, cultureName);
            var files = new List<string> { Path.GetFullPath(resourceFileName) };
            files.AddRange(Directory.GetFiles(folder, "*.resx").Select(Path.GetFullPath)
                .Where(f => IsNeutral(f) && !files.Contains(f)).OrderBy(f => f, StringComparer.OrdinalIgnoreCase));
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var table = new DataTable(name);
                table.Columns.Add(COL_KEY, typeof(string));
                table.Columns.Add(COL_VALUE, typeof(string));
                table.Columns.Add(COL_NEW, typeof(string));
                Dictionary<string, string> translated = ReadStrings(doc.CulturePath(name));
                foreach (KeyValuePair<string, string> entry in ReadStrings(file))
                {
                    string value;
                    translated.TryGetValue(entry.Key, out value);
                    table.Rows.Add(entry.Key, entry.Value, value);
                }
                table.AcceptChanges();
                doc.Resources.Add(new Resource(name, table));
            }
            return doc;
        }

        /// <summary>
        /// Writes the new values of each resource into its culture's .resx file; rows without a new
        /// value are left out.
        /// </summary>
        public static void SaveChangesToFile(DocResourceEditor doc)
        {
            foreach (Resource res in doc.Resources)
            {
                using (var writer = new ResXResourceWriter(doc.CulturePath(res.FileName)))
                {
                    foreach (var entry in NewValues(res)) writer.AddResource(entry.Key, entry.Value);
                }
            }
            doc.IsDirty = false;
        }

        /// <summary>
        /// Writes each resource's new values as a compiled .resources file of the culture in the
        /// folder.
        /// </summary>
        public static void ExportResourceData(DocResourceEditor doc, string folder)
        {
            Directory.CreateDirectory(folder);
            foreach (Resource res in doc.Resources)
            {
                string path = Path.Combine(folder, string.Format("{0}.{1}.resources", res.FileName, doc.Culture));
                using (var writer = new ResourceWriter(path))
                {
                    foreach (var entry in NewValues(res)) writer.AddResource(entry.Key, entry.Value);
                }
            }
        }

        private string CulturePath(string name)
        {
            return Path.Combine(SourceFilePath, string.Format("{0}.{1}.resx", name, Culture));
        }

        private static IEnumerable<KeyValuePair<string, string>> NewValues(Resource res)
        {
            foreach (DataRow row in res.Data.Rows)
            {
                string value = row[COL_NEW] as string;
                if (!string.IsNullOrEmpty(value)) yield return new KeyValuePair<string, string>((string)row[COL_KEY], value);
            }
        }

        private static Dictionary<string, string> ReadStrings(string file)
        {
            var values = new Dictionary<string, string>();
            if (!File.Exists(file)) return values;
            using (var reader = new ResXResourceReader(file))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    string value = entry.Value as string;
                    if (value != null) values[(string)entry.Key] = value;
                }
            }
            return values;
        }

        /// <summary>
        /// "AppResource.resx" is neutral; "AppResource.de-DE.resx" is a culture's.
        /// </summary>
        private static bool IsNeutral(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            int dot = name.LastIndexOf('.');
            if (dot < 0) return true;
            try
            {
                return System.Globalization.CultureInfo.GetCultureInfo(name.Substring(dot + 1)) == null;
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                return true;
            }
        }
    }
}
