using System;

namespace CYVANO.MultiLicensingManager.Common
{
    #region ContextDescriptor
    /// <summary>
    /// Descrittore di contesto del server in uso.
    /// </summary>
    [Serializable]
    public class ContextDescriptor
    {
        /// <summary>
        /// Identificazione numerica del server.
        /// </summary>
        private int _number;

        /// <summary>
        /// Titolo del server.
        /// </summary>
        private string _title;

        /// <summary>
        /// Chiave di identificazione del server.
        /// </summary>
        private string _key;

        /// <summary>
        /// Type
        /// </summary>
        private ContextTypeEnum _type;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="number">Identificazione numerica del server.</param>
        /// <param name="title">Titolo del server.</param>
        /// <param name="type">Tipo di server</param>
        /// <param name="key">Chiave di identificazione del server.</param>
        public ContextDescriptor(int number, string title, ContextTypeEnum type, string key)
        {
            // Set once and never changed; no argument is checked, so title and key may be null.
            _number = number;
            _title = title;
            _type = type;
            _key = key;
        }

        /// <summary>
        /// Identificazione numerica del server.
        /// </summary>
        public int Number
        {
            get { return _number; }
        }

        /// <summary>
        /// Titolo del server.
        /// </summary>
        public string Title
        {
            get { return _title; }
        }

        /// <summary>
        /// Chiave di ricerca nel database.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Tipo di server
        /// </summary>
        public ContextTypeEnum Type
        {
            // The server type is returned as stored; no value is validated.
            get { return _type; }
        }
    }
    #endregion
}
