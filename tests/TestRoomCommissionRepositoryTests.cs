/*
 * Repository tests. They cover inserting a whole commission tree in one call, loading each tree
 * level through WithDetailsAsync, the two sample lookups, and the other entities' own
 * repositories. After each insert the shared context's change tracker is cleared, so the later
 * reads come from the database and not from tracked instances.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.TestRoomGalsario.Enums;
using Zalvotia.Ics.TestRoomGalsario.Infos;
using Zalvotia.Ics.TestRoomGalsario.Records;

namespace Zalvotia.Ics.TestRoomGalsario.Tests;

public class TestRoomCommissionRepositoryTests : TestRoomGalsarioTestBase
{
    private async Task<TestRoomCommission> InsertCommissionAsync(TestRoomCommissionType type, params TestRoomCommissionSampleInfo[] samples)
    {
        var commission = await GetRequiredService<ITestRoomCommissionRepository>()
            .InsertAsync(new TestRoomCommission { Type = type, SampleInfoList = samples.ToList() }, autoSave: true);
        // Without this, tracked instances and EF Core's navigation fix-up would fill the lists
        // even if a repository loaded nothing.
        DbContext.ChangeTracker.Clear();
        return commission;
    }

    [Fact]
    public async Task InsertAsync_saves_the_whole_tree_in_one_call()
    {
        var givenId = Guid.NewGuid();
        var givenSample = NewSample("S-1", "Adult", 2);
        // The caller-chosen Id must survive the insert; every other row is left with an empty Id.
        givenSample.Id = givenId;

        var commission = await InsertCommissionAsync(TestRoomCommissionType.Entrusted, givenSample, NewSample("S-2", "Child", 1));

        var samples = await DbContext.TestRoomCommissionSampleInfos.ToListAsync();
        var items = await DbContext.TestRoomCommissionSampleInfoTestItems.ToListAsync();
        var classifications = await DbContext.TestRoomCommissionTestClassifications.ToListAsync();
        // S-1 has two items and S-2 one, giving 2 samples, 3 items and 3 × 2 = 6 classifications.
        Assert.Equal(2, samples.Count);
        Assert.Equal(3, items.Count);
        Assert.Equal(6, classifications.Count);
        Assert.Contains(samples, s => s.Id == givenId && s.SampleNumber == "S-1");
        Assert.All(samples, s => Assert.Equal(commission.Id, s.TestRoomCommissionId));
        // Only S-1's two items point at givenId, so children are linked to the Id the caller
        // chose.
        Assert.Equal(2, items.Count(i => i.InfoId == givenId));
        // Every item has exactly two classifications whose ClassificationId is that item's Id.
        Assert.All(items, i => Assert.Equal(2, classifications.Count(c => c.ClassificationId == i.Id)));
        // 2 + 3 + 6 = 11 rows, and no two share an Id.
        Assert.Equal(11, samples.Select(s => s.Id).Concat(items.Select(i => i.Id)).Concat(classifications.Select(c => c.Id)).Distinct().Count());

        // An empty sample list and a null one each insert just the commission: 1 + 2 = 3
        // commissions, still 2 samples, and distinct Ids.
        var withoutSamples = await InsertCommissionAsync(TestRoomCommissionType.SpotCheck);
        var withNullSamples = await GetRequiredService<ITestRoomCommissionRepository>()
            .InsertAsync(new TestRoomCommission { Type = TestRoomCommissionType.SpotCheck }, autoSave: true);
        DbContext.ChangeTracker.Clear();
        Assert.Equal(3, await DbContext.TestRoomCommissions.CountAsync());
        Assert.Equal(2, await DbContext.TestRoomCommissionSampleInfos.CountAsync());
        Assert.NotEqual(withoutSamples.Id, withNullSamples.Id);
    }

    [Fact]
    public async Task WithDetailsAsync_loads_each_level_of_the_tree()
    {
        await InsertCommissionAsync(TestRoomCommissionType.Entrusted, NewSample("S-1", "Adult", 2));

        // Since the tracker was cleared, the counts below hold only if each repository includes
        // the next level; FirstAsync because S-1 has two items.
        var commission = await (await GetRequiredService<ITestRoomCommissionRepository>().WithDetailsAsync()).SingleAsync();
        var sample = await (await GetRequiredService<ITestRoomCommissionSampleInfoRepository>().WithDetailsAsync()).SingleAsync();
        var item = await (await GetRequiredService<ITestRoomCommissionSampleInfoTestItemRepository>().WithDetailsAsync()).FirstAsync();

        Assert.Equal("S-1", Assert.Single(commission.SampleInfoList).SampleNumber);
        Assert.Equal(2, sample.TestItemList.Count);
        Assert.Equal(2, item.TestClassificationList.Count);
    }

    [Fact]
    public async Task GetFirstOrDefaultAsync_finds_a_sample_by_number_commission_type_and_age_group()
    {
        // The two commissions differ in type, sample number and age group, so each filter can be
        // seen to exclude one.
        await InsertCommissionAsync(TestRoomCommissionType.SpotCheck, NewSample("S-9", "Child", 0));
        // SampleInfoList[0] is the inserted instance, so its Id is the one saved.
        var sample = (await InsertCommissionAsync(TestRoomCommissionType.Entrusted, NewSample("S-1", "Adult", 0))).SampleInfoList[0];
        var repository = GetRequiredService<ITestRoomCommissionSampleInfoRepository>();

        Assert.Equal(sample.Id, (await repository.GetFirstOrDefaultAsync("S-1", [TestRoomCommissionType.Entrusted]))?.Id);
        Assert.Null(await repository.GetFirstOrDefaultAsync("S-2", [TestRoomCommissionType.Entrusted]));
        // S-1 exists only under Entrusted, so asking for SpotCheck finds nothing.
        Assert.Null(await repository.GetFirstOrDefaultAsync("S-1", [TestRoomCommissionType.SpotCheck]));
        // An empty type array matches no commission rather than all of them.
        Assert.Null(await repository.GetFirstOrDefaultAsync("S-1", []));

        // The type array works as any-of: listing both types still finds S-1.
        Assert.Equal(sample.Id, (await repository.GetFirstOrDefaultAsync("S-1", "Adult", [TestRoomCommissionType.SpotCheck, TestRoomCommissionType.Entrusted]))?.Id);
        Assert.Null(await repository.GetFirstOrDefaultAsync("S-1", "Child", [TestRoomCommissionType.Entrusted]));
    }

    [Fact]
    public async Task Other_entities_are_inserted_and_read_back_through_their_own_repositories()
    {
        // A saved test item whose Id the classification below points at.
        var item = (await InsertCommissionAsync(TestRoomCommissionType.Entrusted, NewSample("S-1", "Adult", 1))).SampleInfoList[0].TestItemList[0];

        await AssertInsertedAndReadBackAsync<TestRoomCommissionTestItem, ITestRoomCommissionTestItemRepository>(new());
        await AssertInsertedAndReadBackAsync<TestRoomCommissionTestClassification, ITestRoomCommissionTestClassificationRepository>(new() { ClassificationId = item.Id });
        await AssertInsertedAndReadBackAsync<TestRoomCommissionSection, ITestRoomCommissionSectionRepository>(new());
        await AssertInsertedAndReadBackAsync<TestRoomCommissionContract, ITestRoomCommissionContractRepository>(new());
    }

    /// <summary>
    /// Inserts with autoSave, clears the tracker, then reads every row back through
    /// WithDetailsAsync and looks for the Id the entity holds after the insert.
    /// </summary>
    private async Task AssertInsertedAndReadBackAsync<TEntity, TRepository>(TEntity entity)
        where TEntity : Entity<Guid>
        where TRepository : IRepository<TEntity, Guid>
    {
        var repository = GetRequiredService<TRepository>();
        await repository.InsertAsync(entity, autoSave: true);
        DbContext.ChangeTracker.Clear();

        Assert.Contains(await (await repository.WithDetailsAsync()).ToListAsync(), e => e.Id == entity.Id);
    }
}
