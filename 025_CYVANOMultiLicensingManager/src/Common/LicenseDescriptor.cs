using System;

using MELDADEX.ProdLicense.Rules;

namespace CYVANO.MultiLicensingManager.Common
{
    #region LicenseDescriptor
    /// <summary>
    /// Descrittore di licenza.
    /// </summary>
    [Serializable]
    public class LicenseDescriptor
    {
        /// <summary>
        /// Numero di identificazione del prodotto.
        /// </summary>
        private int _number;

        /// <summary>
        /// Validità della licenza.
        /// </summary>
        private bool _valid;

        /// <summary>
        /// Scadenza della licenza (senza valore nel caso di licenza a vita).
        /// </summary>
        private DateTime? _expireDate;

        /// <summary>
        /// Versione della licenza.
        /// </summary>
        private decimal _version;

        /// <summary>
        /// Variabile estesa di stato.
        /// </summary>
        private byte _extdata;

        /// <summary>
        /// Costruttore.
        /// </summary>
        public LicenseDescriptor(int number, EnumLicenseMode licenseMode, DateTime? expireDate, decimal version, byte extdata)
        {
            _number = number;
            _licenseMode = licenseMode;
            _version = version;
            _extdata = extdata;

            // Dates in year 3000 or later are dropped and treated as no expiry: 3000-01-01 gives a
            // null ExpireDate.
            if (expireDate.HasValue)
            {
                // evita che data estratta possa bloccare il programma nel futuro (anno 3000)
                if (expireDate.Value.Year < 3000)
                    _expireDate = expireDate;
            }
        }

        /// <summary>
        /// Nome del prodotto.
        /// </summary>
        string _moduleName;

        /// <summary>
        /// Stato della licenza.
        /// </summary>
        EnumLicenseMode _licenseMode;

        /// <summary>
        /// Tipo di licenza.
        /// </summary>
        EnumLicenseType _LicType;

        /// <summary>
        /// Codice del reason di insuccesso della licenza.
        /// </summary>
        int _failReason;

        /// <summary>
        /// Codice della licenza.
        /// </summary>
        string _code;

        /// <summary>
        /// Goes through the short constructor first, so the year-3000 rule still applies to the
        /// date.
        /// </summary>
        public LicenseDescriptor(int number, string name, string prodCode, EnumLicenseMode licenseMode, DateTime? expireDate, decimal version, byte extdata, EnumLicenseType LicType, int FailReason, string Code)
            : this(number, licenseMode, expireDate, version, extdata)
        {
            _prodCode = prodCode;
            _moduleName = name;
            _LicType = LicType;
            _failReason = FailReason;
            _code = Code;
        }

        /// <summary>
        /// Nome del prodotto.
        /// </summary>
        public string Name
        {
            get { return _moduleName; }
        }

        /// <summary>
        /// Numero di identificazione dell'applicazione.
        /// </summary>
        public int Number
        {
            get { return _number; }
        }

        /// <summary>
        /// Product code.
        /// </summary>
        private string _prodCode;

        /// <summary>
        /// Product code.
        /// </summary>
        public string ProductCode
        {
            get { return _prodCode; }
        }

        /// <summary>
        /// Validità della licenza.
        /// </summary>
        public bool Valid
        {
            // Depends only on the license mode: Modified and OK count as valid, and the expiry
            // date is not checked here.
            get { return (_licenseMode == EnumLicenseMode.Modified || _licenseMode == EnumLicenseMode.OK); }
        }

        /// <summary>
        /// Modalità di stato della licenza.
        /// </summary>
        public EnumLicenseMode LicenseMode
        {
            get { return _licenseMode; }
        }

        /// <summary>
        /// Scadenza della licenza (nel caso di libera installazione senza limiti exp = MinValue).
        /// </summary>
        public DateTime? ExpireDate
        {
            get { return _expireDate; }
        }

        /// <summary>
        /// Versione della licenza.
        /// </summary>
        public decimal Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Variabile estesa di stato.
        /// </summary>
        public byte ExtData
        {
            get { return _extdata; }
            // ExtData is the only value settable from outside, apart from Reset.
            set { _extdata = value; }
        }

        /// <summary>
        /// Stato della licenza.
        /// </summary>
        public EnumLicenseCaption Status
        {
            get
            {
                EnumLicenseCaption caption = EnumLicenseCaption.UnInstalled;
                // With a date, only the date decides. Days truncates toward zero: expiry at 10:00
                // checked at 18:00 the same day gives 0 and Licensed; 32 hours later gives -1 and
                // Expired.
                if (this.ExpireDate != null)
                {
                    if ((this.ExpireDate.Value - DateTime.Now).Days >= 0)
                        caption = EnumLicenseCaption.Licensed;
                    else
                        caption = EnumLicenseCaption.Expired;
                }
                else
                {
                    // Without a date, only free use in OK mode is Licensed; fail reason 1 shows
                    // Modified, any other UnInstalled.
                    if (this.LicType == EnumLicenseType.FreeUse && this.LicenseMode == EnumLicenseMode.OK)
                        caption = EnumLicenseCaption.Licensed;
                    else
                    {
                        if (this._failReason == 1)
                            caption = EnumLicenseCaption.Modified;
                        else
                            caption = EnumLicenseCaption.UnInstalled;
                    }
                }

                return caption;
            }
        }

        /// <summary>
        /// Codice del reason di insuccesso della licenza.
        /// </summary>
        public int FailReason
        {
            get { return _failReason; }
        }

        /// <summary>
        /// Codice della licenza.
        /// </summary>
        public string Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Azione proposta in base allo stato della licenza:
        /// 
        /// 0 - Registrare		(libero, modificato)
        /// 1 - Attivare / Rinnovare	(attivabile, scaduto)
        /// 9 - ok			(installato)
        /// 
        /// </summary>
        public byte Action
        {
            get
            {
                // Unlike Status, an invalid mode gives 0 even with a future date, and a Modified
                // license gives 0 before the date is looked at.
                if (this.Valid)
                {
                    if (this.LicenseMode == EnumLicenseMode.Modified)
                    {
                        return 0;		// LIBERO (MOD)
                    }

                    if (this.ExpireDate != null)
                    {
                        // Same day rule as Status: up to 24 hours past expiry still returns 9.
                        if ((this.ExpireDate.Value - DateTime.Now).Days >= 0)
                            return 9;	// INSTALLATO
                        else
                            return 1;	// SCADUTO
                    }
                    else
                    {
                        // no scadenza - licenza libera
                        if (this.LicType == EnumLicenseType.FreeUse && this.LicenseMode == EnumLicenseMode.OK)
                            return 9;	// INSTALLATO
                        else
                            return 0;	// LIBERO
                    }
                }
                else
                {
                    return 0;		// LIBERO
                }
            }
        }

        /// <summary>
        /// Inizializza la licenza.
        /// </summary>
        public void Reset(DateTime? expDate = null)
        {
            // Mode follows the date alone: null gives Null and not valid, a date gives OK and
            // valid. The year-3000 rule is not applied, and type and fail reason are kept.
            _expireDate = expDate;
            _valid = expDate.HasValue;
            if (expDate == null)
            {
                _licenseMode = EnumLicenseMode.Null;
            }
            else
            {
                _licenseMode = EnumLicenseMode.OK;
            }
        }

        /// <summary>
        /// Tipo di licenza.
        /// </summary>
        public EnumLicenseType LicType
        {
            get { return _LicType; }
        }
    }
    #endregion
}
