/*
 * Contract for writing and reading named values in local storage, either as plain strings or as
 * typed values of T.
 */
namespace SelneRia.POS.Core.Shared.Service.LocalStorage
{
    public interface ILocalStorageProvider
    {
        void WriteStorage(string varName, string varValue);
        void WriteStorage<T>(string varName, T varValue);
        T ReadStorage<T>(string varName);
        string ReadStorage(string varName);
    }
}
