/*
 * Checks that saving a commission, first on insert and then after a change, writes one log line
 * per save. Each line starts with "TestRoomCommission:" and carries the commission's Id, and the
 * insert's line holds the samples as JSON.
 */
using Xunit;
using Zalvotia.Ics.TestRoomGalsario.Enums;
using Zalvotia.Ics.TestRoomGalsario.Records;

namespace Zalvotia.Ics.TestRoomGalsario.Tests;

public class TestRoomCommissionEventHandlerTests : TestRoomGalsarioTestBase
{
    [Fact]
    public async Task Inserting_and_changing_a_commission_each_log_one_line()
    {
        var commission = await GetRequiredService<ITestRoomCommissionRepository>().InsertAsync(
            new TestRoomCommission { SampleInfoList = [NewSample("S-1", "Adult", 1), NewSample("S-2", "Child", 0)] },
            autoSave: true);
        commission.Type = TestRoomCommissionType.SpotCheck;
        await DbContext.SaveChangesAsync();

        var lines = LogLines.Where(l => l.StartsWith("TestRoomCommission:")).ToList();
        Assert.Equal(2, lines.Count);
        Assert.All(lines, l => Assert.Contains(commission.Id.ToString(), l));
        // lines[0] comes from the insert save, when SampleInfoList held both samples, so both
        // sample numbers appear in its JSON.
        Assert.Contains("\"SampleNumber\":\"S-1\"", lines[0]);
        Assert.Contains("\"SampleNumber\":\"S-2\"", lines[0]);
    }
}
