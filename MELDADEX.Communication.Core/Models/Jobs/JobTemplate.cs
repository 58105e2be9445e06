using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    /// <summary>
    /// The rule for one table of a rule file: the fields a job of it carries. A rule file is
    /// &lt;rules&gt;&lt;jobs&gt;&lt;job tablename="T" [model="TypeName"]&gt;&lt;field name="F" type="sqltype"
    /// [foreigntable="T2"]/&gt;...&lt;/job&gt;&lt;/jobs&gt;&lt;/rules&gt;. The field named SyncGuid is the sync key; a
    /// field with a foreign table carries the sync key of the row its value names. A job takes the
    /// parameters of the named model type, else those of the first parameter's type.
    /// </summary>
    public class JobTemplate
    {
        public const string SyncKeyField = "SyncGuid";

        public string Table { get; set; }

        public string Model { get; set; }

        public List<FieldTemplate> Fields { get; set; } = new List<FieldTemplate>();

        public static IList<JobTemplate> Load(string ruleFile)
        {
            var root = XDocument.Load(ruleFile).Root;
            if (root == null)
                return new List<JobTemplate>();
            return root.Elements("jobs").Elements("job").Select(job => new JobTemplate
            {
                Table = (string)job.Attribute("tablename"),
                Model = (string)job.Attribute("model"),
                Fields = job.Elements("field").Select(field => new FieldTemplate
                {
                    Name = (string)field.Attribute("name"),
                    Type = (string)field.Attribute("type"),
                    ForeignTable = (string)field.Attribute("foreigntable")
                }).ToList()
            }).ToList();
        }

        public bool Takes(object parameter, object firstParameter)
        {
            if (parameter == null)
                return false;
            return string.IsNullOrEmpty(Model)
                ? firstParameter != null && parameter.GetType() == firstParameter.GetType()
                : parameter.GetType().Name == Model;
        }

        /// <summary>
        /// One field of a job template.
        /// </summary>
        public class FieldTemplate
        {
            public string Name { get; set; }

            public string Type { get; set; }

            public string ForeignTable { get; set; }

            public bool IsSyncKey => string.Equals(Name, SyncKeyField, StringComparison.OrdinalIgnoreCase);
        }
    }
}
