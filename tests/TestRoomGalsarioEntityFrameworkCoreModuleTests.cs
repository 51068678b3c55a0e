/*
 * Checks after startup that each of the seven entities has its own table named prefix + class name
 * + "s". It also checks that resolving IRepository<entity, Guid> gives that entity's custom
 * repository class.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.TestRoomGalsario.Infos;
using Zalvotia.Ics.TestRoomGalsario.Records;

namespace Zalvotia.Ics.TestRoomGalsario.Tests;

public class TestRoomGalsarioEntityFrameworkCoreModuleTests : TestRoomGalsarioTestBase
{
    [Fact]
    public async Task Start_creates_the_prefixed_tables_and_binds_each_entity_to_its_custom_repository()
    {
        // EF Core maps a scalar SqlQueryRaw result from a column named Value, hence the alias.
        var tables = await DbContext.Database
            .SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table'")
            .ToListAsync();
        var repositoryTypes = new Dictionary<Type, Type>
        {
            [typeof(TestRoomCommission)] = typeof(TestRoomCommissionRepository),
            [typeof(TestRoomCommissionSampleInfo)] = typeof(TestRoomCommissionSampleInfoRepository),
            [typeof(TestRoomCommissionTestItem)] = typeof(TestRoomCommissionTestItemRepository),
            [typeof(TestRoomCommissionSampleInfoTestItem)] = typeof(TestRoomCommissionSampleInfoTestItemRepository),
            [typeof(TestRoomCommissionTestClassification)] = typeof(TestRoomCommissionTestClassificationRepository),
            [typeof(TestRoomCommissionSection)] = typeof(TestRoomCommissionSectionRepository),
            [typeof(TestRoomCommissionContract)] = typeof(TestRoomCommissionContractRepository)
        };

        foreach (var (entityType, repositoryType) in repositoryTypes)
        {
            // For example "TestRoomGalsario" + "TestRoomCommission" + "s" gives
            // "TestRoomGalsarioTestRoomCommissions".
            Assert.Contains(TestRoomGalsarioDbProperties.DbTablePrefix + entityType.Name + "s", tables);
            Assert.IsType(repositoryType, GetRequiredService(typeof(IRepository<,>).MakeGenericType(entityType, typeof(Guid))));
        }
    }
}
