/*
 * A test item under a sample: InfoId holds the sample's Id, and each item owns a list of
 * classifications.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommissionSampleInfoTestItem : Entity<Guid>
{
    public Guid InfoId { get; set; }

    public List<TestRoomCommissionTestClassification> TestClassificationList { get; set; }
}

public interface ITestRoomCommissionSampleInfoTestItemRepository : IRepository<TestRoomCommissionSampleInfoTestItem, Guid>
{
}
