/*
 * Gives test-classification queries an IncludeDetails extension of the same shape as the other
 * entities, so callers can chain it uniformly.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public static class TestRoomCommissionTestClassificationEfCoreQueryableExtensions
{
    public static IQueryable<TestRoomCommissionTestClassification> IncludeDetails(
        this IQueryable<TestRoomCommissionTestClassification> queryable,
        bool include = true)
    {
        // Either value of include returns the query unchanged; no navigation is loaded.
        return queryable;
    }
}
