/*
 * Gives test item entities a repository over the shared context. Its IncludeDetails extension
 * returns the query as given, so WithDetailsAsync yields the same query as GetQueryableAsync.
 */
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public static class TestRoomCommissionTestItemEfCoreQueryableExtensions
{
    /// <summary>
    /// The include flag does not change the result; no related data is added.
    /// </summary>
    public static IQueryable<TestRoomCommissionTestItem> IncludeDetails(
        this IQueryable<TestRoomCommissionTestItem> queryable,
        bool include = true
    )
    {
        return queryable;
    }
}

public class TestRoomCommissionTestItemRepository
    : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommissionTestItem, Guid>,
        ITestRoomCommissionTestItemRepository
{
    public TestRoomCommissionTestItemRepository(
        IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider
    )
        : base(dbContextProvider) { }

    /// <summary>
    /// Awaits the base query, then passes it through IncludeDetails.
    /// </summary>
    public override async Task<
        IQueryable<TestRoomCommissionTestItem>
    > WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
