// Stand-in for the ABP package Volo.Abp.EntityFrameworkCore, which is not served here. EF Core does
// the database work; Volo.Abp.Core does the modules and dependency injection.
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EventBus;
using Volo.Abp.Guids;
using Volo.Abp.Linq;
using Volo.Abp.Modularity;
using Volo.Abp.Reflection;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    public abstract class AbpDbContext<TDbContext>(DbContextOptions<TDbContext> options)
        : DbContext(options), IEfCoreDbContext
        where TDbContext : DbContext
    {
        /// <summary>
        /// Saves, then hands an EntityChangedEventData of each added, changed or deleted entity to the
        /// local event handlers that the container holds for it.
        /// </summary>
        public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            // ABP raises created, updated and deleted entity events through its local event bus.
            // This stub instead builds only EntityChangedEventData for each entity's runtime type
            // after the save. It calls, one after another, the handlers registered for exactly
            // that event type.
            var changedEntities = ChangeTracker.Entries()
                .Where(e => e.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
                .Select(e => e.Entity)
                .ToList();
            var result = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);

            var serviceProvider = this.GetService<IDbContextOptions>().FindExtension<CoreOptionsExtension>().ApplicationServiceProvider;
            foreach (var entity in changedEntities)
            {
                var eventData = Activator.CreateInstance(typeof(EntityChangedEventData<>).MakeGenericType(entity.GetType()), entity);
                var handlerType = typeof(ILocalEventHandler<>).MakeGenericType(eventData.GetType());
                foreach (var handler in serviceProvider.GetServices(handlerType))
                {
                    await (Task)handlerType.GetMethod(nameof(ILocalEventHandler<object>.HandleEventAsync)).Invoke(handler, [eventData]);
                }
            }

            return result;
        }
    }

    public interface IDbContextProvider<TDbContext>
        where TDbContext : IEfCoreDbContext
    {
        Task<TDbContext> GetDbContextAsync();
    }

    /// <summary>
    /// Gives the context of the current scope, so all repositories of a scope share one context.
    /// </summary>
    public class ScopedDbContextProvider<TDbContext>(IServiceProvider serviceProvider) : IDbContextProvider<TDbContext>
        where TDbContext : IEfCoreDbContext
    {
        /// <summary>
        /// ABP's provider takes the context from the current unit of work, which saves on
        /// completion. This stub has no unit of work, so changes reach the database only through
        /// autoSave or an explicit SaveChangesAsync.
        /// </summary>
        public Task<TDbContext> GetDbContextAsync() => Task.FromResult(serviceProvider.GetRequiredService<TDbContext>());
    }

    public class EfCoreAsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
    {
        public Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default)
            => EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(queryable, cancellationToken);
    }

    /// <summary>
    /// The host sets here how a context is built from its connection string, such as UseSqlite.
    /// </summary>
    public class AbpDbContextOptions
    {
        internal Action<DbContextOptionsBuilder, string> Configurer { get; private set; }

        public void Configure(Action<DbContextOptionsBuilder, string> configurer) => Configurer = configurer;
    }

    public class AbpDbContextRegistrationOptions
    {
        internal List<Type> RepositoryTypes { get; } = [];

        /// <summary>
        /// This stub ignores TEntity, whereas ABP keys the custom repository by TEntity; here the
        /// mapping comes only from the interfaces the repository type implements.
        /// </summary>
        public void AddRepository<TEntity, TRepository>() => RepositoryTypes.Add(typeof(TRepository));
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static IServiceCollection AddAbpDbContext<TDbContext>(
            this IServiceCollection services,
            Action<AbpDbContextRegistrationOptions> optionsBuilder)
            where TDbContext : AbpDbContext<TDbContext>
        {
            var options = new AbpDbContextRegistrationOptions();
            optionsBuilder(options);

            services.AddDbContext<TDbContext>((serviceProvider, builder) =>
            {
                var connectionStringName = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>().Name;
                var connectionString = serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString(connectionStringName);
                serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.Configurer(builder, connectionString);
            });
            foreach (var contextInterface in typeof(TDbContext).GetInterfaces()
                         .Where(i => i != typeof(IEfCoreDbContext) && typeof(IEfCoreDbContext).IsAssignableFrom(i)))
            {
                services.AddScoped(contextInterface, serviceProvider => serviceProvider.GetRequiredService<TDbContext>());
            }

            foreach (var repositoryType in options.RepositoryTypes)
            {
                services.AddTransient(repositoryType, serviceProvider =>
                {
                    var repository = ActivatorUtilities.CreateInstance(serviceProvider, repositoryType);
                    // ABP injects this property; Microsoft's container injects no properties, so it is set here.
                    repositoryType.GetProperty("LazyServiceProvider")
                        .SetValue(repository, serviceProvider.GetRequiredService<IAbpLazyServiceProvider>());
                    return repository;
                });
                // Both the entity's own repository interface and IRepository<TEntity, TKey>.
                foreach (var repositoryInterface in repositoryType.GetInterfaces())
                {
                    services.AddTransient(repositoryInterface, serviceProvider => serviceProvider.GetRequiredService(repositoryType));
                }
            }

            return services;
        }
    }

    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void PreConfigureServices(ServiceConfigurationContext context)
        {
            // Local event handlers are exposed under their ILocalEventHandler<> interfaces, where
            // AbpDbContext looks for them.
            context.Services.OnExposing(exposing => exposing.ExposedTypes.AddRange(
                ReflectionHelper.GetImplementedGenericTypes(exposing.ImplementationType, typeof(ILocalEventHandler<>))
                    .Select(handlerType => new ServiceIdentifier(handlerType))));
        }

        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(ScopedDbContextProvider<>));
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public static class AbpEntityTypeBuilderExtensions
    {
        /// <summary>
        /// ABP maps its base properties here (audit fields, concurrency stamp); the stand-in
        /// Entity has none beside Id, which EF Core maps by itself.
        /// </summary>
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
        }
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public class EfCoreRepository<TDbContext, TEntity, TKey>(IDbContextProvider<TDbContext> dbContextProvider)
        : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : Entity<TKey>
    {
        public IAbpLazyServiceProvider LazyServiceProvider { get; set; }

        protected IGuidGenerator GuidGenerator => LazyServiceProvider.LazyGetRequiredService<IGuidGenerator>();

        protected IAsyncQueryableExecuter AsyncExecuter => LazyServiceProvider.LazyGetRequiredService<IAsyncQueryableExecuter>();

        protected Task<TDbContext> GetDbContextAsync() => dbContextProvider.GetDbContextAsync();

        public virtual async Task<IQueryable<TEntity>> GetQueryableAsync() => (await GetDbContextAsync()).Set<TEntity>();

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

        /// <summary>
        /// ABP's InsertAsync first gives an entity with an empty Guid Id a value from
        /// IGuidGenerator; this stub adds the entity unchanged.
        /// </summary>
        public virtual async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            var dbContext = await GetDbContextAsync();
            var savedEntity = (await dbContext.Set<TEntity>().AddAsync(entity, cancellationToken)).Entity;
            if (autoSave)
            {
                await dbContext.SaveChangesAsync(cancellationToken);
            }

            return savedEntity;
        }
    }
}
