/*
 * A commission: its type and its samples; the repository tests show that one insert through its
 * repository saves the whole sample tree.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.TestRoomGalsario.Enums;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommission : Entity<Guid>
{
    public TestRoomCommissionType Type { get; set; }

    public List<TestRoomCommissionSampleInfo> SampleInfoList { get; set; }
}

public interface ITestRoomCommissionRepository : IRepository<TestRoomCommission, Guid>
{
}
