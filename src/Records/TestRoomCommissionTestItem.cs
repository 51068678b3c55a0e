/*
 * An entity with only its Guid Id, its own repository and its own prefixed table.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public class TestRoomCommissionTestItem : Entity<Guid>
{
}

public interface ITestRoomCommissionTestItemRepository : IRepository<TestRoomCommissionTestItem, Guid>
{
}
