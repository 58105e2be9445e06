using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MELDADEX.Communication.Core.Models.Field;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    /// <summary>
    /// The rule for one table of a rule file: the fields a job of it carries. A rule file is
    /// &lt;rules&gt;&lt;jobs&gt;&lt;job tablename="T" [name="N"] [model="TypeName"]&gt;&lt;field name="F"
    /// type="sqltype" [foreigntable="T2" [fetch="Column"]] [issynckey="true"] [mandatory="true"] [default="V"]
    /// [ignoreforupdate="true"]/&gt;...&lt;/job&gt;&lt;/jobs&gt;&lt;/rules&gt;. The field named SyncGuid is the sync
    /// key unless another is marked; a field with a foreign table carries the sync key of the row
    /// whose column fetch (ID by default) holds its value. A job element inside a job is a linked job: its rows are those whose
    /// column link holds the parent row's parentfield (ID by default). A job takes the parameters
    /// of the named model type, else those of the first parameter's type. A rule file is a path
    /// (backslashes taken as separators) or "pack:\Assembly;path\File.xml", a resource of that
    /// assembly.
    /// </summary>
    public class JobTemplate
    {
        public const string SyncKeyField = "SyncGuid";

        public string Name { get; set; }

        public string Table { get; set; }

        public string Model { get; set; }

        /// <summary>
        /// For a linked job: its column that holds the parent row's ParentField.
        /// </summary>
        public string Link { get; set; }

        public string ParentField { get; set; } = "ID";

        public FieldCollection Fields { get; set; } = new FieldCollection();

        public ForeignFieldCollection ForeignFields { get; set; } = new ForeignFieldCollection();

        public JobTemplateCollection LinkedJobs { get; set; } = new JobTemplateCollection();

        public static JobTemplateCollection Load(string ruleFile)
        {
            var root = LoadDocument(ruleFile).Root;
            if (root == null)
                return new JobTemplateCollection();
            return new JobTemplateCollection(root.Elements("jobs").Elements("job").Select(Parse));
        }

        public bool Takes(object parameter, object firstParameter)
        {
            if (parameter == null)
                return false;
            return string.IsNullOrEmpty(Model)
                ? firstParameter != null && parameter.GetType() == firstParameter.GetType()
                : parameter.GetType().Name == Model;
        }

        private static JobTemplate Parse(XElement job)
        {
            var template = new JobTemplate
            {
                Table = (string)job.Attribute("tablename"),
                Name = (string)job.Attribute("name") ?? (string)job.Attribute("tablename"),
                Model = (string)job.Attribute("model"),
                Link = (string)job.Attribute("link"),
                ParentField = (string)job.Attribute("parentfield") ?? "ID",
                LinkedJobs = new JobTemplateCollection(job.Elements("job").Select(Parse))
            };
            var marked = job.Elements("field").Any(f => (bool?)f.Attribute("issynckey") == true);
            foreach (var element in job.Elements("field"))
            {
                var foreignTable = (string)element.Attribute("foreigntable");
                var field = string.IsNullOrEmpty(foreignTable) ? new Field.Field() : new ForeignField { ReferenceTable = foreignTable, ReferenceReturn = (string)element.Attribute("fetch") ?? "ID" };
                field.Name = (string)element.Attribute("name");
                field.Type = Field.Field.ParseType((string)element.Attribute("type"));
                field.IsMandatory = (bool?)element.Attribute("mandatory") ?? false;
                field.DefaultValue = (string)element.Attribute("default");
                field.IgnoreForUpdate = (bool?)element.Attribute("ignoreforupdate") ?? false;
                field.IsSyncKey = marked ? (bool?)element.Attribute("issynckey") == true : string.Equals(field.Name, SyncKeyField, StringComparison.OrdinalIgnoreCase);
                if (field is ForeignField foreignField)
                    template.ForeignFields.Add(foreignField);
                else
                    template.Fields.Add(field);
            }
            return template;
        }

        private static XDocument LoadDocument(string ruleFile)
        {
            if (!ruleFile.StartsWith("pack:", StringComparison.OrdinalIgnoreCase))
                return XDocument.Load(ruleFile.Replace('\\', Path.DirectorySeparatorChar));
            var parts = ruleFile.Substring(5).TrimStart('\\', '/').Split(new[] { ';' }, 2);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0]) ?? Assembly.Load(parts[0]);
            var path = parts[1].Replace("component/", string.Empty).Replace('\\', '.').Replace('/', '.').TrimStart('.');
            var resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(path, StringComparison.OrdinalIgnoreCase))
                ?? throw new FileNotFoundException($"No resource {path} in {assembly.GetName().Name}.", ruleFile);
            using (var stream = assembly.GetManifestResourceStream(resource))
                return XDocument.Load(stream);
        }
    }
}
