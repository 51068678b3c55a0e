/*
 * Receives ABP's local entity-changed events for TestRoomCommission, serializes the whole event
 * data to JSON and writes it to the log at Information level. It does nothing else and always
 * completes at once.
 */
using Zalvotia.Ics.TestRoomGalsario.Records;
using Microsoft.Extensions.Logging;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;
using Volo.Abp.Json;

namespace Zalvotia.Ics.TestRoomGalsario.LocalEventHandlers;

public class TestRoomCommissionEventHandler
    : ILocalEventHandler<EntityChangedEventData<TestRoomCommission>>,
        ITransientDependency
{
    protected readonly ILogger<TestRoomCommissionEventHandler> Logger;
    protected readonly IJsonSerializer JsonSerializer;

    public TestRoomCommissionEventHandler(
        ILogger<TestRoomCommissionEventHandler> logger,
        IJsonSerializer jsonSerializer
    )
    {
        Logger = logger;
        JsonSerializer = jsonSerializer;
    }

    /// <summary>
    /// Virtual so a derived handler can change the logging.
    /// </summary>
    public virtual Task HandleEventAsync(
        EntityChangedEventData<TestRoomCommission> eventData
    )
    {
        // The JSON string fills the {0} placeholder as a structured logging argument.
        Logger.LogInformation(
            "TestRoomCommission:{0}",
            JsonSerializer.Serialize(eventData)
        );

        // No awaited work, so the completed task is returned directly.
        return Task.CompletedTask;
    }
}
