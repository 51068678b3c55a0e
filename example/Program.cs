/*
 * Command-line example. It takes a commission type name, a sample number and an age group, then
 * starts the ABP application and creates the database if needed. It inserts one commission holding
 * one sample, one test item and one classification, saved in a single call. Finally it looks the
 * sample up through both GetFirstOrDefaultAsync overloads and prints each result, or "nothing
 * matched" for a null.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.TestRoomGalsario.Example;
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Zalvotia.Ics.TestRoomGalsario.Enums;
using Zalvotia.Ics.TestRoomGalsario.Records;

// Enum.TryParse also accepts a number, even one outside the two defined names, such as "7", and
// that number is used as the type.
if (args.Length != 3 || !Enum.TryParse<TestRoomCommissionType>(args[0], out var type))
{
    Console.WriteLine($"usage: <type: {string.Join('|', Enum.GetNames<TestRoomCommissionType>())}> <sample number> <age group>");
    return 1;
}

using var application = await AbpApplicationFactory.CreateAsync<TestRoomGalsarioExampleModule>(options =>
    options.Configuration.BasePath = AppContext.BaseDirectory);
await application.InitializeAsync();
using (var scope = application.ServiceProvider.CreateScope())
{
    // EnsureCreatedAsync builds the tables from the model only when the database does not exist
    // yet; an existing database is left as it is.
    await scope.ServiceProvider.GetRequiredService<TestRoomGalsarioDbContext>().Database.EnsureCreatedAsync();

    var commission = new TestRoomCommission
    {
        Type = type,
        SampleInfoList =
        [
            new TestRoomCommissionSampleInfo
            {
                SampleNumber = args[1],
                AgeGroup = args[2],
                TestItemList = [new TestRoomCommissionSampleInfoTestItem { TestClassificationList = [new TestRoomCommissionTestClassification()] }]
            }
        ]
    };
    // autoSave is needed because nothing saves the context later in this scope; without it the
    // tree would only be tracked and never written.
    await scope.ServiceProvider.GetRequiredService<ITestRoomCommissionRepository>().InsertAsync(commission, autoSave: true);

    var samples = scope.ServiceProvider.GetRequiredService<ITestRoomCommissionSampleInfoRepository>();
    Print("by sample number and type", await samples.GetFirstOrDefaultAsync(args[1], [type]));
    Print("by sample number, age group and type", await samples.GetFirstOrDefaultAsync(args[1], args[2], [type]));
}
await application.ShutdownAsync();
return 0;

static void Print(string lookup, TestRoomCommissionSampleInfo sample) => Console.WriteLine(sample == null
    ? $"{lookup}: nothing matched"
    : $"{lookup}: found sample {sample.SampleNumber} (age group {sample.AgeGroup}, id {sample.Id}) of commission {sample.TestRoomCommissionId}");
