/*
 * Exposes a LINQ to SQL context's connection string, pending change set and entity tables.
 */
using System.Data.Linq;

namespace WELTERIX.Tools.Linq
{
    public interface IBaseDataContext
    {
        string ConnectionString { get; set; }

        ChangeSet GetChangeSet();

        Table<TEntity> GetTable<TEntity>() where TEntity : class;
    }
}
