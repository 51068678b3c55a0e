/*
 * Registers the module's context with ABP's EF Core integration and binds each of the seven
 * entities to its own repository class. Injecting an entity's repository then resolves to these
 * classes, which all work over ITestRoomGalsarioDbContext.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.TestRoomGalsario.Records;
using Zalvotia.Ics.TestRoomGalsario.Infos;

namespace Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;

/// <summary>
/// Both modules are configured before this one, so the domain types and EF Core services exist when
/// the context is registered.
/// </summary>
[DependsOn(
    typeof(TestRoomGalsarioDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
    )]
public class TestRoomGalsarioEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<TestRoomGalsarioDbContext>(options =>
        {
            // AddRepository replaces the default generic repository for the entity with the given
            // class.
            options.AddRepository<TestRoomCommission, TestRoomCommissionRepository>();
            options.AddRepository<TestRoomCommissionSampleInfo, TestRoomCommissionSampleInfoRepository>();
            options.AddRepository<TestRoomCommissionTestItem, TestRoomCommissionTestItemRepository>();
            options.AddRepository<TestRoomCommissionSampleInfoTestItem, TestRoomCommissionSampleInfoTestItemRepository>();
            options.AddRepository<TestRoomCommissionTestClassification, TestRoomCommissionTestClassificationRepository>();
            options.AddRepository<TestRoomCommissionSection, TestRoomCommissionSectionRepository>();
            options.AddRepository<TestRoomCommissionContract, TestRoomCommissionContractRepository>();
        });
    }
}
