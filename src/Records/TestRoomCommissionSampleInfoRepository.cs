/*
 * Reads sample-info rows through ABP's EF Core repository, adding detail includes for
 * WithDetailsAsync and two lookups that return the first sample with a given sample number, and
 * optionally a given age group, whose parent commission has one of the given types. Both lookups
 * join samples to commissions on TestRoomCommissionId, filter, then project back to the sample
 * alone.
 */
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Zalvotia.Ics.TestRoomGalsario.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommissionSampleInfoRepository(IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider)
    : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommissionSampleInfo, Guid>(dbContextProvider),
        ITestRoomCommissionSampleInfoRepository
{
    /// <summary>
    /// Resolved through ABP's lazy service provider when read, so the commission repository is not
    /// a constructor dependency; both lookups use its queryable as the join source.
    /// </summary>
    private ITestRoomCommissionRepository RecordRepository => LazyServiceProvider.GetRequiredService<ITestRoomCommissionRepository>();
    
    public override async Task<IQueryable<TestRoomCommissionSampleInfo>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }

    public virtual async Task<TestRoomCommissionSampleInfo> GetFirstOrDefaultAsync(string testNo,
        TestRoomCommissionType[] typeArr)
    {
        // This is an inner join, so a sample whose TestRoomCommissionId matches no commission row
        // is never returned; an empty typeArr matches nothing and the result is null.
        var queryable = (await GetQueryableAsync())
            .Join(await RecordRepository.GetQueryableAsync(),
                sample => sample.TestRoomCommissionId,
                commission => commission.Id,
                (sample, commission) => new { sample, commission }
            )
            .Where(x => x.sample.SampleNumber == testNo && typeArr.Contains(x.commission.Type))
            .Select(x => x.sample);

        return await AsyncExecuter.FirstOrDefaultAsync(queryable);
    }

    public virtual async Task<TestRoomCommissionSampleInfo> GetFirstOrDefaultAsync(
        string testNo,
        string ageGroup,
        TestRoomCommissionType[] typeArr)
    {
        var queryable = (await GetQueryableAsync())
            .Join(await RecordRepository.GetQueryableAsync(),
                sample => sample.TestRoomCommissionId,
                commission => commission.Id,
                (sample, commission) => new { sample, commission }
            )
            .Where(x => x.sample.SampleNumber == testNo && x.sample.AgeGroup == ageGroup && typeArr.Contains(x.commission.Type))
            .Select(x => x.sample);

        return await AsyncExecuter.FirstOrDefaultAsync(queryable);
    }
}
