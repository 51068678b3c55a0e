/*
 * Provides ABP's EF Core repository for sample-info test items over the TestRoomGalsario
 * DbContext, adding no queries beyond the standard ones.
 */
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class
    TestRoomCommissionSampleInfoTestItemRepository(IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider)
    : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommissionSampleInfoTestItem, Guid>(dbContextProvider),
        ITestRoomCommissionSampleInfoTestItemRepository
{
    /// <summary>
    /// Overridden so WithDetailsAsync, and the ABP detail-loading calls built on it, bring back
    /// each item's TestClassificationList through IncludeDetails.
    /// </summary>
    public override async Task<IQueryable<TestRoomCommissionSampleInfoTestItem>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
