/*
 * Lets sample-info test-item queries eager-load each item's TestClassificationList; when include
 * is false the query passes through untouched.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public static class TestRoomCommissionSampleInfoTestItemEfCoreQueryableExtensions
{
    public static IQueryable<TestRoomCommissionSampleInfoTestItem> IncludeDetails(
        this IQueryable<TestRoomCommissionSampleInfoTestItem> queryable,
        bool include = true)
    {
        if (!include)
        {
            return queryable;
        }

        return queryable
            .Include(x => x.TestClassificationList);
    }
}
