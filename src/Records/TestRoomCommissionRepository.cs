/*
 * Gives Entity Framework Core data access for TestRoomCommission records through the ABP
 * repository base. An extension method can add eager loading of SampleInfoList, and
 * WithDetailsAsync uses it so detail queries bring the samples along. Before an insert, the
 * repository walks three levels of child records: samples, each sample's test items, and each
 * item's classifications. For every child it tries to set an id from GuidGenerator, then passes
 * the entity to the base insert.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;


namespace Zalvotia.Ics.TestRoomGalsario.Records
{
    public static class TestRoomCommissionEfCoreQueryableExtensions
    {
        public static IQueryable<TestRoomCommission> IncludeDetails(this IQueryable<TestRoomCommission> queryable, bool include = true)
        {
            // When include is false, the query comes back unchanged and no join is added.
            if (!include)
            {
                return queryable;
            }

            // Only the first level is loaded here, so each sample's TestItemList is not included
            // by this call.
            return queryable
                .Include(x => x.SampleInfoList);
        }
    }

    public class TestRoomCommissionRepository : EfCoreRepository<ITestRoomGalsarioDbContext, TestRoomCommission, Guid>, ITestRoomCommissionRepository
    {
        public TestRoomCommissionRepository(IDbContextProvider<ITestRoomGalsarioDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        public override async Task<IQueryable<TestRoomCommission>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }

        public override Task<TestRoomCommission> InsertAsync(TestRoomCommission entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            // A null or empty sample list skips all id assignment and goes straight to the base
            // insert, and the same null-or-empty check guards each deeper level.
            if (entity.SampleInfoList != null && entity.SampleInfoList.Count > 0)
            {
                foreach (var sample in entity.SampleInfoList)
                {
                    //子表id赋值
                    sample.TrySetId(() => GuidGenerator.Create());

                    if (sample.TestItemList != null && sample.TestItemList.Count > 0)
                    {
                        foreach (var testItem in sample.TestItemList)
                        {
                            testItem.TrySetId(() => GuidGenerator.Create());

                            if (testItem.TestClassificationList != null && testItem.TestClassificationList.Count > 0)
                            {
                                foreach (var tc in testItem.TestClassificationList)
                                {
                                    tc.TrySetId(() => GuidGenerator.Create());

                                }
                            }
                        }
                    }

                }

            }


            // The child ids are set before this call, so they are in place when the base
            // repository adds the entity graph.
            return base.InsertAsync(entity, autoSave, cancellationToken);
        }
    }
}
