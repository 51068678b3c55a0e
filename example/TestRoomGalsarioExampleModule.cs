using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;

namespace Zalvotia.Ics.TestRoomGalsario.Example;

/// <summary>
/// The host's part: console logging and SQLite for the connection string that the module names.
/// </summary>
[DependsOn(typeof(TestRoomGalsarioEntityFrameworkCoreModule))]
public class TestRoomGalsarioExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddLogging(logging => logging.AddConsole().AddFilter("Microsoft", LogLevel.Warning));
        Configure<AbpDbContextOptions>(options =>
            options.Configure((builder, connectionString) => builder.UseSqlite(connectionString)));
    }
}
