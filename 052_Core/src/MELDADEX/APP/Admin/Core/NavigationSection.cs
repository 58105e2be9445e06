using System.Configuration;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// Klasa sekcji konfiguracji modulu.
    /// </summary>
    public sealed class NavigationSection : ConfigurationSection
    {
        /// <summary>
        /// Nazwa sekcji.
        /// </summary>
        public const string SECTION_NAME = "RMHappNavigation";
        /// <summary>
        /// Flag informujacy czy modul ma byc uruchomiony w osobnym procesie.
        /// </summary>
        private bool required;

        /// <summary>
        /// The configuration system builds sections read from the file through this constructor, so
        /// Detached is always false for them.
        /// </summary>
        public NavigationSection()
        {
        }

        /// <summary>
        /// Konstruktor inicjujący <see cref="NavigationSection"/>.
        /// </summary>
        /// <param name="detached">FLag informujacy czy modul ma byc uruchomiony w osobnym procesie.</param>
        public NavigationSection(bool detached)
        {
            this.required = detached;
        }
        
        /// <summary>
        /// Flag informujacy czy modul ma byc uruchomiony w osobnym procesie.
        /// </summary>
        public bool Detached
        {
            // Detached is not a configuration property, so it is never read from or saved to the
            // configuration file.
            get { return this.required; }
        }

        /// <summary>
        /// Indeks grupy w ktorej jest modul w nawigacji.
        /// </summary>
        [ConfigurationProperty("order")]
        public int Order
        {
            // Without a DefaultValue, a missing "order" attribute reads as 0.
            get { return (int)this["order"]; }
            set { this["order"] = value; }
        }

        /// <summary>
        /// Miejsce modulu w jednolitej liscie modulow w nawigacji.
        /// </summary>
        [ConfigurationProperty("tab")]
        public int Tab
        {
            get { return (int)this["tab"]; }
            set { this["tab"] = value; }
        }

        /// <summary>
        /// Menu w nawigacji -> podmodul.
        /// </summary>
        [ConfigurationProperty("menus")]
        public MenuElementCollection Menus
        {
            get { return (MenuElementCollection)this["menus"]; }
            set { this["menus"] = value; }
        } 
    }

    /// <summary>
    /// Element konfiguracji reprezentujacy kolekcje menu modulu.
    /// </summary>
    [ConfigurationCollection(typeof(MenuElement), AddItemName = "menu", CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public sealed class MenuElementCollection : ConfigurationElementCollection
    {
        private static ConfigurationPropertyCollection collprop;

        static MenuElementCollection()
        {
            collprop = new ConfigurationPropertyCollection();
        }

        /// <summary>
        /// Standardowy konstruktor inicjujący <see cref="MenuElementCollection"/>.
        /// </summary>
        public MenuElementCollection()
        {
        }

        /// <summary>
        /// The collection declares no attributes of its own; it holds only "menu" child elements.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            get { return collprop; }
        }

        /// <summary>
        /// BasicMap means the children are listed directly as "menu" elements, with no add, remove
        /// or clear tags.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>
        /// This must match AddItemName in the ConfigurationCollection attribute, or the "menu"
        /// children will not be recognised.
        /// </summary>
        protected override string ElementName
        {
            get { return "menu"; }
        }

        /// <summary>
        /// Pobiera ustawienia menu o podanym numerze.
        /// </summary>
        /// <param name="number">Numer ustawien menu do pobrania.</param>
        /// <returns>Ustawienia menu odpowiadajace numerowi.</returns>
        public MenuElement this[int number]
        {
            // The lookup is by the menu's Number key, not by position. The boxed int matches the
            // key from GetElementKey, and a missing number gives null.
            get { return (MenuElement)BaseGet((object)number); }
        }

        /// <summary>
        /// Dodaje element do kolekcji.
        /// </summary>
        /// <param name="element">Ustawienia menu</param>
        public void Add(MenuElement element)
        {
            BaseAdd(element);
        }

        /// <summary>
        /// Czysci kolekcje.
        /// </summary>
        public void Clear()
        {
            BaseClear();
        }

        protected override System.Configuration.ConfigurationElement CreateNewElement()
        {
            return new MenuElement();
        }

        protected override object GetElementKey(System.Configuration.ConfigurationElement element)
        {
            // Number is required, so a "menu" element without a "number" attribute fails to load.
            return ((MenuElement)element).Number;
        }
    }

    /// <summary>
    /// Element konfiguracji reprezentujący menu modułu.
    /// </summary>
    public sealed class MenuElement : ConfigurationElement
    {
        /// <summary>
        /// Numer submodulu modulu.
        /// </summary>
        [ConfigurationProperty("number", IsKey = true, IsRequired = true)]
        public int Number
        {
            get { return (int)this["number"]; }
            set { this["number"] = value; }
        }

        /// <summary>
        /// Nazwa submodulu modulu.
        /// </summary>
        [ConfigurationProperty("title")]
        public string Title
        {
            get { return (string)this["title"]; }
            set { this["title"] = value; }
        }

        /// <summary>
        /// Indeks grupy w ktorej jest modul w nawigacji.
        /// </summary>
        [ConfigurationProperty("order")]
        public int Order
        {
            get { return (int)this["order"]; }
            set { this["order"] = value; }
        }

        /// <summary>
        /// Miejsce modulu w jednolitej liscie modulow w nawigacji.
        /// </summary>
        [ConfigurationProperty("tab")]
        public int Tab
        {
            get { return (int)this["tab"]; }
            set { this["tab"] = value; }
        }
    }
}
