using Dapper;
using System.Data;
using System.Text.RegularExpressions;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    /// <summary>
    /// Parameters that bind one value to every @name of the statement they are sent with, whatever the
    /// name ("PhysicalInventoryID = @PhysicalInventoryID").
    /// </summary>
    public class BindingData<T> : SqlMapper.IDynamicParameters
    {
        public BindingData(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public void AddParameters(IDbCommand command, SqlMapper.Identity identity)
        {
            foreach (Match name in Regex.Matches(command.CommandText, @"@\w+"))
            {
                if (!command.Parameters.Contains(name.Value))
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = name.Value;
                    parameter.Value = Value;
                    command.Parameters.Add(parameter);
                }
            }
        }
    }
}
