/*
 * A sample of a commission, whose TestRoomCommissionId holds the owning commission's Id. Both
 * lookups match on sample number and on the owning commission's type being in typeArr, and the
 * second also on age group. They return null when nothing matches, including when typeArr is
 * empty.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.TestRoomGalsario.Enums;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommissionSampleInfo : Entity<Guid>
{
    public Guid TestRoomCommissionId { get; set; }

    public string SampleNumber { get; set; }

    public string AgeGroup { get; set; }

    public List<TestRoomCommissionSampleInfoTestItem> TestItemList { get; set; }
}

public interface ITestRoomCommissionSampleInfoRepository : IRepository<TestRoomCommissionSampleInfo, Guid>
{
    Task<TestRoomCommissionSampleInfo> GetFirstOrDefaultAsync(string testNo, TestRoomCommissionType[] typeArr);

    Task<TestRoomCommissionSampleInfo> GetFirstOrDefaultAsync(string testNo, string ageGroup, TestRoomCommissionType[] typeArr);
}
