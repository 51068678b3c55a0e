/*
 * Gives contract entities a repository over the shared context. WithDetailsAsync runs the base
 * query through IncludeDetails, which returns it as given, so it loads nothing beyond
 * GetQueryableAsync.
 */
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Infos;

public static class TestRoomCommissionContractEfCoreQueryableExtensions
{
    /// <summary>
    /// The include flag does not change the result; the query comes back exactly as passed in.
    /// </summary>
    public static IQueryable<TestRoomCommissionContract> IncludeDetails(
        this IQueryable<TestRoomCommissionContract> queryable,
        bool include = true
    )
    {
        return queryable;
    }
}

public class TestRoomCommissionContractRepository
    : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommissionContract, Guid>,
        ITestRoomCommissionContractRepository
{
    public TestRoomCommissionContractRepository(
        IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider
    )
        : base(dbContextProvider) { }

    /// <summary>
    /// Awaits the base query first, then applies the extension to it.
    /// </summary>
    public override async Task<
        IQueryable<TestRoomCommissionContract>
    > WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
