/*
 * A classification under a test item; ClassificationId holds that test item's Id, as the
 * repository tests check.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommissionTestClassification : Entity<Guid>
{
    public Guid ClassificationId { get; set; }
}

public interface ITestRoomCommissionTestClassificationRepository : IRepository<TestRoomCommissionTestClassification, Guid>
{
}
