/*
 * An entity with only its Guid Id, plus its own repository interface.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.TestRoomGalsario.Infos;

public class TestRoomCommissionSection : Entity<Guid>
{
}

public interface ITestRoomCommissionSectionRepository : IRepository<TestRoomCommissionSection, Guid>
{
}
