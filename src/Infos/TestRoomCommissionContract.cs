/*
 * An entity with only its Guid Id, plus its own repository interface.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.TestRoomGalsario.Infos;

public class TestRoomCommissionContract : Entity<Guid>
{
}

public interface ITestRoomCommissionContractRepository : IRepository<TestRoomCommissionContract, Guid>
{
}
