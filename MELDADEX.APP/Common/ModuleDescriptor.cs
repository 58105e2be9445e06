using System;

namespace MELDADEX.APP.Common
{
    #region ModuleDescriptor
    /// <summary>
    /// Descrittore di prodotto (modulo o assistant).
    /// </summary>
    [Serializable]
    public class ModuleDescriptor
    {
        /// <summary>
        /// Numero di identificazione del prodotto.
        /// </summary>
        private int _number;

        /// <summary>
        /// Chiave di ricerca.
        /// </summary>
        private int _key;

        /// <summary>
        /// Titolo del prodotto.
        /// </summary>
        private string _title;

        /// <summary>
        /// Versione.
        /// </summary>
        private Version _version;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="number">Numero di identificazione del prodotto.</param>
        /// <param name="title">Titolo del prodotto.</param>
        /// <param name="version">Versione.</param>
        public ModuleDescriptor(int number, string title, Version version)
        {
            // Fields are set only by the constructors and have no setters, so an instance does not
            // change after creation.
            _number = number;
            // Without an explicit key, the search key equals the product number.
            _key = number;
            _title = title;
            // Title and version are stored as given, null included.
            _version = version;
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="number">Numero di identificazione del prodotto.</param>
        /// <param name="title">Titolo del prodotto.</param>
        /// <param name="version">Versione.</param>
        /// <param name="key">Chiave di ricerca.</param>
        public ModuleDescriptor(int number, string title, Version version, int key)
        {
            _number = number;
            // Here the key is taken as given and can differ from the number.
            _key = key;
            _title = title;
            _version = version;
        }

        /// <summary>
        /// Numero di identificazione del prodotto.
        /// </summary>
        public int Number
        {
            get { return _number; }
        }

        /// <summary>
        /// Numero di identificazione dell'applicazione utilizzata per la ricerca licenze.
        /// </summary>
        public int Key
        {
            get { return _key; }
        }


        /// <summary>
        /// Titolo del prodotto.
        /// </summary>
        public string Title
        {
            get { return _title; }
        }

        /// <summary>
        /// Versione.
        /// </summary>
        public Version Version
        {
            get { return _version; }
        }
    }
    #endregion	
}
