/*
 * Gives section entities a repository over the shared context. WithDetailsAsync passes the base
 * query through IncludeDetails, which hands it back as given, so no related data is eagerly
 * loaded.
 */
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Infos;

public static class TestRoomCommissionSectionEfCoreQueryableExtensions
{
    /// <summary>
    /// Returns the query unchanged whatever include holds.
    /// </summary>
    public static IQueryable<TestRoomCommissionSection> IncludeDetails(
        this IQueryable<TestRoomCommissionSection> queryable,
        bool include = true
    )
    {
        return queryable;
    }
}

public class TestRoomCommissionSectionRepository
    : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommissionSection, Guid>,
        ITestRoomCommissionSectionRepository
{
    public TestRoomCommissionSectionRepository(
        IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider
    )
        : base(dbContextProvider) { }

    /// <summary>
    /// Same result as GetQueryableAsync, since IncludeDetails adds nothing.
    /// </summary>
    public override async Task<
        IQueryable<TestRoomCommissionSection>
    > WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
