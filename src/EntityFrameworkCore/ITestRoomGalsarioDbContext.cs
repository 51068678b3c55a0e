/*
 * Declares the seven entity sets that the repositories reach through IDbContextProvider, so they
 * depend on this contract instead of the concrete context. The ConnectionStringName attribute
 * picks which configured connection string the context uses, and it matches the one on
 * TestRoomGalsarioDbContext.
 */
using Zalvotia.Ics.TestRoomGalsario.Infos;
using Zalvotia.Ics.TestRoomGalsario.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;

/// <summary>
/// Repositories depend on this interface, so sets must be kept in step with
/// TestRoomGalsarioDbContext.
/// </summary>
[ConnectionStringName(TestRoomGalsarioDbProperties.ConnectionStringName)]
public interface ITestRoomGalsarioDbContext : IEfCoreDbContext
{
    public DbSet<TestRoomCommission> TestRoomCommissions { get; set; }
    public DbSet<TestRoomCommissionSampleInfo> TestRoomCommissionSampleInfos { get; set; }
    public DbSet<TestRoomCommissionTestItem> TestRoomCommissionTestItems { get; set; }
    /// <summary>
    /// Rows of this set own a list of test classifications, linked in the model configuration
    /// through ClassificationId.
    /// </summary>
    public DbSet<TestRoomCommissionSampleInfoTestItem> TestRoomCommissionSampleInfoTestItems { get; set; }
    public DbSet<TestRoomCommissionTestClassification> TestRoomCommissionTestClassifications { get; set; }
    public DbSet<TestRoomCommissionSection> TestRoomCommissionSections { get; set; }
    public DbSet<TestRoomCommissionContract> TestRoomCommissionContracts { get; set; }
}
