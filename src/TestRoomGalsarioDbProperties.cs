/*
 * Table prefix, schema (null at start) and connection string name used by the data layer.
 */
namespace Zalvotia.Ics.TestRoomGalsario;

public static class TestRoomGalsarioDbProperties
{
    public static string DbTablePrefix { get; set; } = "TestRoomGalsario";

    public static string DbSchema { get; set; } = null;

    public const string ConnectionStringName = "TestRoomGalsario";
}
