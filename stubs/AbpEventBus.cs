// Stand-in for the ABP package Volo.Abp.EventBus, which is not served here. AbpDbContext publishes
// the events to these handlers after it saves.
namespace Volo.Abp.EventBus;

public interface ILocalEventHandler<in TEvent>
{
    Task HandleEventAsync(TEvent eventData);
}
