/*
 * Gives test classification entities a repository over the shared context. WithDetailsAsync
 * applies IncludeDetails to the base queryable and returns the result to callers.
 */
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommissionTestClassificationRepository
    : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommissionTestClassification, Guid>,
        ITestRoomCommissionTestClassificationRepository
{
    public TestRoomCommissionTestClassificationRepository(
        IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider
    )
        : base(dbContextProvider) { }

    public override async Task<
        IQueryable<TestRoomCommissionTestClassification>
    > WithDetailsAsync()
    {
        // The base queryable is awaited before the extension is applied.
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
