/*
 * Maps a configuration section onto typed properties: an application name, an editable flag, a
 * type string and a nested collection of module entries, each keyed by its integer number. Every
 * property reads and writes through the ConfigurationElement indexer under the name given in its
 * ConfigurationProperty attribute, so the two strings must match exactly. The collection creates a
 * ModuleElement for each module child the configuration system parses and keys it by Number.
 */
using System;
using System.Configuration;

namespace MELDADEX.APP.Admin.Core
{
    public sealed class ApplicationSection : ConfigurationSection
    {
        /// <summary>
        /// Name constant for callers; nothing in these classes reads it.
        /// </summary>
        public const string SECTION_NAME = "rrappApplication";
        /// <summary>
        /// Set only through the one-argument constructor and exposed read-only; it is not a
        /// configuration property, so it is never read from or written to the configuration file.
        /// </summary>
        private bool _detached;

        public ApplicationSection()
            :
            base()
        {
        }

        public ApplicationSection(bool detached)
        {
            _detached = detached;
        }

        public bool Detached
        {
            get { return _detached; }
        }

        /// <summary>
        /// Name of the application.
        /// </summary>
        [ConfigurationProperty("name")]
        public string Name
        {
            get
            {
                return (string)this["name"];
            }
            set
            {
                base["name"] = value;
            }
        }

        /// <summary>
        /// The application setting can be modified or not.
        /// </summary>
        [ConfigurationProperty("editable")]
        public bool Editable
        {
            get
            {
                return (bool)this["editable"];
            }
            set
            {
                base["editable"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of application setting writer.
        /// </summary>
        [ConfigurationProperty("type")]
        public string Type
        {
            get
            {
                return (string)this["type"];
            }
            set
            {
                base["type"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of modules.
        /// </summary>
        [ConfigurationProperty("modules")]
        public ModuleElementCollection Modules
        {
            get
            {
                return (ModuleElementCollection)this["modules"];
            }
            set
            {
                base["modules"] = value;
            }
        }
    }

    /// <summary>
    /// Represents the modules collection.
    /// </summary>
    [ConfigurationCollection(typeof(ModuleElement),
                            AddItemName = "module",
                            CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public sealed class ModuleElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Shared by every instance and left empty, so the collection declares no attributes of its
        /// own; its content is only its module child elements.
        /// </summary>
        private static ConfigurationPropertyCollection m_properties;

        /// <summary>
        /// Runs once before the type is first used, so Properties never returns null.
        /// </summary>
        static ModuleElementCollection()
        {
            m_properties = new ConfigurationPropertyCollection();
        }

        /// <summary>
        /// Represents the modules collection.
        /// </summary>
        public ModuleElementCollection()
            : 
            base()
        {
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return m_properties; }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means the children are plain entries named by ElementName below, with
                // no add, remove or clear directives.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return "module";
            }
        }

        /// <summary>
        /// The cast to object selects the key-based BaseGet overload, so number is a module's
        /// Number value, not a position; for example this[3] finds the module whose number is 3
        /// wherever it sits in the list.
        /// </summary>
        internal new ModuleElement this[int number]
        {
            get { return (ModuleElement)BaseGet((object)number); }
        }

        public void Add(ModuleElement element)
        {
            // The element's key comes from GetElementKey, so its Number must be set before it is
            // added.
            base.BaseAdd(element);
        }

        public new void Clear()
        {
            base.BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
           return new ModuleElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Number is the key, matching IsKey on ModuleElement.Number, and is what the indexer
            // and BaseAdd use to identify a module.
            return ((ModuleElement)element).Number;
        }
    }

    /// <summary>
    /// Represents a module.
    /// </summary>
    public sealed class ModuleElement : ConfigurationElement
    {
        /// <summary>
        /// The number of a module.
        /// </summary>
        [ConfigurationProperty("number", IsKey = true, IsRequired = true)]
        public int Number
        {
            get
            {
                // Number, Enabled and Type are marked required, so a module entry lacking any of
                // them makes loading the configuration fail.
                return (int)this["number"];
            }
            set
            {
                base["number"] = value;
            }
        }

        /// <summary>
        /// The name of a module.
        /// </summary>
        [ConfigurationProperty("name")]
        public string Name
        {
            get
            {
                return (string)this["name"];
            }
            set
            {
                base["name"] = value;
            }
        }

        /// <summary>
        /// The module is enabled or not.
        /// </summary>
        [ConfigurationProperty("enabled", IsRequired = true)]
        public bool Enabled
        {
            get
            {
                return (bool)this["enabled"];
            }
            set
            {
                base["enabled"] = value;
            }
        }

        /// <summary>
        /// The type of result to be shown in the UI of the module.
        /// </summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            get
            {
                return (string)this["type"];
            }
            set
            {
                base["type"] = value;
            }
        }
    }
}
