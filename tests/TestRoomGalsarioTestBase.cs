/*
 * Test host: each instance gets its own database file, a log list filled by an extra logger
 * provider, and one scope whose services the test shares. InitializeAsync must run before any
 * service is read, and DisposeAsync tears down the scope, the application and the file in that
 * order.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Volo.Abp;
using Xunit;
using Zalvotia.Ics.TestRoomGalsario.EntityFrameworkCore;
using Zalvotia.Ics.TestRoomGalsario.Example;
using Zalvotia.Ics.TestRoomGalsario.Records;

namespace Zalvotia.Ics.TestRoomGalsario.Tests;

/// <summary>
/// Starts the application through the example's host module on a fresh SQLite database, and keeps
/// one scope open for the test, as the example does.
/// </summary>
public abstract class TestRoomGalsarioTestBase : IAsyncLifetime
{
    /// <summary>
    /// A new GUID name per instance, so no two tests share a database file.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.db");
    private IAbpApplicationWithInternalServiceProvider _application;
    private IServiceScope _scope;

    protected List<string> LogLines { get; } = [];

    public async Task InitializeAsync()
    {
        _application = await AbpApplicationFactory.CreateAsync<TestRoomGalsarioExampleModule>(options =>
        {
            options.Configuration.BasePath = AppContext.BaseDirectory;
            // Sets the connection string read under the name TestRoomGalsario to this test's file.
            options.Configuration.CommandLineArgs = [$"--ConnectionStrings:TestRoomGalsario=Data Source={_databasePath}"];
            options.Services.AddLogging(logging => logging.AddProvider(new LogLineCollector(LogLines)));
        });
        await _application.InitializeAsync();
        // Scoped services, the DbContext included, resolve to one instance for the whole test, so
        // a ChangeTracker.Clear in a test also affects the repositories.
        _scope = _application.ServiceProvider.CreateScope();
        // The file is new, so the tables are created from the model and start with no rows.
        await DbContext.Database.EnsureCreatedAsync();
    }

    public async Task DisposeAsync()
    {
        // The scope that owns the context goes first; the file is deleted only after the
        // application is shut down and disposed.
        _scope.Dispose();
        await _application.ShutdownAsync();
        _application.Dispose();
        File.Delete(_databasePath);
    }

    protected TestRoomGalsarioDbContext DbContext => GetRequiredService<TestRoomGalsarioDbContext>();

    protected T GetRequiredService<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    protected object GetRequiredService(Type serviceType) => _scope.ServiceProvider.GetRequiredService(serviceType);

    /// <summary>
    /// Each item gets two classifications, so n items give 2n classifications; all Ids are left
    /// empty.
    /// </summary>
    protected static TestRoomCommissionSampleInfo NewSample(string sampleNumber, string ageGroup, int testItemCount) => new()
    {
        SampleNumber = sampleNumber,
        AgeGroup = ageGroup,
        TestItemList = Enumerable.Range(0, testItemCount)
            .Select(_ => new TestRoomCommissionSampleInfoTestItem { TestClassificationList = [new(), new()] })
            .ToList()
    };

    private class LogLineCollector(List<string> lines) : ILoggerProvider, ILogger
    {
        /// <summary>
        /// One logger serves every category, so all messages land in the same list.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => this;

        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            lock (lines)
            {
                // formatter turns the state into the message text; the lock keeps the list
                // consistent if several threads log at once.
                lines.Add(formatter(state, exception));
            }
        }

        public void Dispose()
        {
        }
    }
}
