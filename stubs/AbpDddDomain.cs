// Stand-in for the ABP package Volo.Abp.Ddd.Domain, which is not served here.
namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        /// <summary>
        /// This stub gives Id a public setter; ABP's Entity&lt;TKey&gt; keeps the setter protected.
        /// </summary>
        public virtual TKey Id { get; set; }
    }
}

namespace Volo.Abp.Domain.Entities.Events
{
    public class EntityChangedEventData<TEntity>(TEntity entity)
    {
        public TEntity Entity { get; } = entity;
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey>
        where TEntity : class
    {
        Task<IQueryable<TEntity>> GetQueryableAsync();

        Task<IQueryable<TEntity>> WithDetailsAsync();

        Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);
    }
}

namespace Volo.Abp.Linq
{
    public interface IAsyncQueryableExecuter
    {
        Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
    }
}
