// Stand-in for the PerpetuumSoft report engine: the report manager, its report slots and data sources.
// A file report slot loads its template file and renders its manager's data sources into a document;
// the template's layout is not interpreted, the document lists the data, table by table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PerpetuumSoft.Reporting.Components
{
    public interface IReportSource
    {
        Document RenderDocument();
    }

    public class ObjectPointerCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public ObjectPointerCollection(string[] names, object[] values)
        {
            for (int i = 0; i < names.Length; i++)
                Add(names[i], values[i]);
        }

        public void Add(string name, object value)
        {
            items.Add(new KeyValuePair<string, object>(name, value));
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ReportSlotCollection : Collection<ReportSlot>
    {
        private readonly ReportManager manager;

        internal ReportSlotCollection(ReportManager manager)
        {
            this.manager = manager;
        }

        protected override void InsertItem(int index, ReportSlot item)
        {
            item.ReportManager = manager;
            base.InsertItem(index, item);
        }
    }

    public class ReportManager : Component
    {
        public ReportManager(IContainer container)
        {
            container?.Add(this);
            Reports = new ReportSlotCollection(this);
        }

        public ReportSlotCollection Reports { get; }

        public ObjectPointerCollection DataSources { get; set; } = new ObjectPointerCollection(new string[0], new object[0]);
    }

    public abstract class ReportSlot : Component, IReportSource
    {
        public ReportManager ReportManager { get; internal set; }

        public abstract Document RenderDocument();
    }

    public class FileReportSlot : ReportSlot
    {
        public FileReportSlot(IContainer container)
        {
            container?.Add(this);
        }

        public string FilePath { get; set; }

        /// <summary>
        /// Fails as the engine does when the template file cannot be read.
        /// </summary>
        public override Document RenderDocument()
        {
            // Unlike the real engine, which builds the report from this template, the stub throws
            // the bytes read away; the read only makes a missing or unreadable file fail with its
            // IO exception.
            File.ReadAllBytes(FilePath);
            var document = new Document(Path.GetFileNameWithoutExtension(FilePath));
            if (ReportManager != null)
            {
                foreach (KeyValuePair<string, object> source in ReportManager.DataSources)
                    Render(document, source.Key, source.Value);
            }
            return document;
        }

        private static void Render(Document document, string name, object value)
        {
            // The stub writes plain text lines where the real engine lays out the template. For
            // example, a DataTable named Items with columns Name and Qty and the row ("Tea", 2)
            // gives the lines "", "Items", "Name | Qty" and "Tea | 2".
            switch (value)
            {
                case null:
                    return;
                case DataSet dataSet:
                    foreach (DataTable table in dataSet.Tables)
                        Render(document, table.TableName, table);
                    return;
                case DataTable table:
                    document.Lines.Add(string.Empty);
                    document.Lines.Add(name);
                    document.Lines.Add(string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow row in table.Rows)
                        document.Lines.Add(string.Join(" | ", row.ItemArray.Select(Convert.ToString)));
                    return;
                case IEnumerable items when !(value is string):
                    document.Lines.Add(string.Empty);
                    document.Lines.Add(name);
                    foreach (object item in items)
                        document.Lines.Add(Describe(item));
                    return;
                default:
                    document.Lines.Add(string.Empty);
                    document.Lines.Add(name + ": " + Describe(value));
                    return;
            }
        }

        private static string Describe(object item)
        {
            if (item == null || item is string || item.GetType().IsPrimitive || item is decimal || item is DateTime)
                return Convert.ToString(item);
            return string.Join(" | ", item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + "=" + Convert.ToString(p.GetValue(item, null))));
        }
    }
}
