/*
 * Declares reading of job XML files: parsing the fields of a table for a synchronizable instance,
 * optionally limited by getters of changed fields, and reading a store ID from a file.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IJobXmlParser
    {
        IEnumerable<NameTypeAndValue> ParseFields<T>(string xmlFilePath, string tableName, T instance, IDictionary<string, Func<object, object>> gettersOfChanged = null)
            where T : SynchronizableModel;

        int GetStoreId(string xmlFilePath);
    }
}
