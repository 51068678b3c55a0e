/*
 * Adds an optional eager load of TestItemList to TestRoomCommissionSampleInfo queries, and passing
 * false returns the query unchanged.
 */
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Records
{
    public static class TestRoomCommissionSampleInfoEfCoreQueryableExtensions
    {
        public static IQueryable<TestRoomCommissionSampleInfo> IncludeDetails(this IQueryable<TestRoomCommissionSampleInfo> queryable, bool include = true)
        {
            if (!include)
            {
                return queryable;
            }

            // Only the test items are loaded, not their classification lists.
            return queryable
                .Include(x => x.TestItemList);
        }
    }
}
