/*
 * Persists named values as files in the application's machine-wide isolated storage, one file per
 * name. The string overloads store and return raw text. The generic overloads store JSON via
 * Newtonsoft.Json and deserialize it on read, so a value must be read with the kind of overload
 * that wrote it. All instances share one static store opened by the first constructor, and I/O or
 * JSON failures are logged, not thrown.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace SelneRia.POS.Core.Shared.Service.LocalStorage
{
    public class LocalStorageProvider : ILocalStorageProvider, Services.IService
    {
        /// <summary>
        /// Static, so it is opened once per process and shared by all providers; if opening fails
        /// it stays null and the next constructor tries again.
        /// </summary>
        private static IsolatedStorageFile isolatedStorage;

        public LocalStorageProvider()
        {
            try
            {
                if (isolatedStorage == null){
                isolatedStorage = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForApplication(); }
            }
            catch (Exception ex)
            {
                Logging.Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Запись в хранилище
        /// </summary>
        /// <param name="varName">Имя переменной</param>
        /// <param name="varValue">Строковое значение переменной</param>
        public void WriteStorage(string varName, string varValue)
        {
            try
            {
                // FileMode.Create replaces any earlier file of the same name, so the last write
                // wins.
                using (var myfile = new StreamWriter(new System.IO.IsolatedStorage.IsolatedStorageFileStream(varName, FileMode.Create, isolatedStorage)))
                {
                    myfile.Write(varValue);
                    myfile.Flush();
                    myfile.Close();
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Запись в хранилище. Работает с любыми типами.
        /// </summary>
        /// <typeparam name="T">Принимаемый типа переменной</typeparam>
        /// <param name="varName">Имя переменной</param>
        /// <param name="varValue">Принимаемое значение переменной любого типа</param>
        public void WriteStorage<T>(string varName, T varValue)
        {
            try
            {
                // A call such as WriteStorage("k", "text") binds to the non-generic string
                // overload, which C# prefers. This overload runs for other types or an explicit
                // WriteStorage<string>, and then stores the text with its JSON quotes.
                var jsonVarValue = Newtonsoft.Json.JsonConvert.SerializeObject(varValue);

                using (var myfile = new StreamWriter(new System.IO.IsolatedStorage.IsolatedStorageFileStream(varName, FileMode.Create, isolatedStorage)))
                {
                    myfile.Write(jsonVarValue);
                    myfile.Flush();
                    myfile.Close();
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Чтение из хранилища. Возвращает любой тип.
        /// </summary>
        /// <typeparam name="T">Возвращаемый тип результата</typeparam>
        /// <param name="varName">Имя переменной</param>
        /// <returns>Возвращаемый тип результата</returns>
        public T ReadStorage<T>(string varName)
        {
            // A missing file, or content that fails to deserialize, leaves default(T); e.g. hello
            // saved raw is not valid JSON, so ReadStorage<string> logs the error and returns null.
            T result = default(T);
            if (isolatedStorage.FileExists(varName))
            {
                try
                {
                    using (var myFile = new StreamReader(new System.IO.IsolatedStorage.IsolatedStorageFileStream(varName, FileMode.Open, isolatedStorage)))
                    { result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(myFile.ReadToEnd()); }
                }
                catch (Exception ex)
                {
                    Logging.Logger.WriteException(ex);
                }
            }
            return result;
        }


        /// <summary>
        /// Чтение из хранилища
        /// </summary>
        /// <param name="varName">Имя переменной</param>
        /// <returns>Возвращаемый тип string.</returns>
        public string ReadStorage(string varName)
        {
            // A missing file gives an empty string; text written by the generic overload comes
            // back as JSON, e.g. "\"hello\"" for the string hello.
            var result = string.Empty;
            if (isolatedStorage.FileExists(varName))
            {
                try
                {
                    using (var myFile =
                        new StreamReader(new System.IO.IsolatedStorage.IsolatedStorageFileStream(varName, FileMode.Open,
                            isolatedStorage)))
                    {
                        result = myFile.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logger.WriteException(ex);
                }
            }
            return result;
        }
    }
}
