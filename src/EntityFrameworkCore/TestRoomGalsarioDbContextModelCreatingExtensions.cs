/*
 * Builds the EF Core model for this module: each of the seven entities is mapped to a table whose
 * name is the module prefix plus a plural entity name, in the module schema. Each entity also gets
 * ABP's conventional mappings. Two one-to-many relations are declared: from sample info to its
 * test items, and from sample info test item to its classifications. The context runs this from
 * OnModelCreating after the base model setup.
 */
using Zalvotia.Ics.TestRoomGalsario.Records;
using Volo.Abp;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Zalvotia.Ics.TestRoomGalsario.Infos;

namespace Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;

public static class TestRoomGalsarioDbContextModelCreatingExtensions
{
    public static void ConfigureTestRoomGalsario(this ModelBuilder builder)
    {
        // Throws ArgumentNullException when called with a null builder.
        Check.NotNull(builder, nameof(builder));

        builder.Entity<TestRoomCommission>(b =>
        {
            // The prefix is joined directly to the name, so a prefix of Lab gives the table
            // LabTestRoomCommissions.
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissions", TestRoomGalsarioDbProperties.DbSchema);

            // Applies ABP's standard mappings for the entity's base class, such as audit or
            // concurrency columns where the entity has them.
            b.ConfigureByConvention();
        });

        builder.Entity<TestRoomCommissionSampleInfo>(b =>
        {
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissionSampleInfos", TestRoomGalsarioDbProperties.DbSchema);

            b.ConfigureByConvention();
            // WithOne() takes no argument, so the child has no navigation back; each child row
            // stores its parent's key in InfoId.
            b.HasMany(_ => _.TestItemList).WithOne().HasForeignKey(_ => _.InfoId);
        });

        builder.Entity<TestRoomCommissionTestItem>(b =>
        {
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissionTestItems", TestRoomGalsarioDbProperties.DbSchema);

            b.ConfigureByConvention();
        });

        builder.Entity<TestRoomCommissionSampleInfoTestItem>(b =>
        {
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissionSampleInfoTestItems", TestRoomGalsarioDbProperties.DbSchema);

            b.ConfigureByConvention();
            // ClassificationId on each classification row is the foreign key holding the id of its
            // owning sample info test item.
            b.HasMany(_ => _.TestClassificationList).WithOne().HasForeignKey(_ => _.ClassificationId);
        });

        builder.Entity<TestRoomCommissionTestClassification>(b =>
        {
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissionTestClassifications", TestRoomGalsarioDbProperties.DbSchema);

            b.ConfigureByConvention();
        });

        builder.Entity<TestRoomCommissionSection>(b =>
        {
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissionSections", TestRoomGalsarioDbProperties.DbSchema);
            b.ConfigureByConvention();
        });

        builder.Entity<TestRoomCommissionContract>(b =>
        {
            b.ToTable(TestRoomGalsarioDbProperties.DbTablePrefix + "TestRoomCommissionContracts", TestRoomGalsarioDbProperties.DbSchema);
            b.ConfigureByConvention();
        });
    }
}
