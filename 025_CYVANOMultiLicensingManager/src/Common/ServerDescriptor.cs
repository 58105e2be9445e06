using System;
using MELDADEX.APP.Common;

namespace CYVANO.MultiLicensingManager.Common
{
    #region ServerDescriptor
    /// <summary>
    /// Descrittore del server in uso.
    /// </summary>
    [Serializable]
    public class ServerDescriptor
    {
        /// <summary>
        /// Descrittore di contesto.
        /// </summary>
        private ContextDescriptor _contex;

        /// <summary>
        /// Descrittore di login.
        /// </summary>
        private LoginDescriptor _login;

        /// <summary>
        /// Descrittori dei moduli installabili.
        /// </summary>
        private ModuleDescriptor[] _modules;

        /// <summary>
        /// Descrittori di licenza.
        /// </summary>
        private LicenseDescriptor[] _licenses;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="contex">Descrittore di contesto.</param>
        /// <param name="login">Descrittore di login.</param>
        /// <param name="modules">Descrittori dei moduli installabili.</param>
        public ServerDescriptor(ContextDescriptor contex, LoginDescriptor login, ModuleDescriptor[] modules)
        {
            // Context and login are required; modules may be null.
            if (contex == null)
            {
                throw new ArgumentNullException("contex");
            }
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }
            _contex = contex;
            _login = login;
            // The modules array is kept by reference, not copied.
            _modules = modules;
            // Licenses always start null and this class has no way to set them, so callers must
            // expect null.
            _licenses = null;
        }

        /// <summary>
        /// Descrittore di contesto.
        /// </summary>
        public ContextDescriptor Contex
        {
            get { return _contex; }
        }

        /// <summary>
        /// Descrittore di login.
        /// </summary>
        public LoginDescriptor Login
        {
            get { return _login; }
        }

        /// <summary>
        /// Descrittori dei moduli installabili.
        /// </summary>
        public ModuleDescriptor[] Modules
        {
            get { return _modules; }
        }

        /// <summary>
        /// Descrittori di licenza.
        /// </summary>
        public LicenseDescriptor[] Licenses
        {
            get { return _licenses; }
        }
    }
    #endregion
}
