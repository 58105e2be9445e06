/*
 * Read-only queries for dimensions and their attributes. Each method opens and disposes its own
 * connection from the connection-string factory. Besides plain lookups, the file offers duplicate
 * checks. One counts dimensions with a name, optionally leaving out one ID. The other builds a
 * single UNION ALL query from a batch of attributes and returns every attribute text or code that
 * already exists in the dimension, prefixed with "ATTR:" or "CODE:".
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class DimensionsQueries : IDimensionsQueries
    {
        private const string SqlSelectDimensions = @"SELECT * FROM Dimension ORDER BY Id";
        private const string SqlSelectDimensionsByID = @"SELECT * FROM Dimension where ID=@ID";
        /// <summary>
        /// Matches on either the name or the description. Several rows may qualify, but
        /// GetDimensionsAsyncByName keeps only the first.
        /// </summary>
        private const string SqlSelectDimensionsByName = @"SELECT * FROM Dimension where (DimensionName=@Name) OR (Description=@Description)";
        private const string SqlSelectDimensionsByNameOnlyExcluding = @"SELECT COUNT(DimensionName) FROM Dimension WITH(NOLOCK) WHERE DimensionName=@Name AND (@ExcludeDimensionId IS NULL OR ID != @ExcludeDimensionId)";
        /// <summary>
        /// Counts rows with this ID under this dimension, giving 0 when the attribute belongs to a
        /// different dimension or does not exist.
        /// </summary>
        private const string SqlSelectAttributesCountByID = @"SELECT Count(*) FROM DimensionAttribute where ID=@ID and DimensionId = @DimensionId ";
        private const string SqlSelectDimensionAttributesByDimensionId = @"SELECT * FROM DimensionAttribute WHERE DimensionId = @DimensionId ORDER BY DisplayOrder";
        /// <summary>
        /// The inner join returns only attribute columns. A dimension with no attributes, or one
        /// that does not exist, gives an empty result. There is no ORDER BY, so row order is not
        /// defined.
        /// </summary>
        private const string SqlSelectDimensionWithAttributesByDimensionId = @"SELECT DA.Id, DA.Attribute, DA.Code, DA.DisplayOrder, DA.DimensionId, DA.SyncGuid  FROM Dimension AS D 
                        INNER JOIN DimensionAttribute AS DA ON D.Id = DA.DimensionId 
                        WHERE (D.Id = @ID)";

        private readonly IConnectionStringFactory _csf;
        public DimensionsQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<DimensionModel>> IDimensionsQueries.GetDimensionsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<DimensionModel>(SqlSelectDimensions);
            }
        }

        async Task<IEnumerable<DimensionAttributeModel>> IDimensionsQueries.GetDimensionAttributesByDimensionIdAsync(int dimensionId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<DimensionAttributeModel>(SqlSelectDimensionAttributesByDimensionId, new { DimensionId = dimensionId });
            }
        }

        async Task<DimensionModel> IDimensionsQueries.GetDimensionsAsyncByID(int dimID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no dimension has this ID.
                return await sql.QueryFirstOrDefaultAsync<DimensionModel>(SqlSelectDimensionsByID, new { ID = dimID });
            }

        }
        async Task<DimensionModel> IDimensionsQueries.GetDimensionsAsyncByName(string dimName, string description)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<DimensionModel>(SqlSelectDimensionsByName, new { Name = dimName,Description=description });
            }
        }

        async Task<bool> IDimensionsQueries.CheckDimensionNameDuplicatesAsync(string dimName, int? excludeDimensionId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // ExecuteScalarAsync reads the single COUNT value. Passing null for
                // excludeDimensionId counts every dimension with that name.
                int count = await sql.ExecuteScalarAsync<int>(
                    SqlSelectDimensionsByNameOnlyExcluding,
                    new
                    {
                        Name = dimName,
                        ExcludeDimensionId = excludeDimensionId
                    });
                return count > 0;
            }
        }

        /// <summary>
        /// Returns the row count from SqlSelectAttributesCountByID, not an ID: 0 when the attribute
        /// and dimension pair does not match.
        /// </summary>
        async Task<int> IDimensionsQueries.GetDimensionAttributeIDAsyncByID(int ID, int dimID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectAttributesCountByID, new { ID = ID, DimensionId = dimID });
            }
        }

        async Task<IEnumerable<DimensionAttributeModel>> IDimensionsQueries.GetDimensionAttributesAsyncByID(int dimID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<DimensionAttributeModel>(SqlSelectDimensionWithAttributesByDimensionId,new { ID = dimID });
            }
        }

        async Task<string[]> IDimensionsQueries.CheckBatchDimensionAttributeAndCodeDuplicatesAsync(
            int dimensionId,
            DimensionAttributeModel[] attributesToCheck)
        {
            // A null or empty batch returns an empty array without touching the database.
            if (attributesToCheck == null || attributesToCheck.Length == 0)
                return new string[0];

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                var queryBuilder = new List<string>();
                // Keys have no "@" prefix; Dapper binds dictionary entries by name.
                var parameters = new Dictionary<string, object>
                {
                    { "DimensionId", dimensionId }
                };

                // A single counter is shared by attribute and code subqueries and goes up after
                // each one, so every parameter name is unique. For example, two items with both an
                // attribute and a code get @Attr0, @Code1, @Attr2 and @Code3.
                int paramIndex = 0;

                foreach (var attr in attributesToCheck)
                {
                    // Null or empty values are skipped. A value of only spaces passes this check
                    // and becomes "" after Trim.
                    if (!string.IsNullOrEmpty(attr.Attribute))
                    {
                        var paramName = $"@Attr{paramIndex}";
                        var excludeParamName = $"@ExcludeAttr{paramIndex}";

                        // Each subquery yields one row, "ATTR:" plus the value, only when another
                        // attribute in the same dimension already has that text. The item's own
                        // row is not counted.
                        queryBuilder.Add($@"
                            SELECT 'ATTR:' + {paramName} as DuplicateValue
                            WHERE EXISTS (
                                SELECT 1 FROM DimensionAttribute WITH(NOLOCK) 
                                WHERE DimensionId = @DimensionId 
                                AND Attribute = {paramName}
                                AND ({excludeParamName} IS NULL OR ID != {excludeParamName})
                            )");

                        // The value is trimmed before comparing, and the returned string uses the
                        // trimmed form: " Red " yields "ATTR:Red".
                        parameters[paramName.Substring(1)] = attr.Attribute.Trim();
                        // An ID above 0 is treated as an existing row to leave out. An ID of 0 or
                        // less becomes NULL, and then no row is left out.
                        parameters[excludeParamName.Substring(1)] = attr.ID > 0 ? (object)attr.ID : null;
                        paramIndex++;
                    }

                    if (!string.IsNullOrEmpty(attr.Code))
                    {
                        var paramName = $"@Code{paramIndex}";
                        var excludeParamName = $"@ExcludeCode{paramIndex}";

                        queryBuilder.Add($@"
                            SELECT 'CODE:' + {paramName} as DuplicateValue
                            WHERE EXISTS (
                                SELECT 1 FROM DimensionAttribute WITH(NOLOCK) 
                                WHERE DimensionId = @DimensionId 
                                AND Code = {paramName}
                                AND ({excludeParamName} IS NULL OR ID != {excludeParamName})
                            )");

                        parameters[paramName.Substring(1)] = attr.Code.Trim();
                        parameters[excludeParamName.Substring(1)] = attr.ID > 0 ? (object)attr.ID : null;
                        paramIndex++;
                    }
                }

                // Every item had an empty attribute and an empty code, so there is nothing to
                // query.
                if (queryBuilder.Count == 0)
                    return new string[0];

                // All checks are sent as one statement in a single round trip.
                var unionQuery = string.Join(" UNION ALL ", queryBuilder);
                var duplicates = await sql.QueryAsync<string>(unionQuery, parameters);
                // Distinct removes repeats. If two batch items both carry code "R" and "R" already
                // exists, "CODE:R" is returned once.
                return duplicates.Where(r => !string.IsNullOrEmpty(r)).Distinct().ToArray();
            }
        }
    }
}
