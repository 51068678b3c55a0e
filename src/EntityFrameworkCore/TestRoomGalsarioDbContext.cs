/*
 * Implements the shared context on top of AbpDbContext, exposing the same seven entity sets the
 * interface declares. Table names, schema and relations are not set here but in
 * ConfigureTestRoomGalsario, which OnModelCreating calls once the model is built. The module class
 * registers this context and its repositories.
 */
using Zalvotia.Ics.TestRoomGalsario.Infos;
using Zalvotia.Ics.TestRoomGalsario.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;

[ConnectionStringName(TestRoomGalsarioDbProperties.ConnectionStringName)]
public class TestRoomGalsarioDbContext
    : AbpDbContext<TestRoomGalsarioDbContext>,
        ITestRoomGalsarioDbContext
{
    /// <summary>
    /// Each set here needs a matching property on ITestRoomGalsarioDbContext, which the repositories
    /// use.
    /// </summary>
    public DbSet<TestRoomCommission> TestRoomCommissions { get; set; }
    public DbSet<TestRoomCommissionSampleInfo> TestRoomCommissionSampleInfos { get; set; }
    public DbSet<TestRoomCommissionTestItem> TestRoomCommissionTestItems { get; set; }
    public DbSet<TestRoomCommissionSampleInfoTestItem> TestRoomCommissionSampleInfoTestItems { get; set; }
    public DbSet<TestRoomCommissionTestClassification> TestRoomCommissionTestClassifications { get; set; }

    public DbSet<TestRoomCommissionSection> TestRoomCommissionSections { get; set; }

    /// <summary>
    /// Same as the other sets, only split over several lines; it must stay paired with the
    /// interface property of the same name.
    /// </summary>
    public DbSet<TestRoomCommissionContract> TestRoomCommissionContracts
    {
        get;
        set;
    }

    /// <summary>
    /// The options come from the AddAbpDbContext registration and are passed unchanged to the base
    /// context.
    /// </summary>
    public TestRoomGalsarioDbContext(DbContextOptions<TestRoomGalsarioDbContext> options)
        : base(options) { }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // Calling the base first lets AbpDbContext apply its own model setup before this module's
        // mappings; leaving it out would drop that setup.
        base.OnModelCreating(builder);
        builder.ConfigureTestRoomGalsario();
    }
}
