using System;

namespace CYVANO.MultiLicensingManager.Common
{
    #region LoginDescriptor
    /// <summary>
    /// Descrittore di identità in uso.
    /// </summary>
    [Serializable]
    public class LoginDescriptor
    {
        /// <summary>
        /// Identificazione numerica del login.
        /// </summary>
        private int _number;

        /// <summary>
        /// Nome del login.
        /// </summary>
        private string _name;

        /// <summary>
        /// Privilegi.
        /// </summary>
        private int _privileges;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="number">Identificazione numerica del login.</param>
        /// <param name="name">Nome del login.</param>
        /// <param name="privileges">Privilegi.</param>
        public LoginDescriptor(int number, string name, int privileges)
        {
            // Values are stored as given and never change afterwards; no checks are made.
            _number = number;
            _name = name;
            // Privileges is kept as a raw integer; its meaning is left to callers.
            _privileges = privileges;
        }

        /// <summary>
        /// Identificazione numerica del login.
        /// </summary>
        public int Number
        {
            get { return _number; }
        }

        /// <summary>
        /// Nome del login.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Privilegi.
        /// </summary>
        public int Privileges
        {
            get { return _privileges; }
        }
    }
    #endregion	
}
