using System;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using System.IO;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// Wraps one ConfigFile and maps IConfigSection types to named sections by their Name
    /// attribute.
    /// </summary>
    public sealed class ApplicationConfig
    {
        private ConfigFile _file;


        #region CONSTRUCTION & DESTRUCTION

        /// <summary>
        /// Constructs configuration object.
        /// </summary>
        public ApplicationConfig(string fileName)
        {
            _file = new ConfigFile(fileName);
        }

        #endregion

        #region PROPERTIES

        public ConfigFile File
        {
            get { return _file; }
        }

        #endregion
        
        #region METHODS

        /// <summary>
        /// Opens the file. File must be exist.
        /// </summary>
        public bool Open()
        {
            return _file.Open();
        }


        /// <summary>
        /// Creates the file if don't exists.
        /// </summary>
        public bool Create()
        {
            return _file.Create();
        }


        /// <summary>
        /// Update all changes to configuration file.
        /// </summary>
        public void Update()
        {
            _file.Update();
        }



        /// <summary>
        /// Reads from data store section named T and with safe handling of exceptions.
        /// </summary>
        public T ReadSafe<T>() where T : IConfigSection, new()
        {
            // The section is created before the read, so the caller always gets an object, with
            // defaults where reading failed.
            var section = new T();
            try
            {
                var name = GetSectionName(typeof(T));
                var data = _file.Read(name);
                if (!string.IsNullOrEmpty(data))
                {
                    section.Decode(data);
                }                
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            return section;
        }


        /// <summary>
        /// Reads from data store section named T.
        /// </summary>
        public T Read<T>() where T : IConfigSection, new()
        {
            var name = GetSectionName(typeof(T));
            var data = _file.Read(name);
            // Returns default(T) when the section is absent or empty; unlike ReadSafe, exceptions
            // from the read or Decode reach the caller.
            if(string.IsNullOrEmpty(data))
            {
                return default(T);
            }
            var section = new T();
            section.Decode(data);
            return section;
        }


        /// <summary>
        /// Writes section to data store.
        /// </summary>
        public void Write(IConfigSection section)
        {
            if (section == null) throw new ArgumentNullException("section");
            var data = section.Encode();
            // An empty encoding removes the section instead of writing an empty one.
            if (string.IsNullOrEmpty(data))
            {
                _file.Remove(GetSectionName(section.GetType()));
            }
            else
            {
                _file.Write(data);
            }
        }


        /// <summary>
        /// Returns section name according by attribute.
        /// </summary>
        private static string GetSectionName(Type type)
        {
            var attrs = type.GetCustomAttributes(typeof(NameAttribute), false);
            // Without the attribute the class name is used; rrConfigDatabase, for example, maps to
            // "database" through its attribute.
            if (attrs.GetLength(0) == 0) return type.Name;
            return ((NameAttribute)attrs[0]).Name;
        }
        #endregion

        #region STATIC METHODS

        public static string ResolveFileName(string exeFileName)
        {
            if (string.IsNullOrEmpty(exeFileName))
            {
                throw new ArgumentNullException("exeFileName");
            }
            var fileName = Path.ChangeExtension(exeFileName, "config");

            var pfpath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            var sapath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Only paths under Program Files are redirected; for example, "C:\Program
            // Files\App\POS.exe" becomes CommonApplicationData\SelneRia\POS.config, while other
            // paths just get the .config extension.
            if (fileName.StartsWith(pfpath))
            {
                return Path.Combine(sapath, "SelneRia", fileName.Substring(fileName.LastIndexOf("\\") + 1));
            }
            return fileName;
        }

        public static ApplicationConfig Create(string exeFileName)
        {
            var cfg = new ApplicationConfig(ResolveFileName(exeFileName));

            // The result of Open is ignored, and a missing file is not created here.
            cfg.Open();
            return cfg;
        }

        #endregion
    }
}
