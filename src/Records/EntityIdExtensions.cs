using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.TestRoomGalsario.Records;

public static class EntityIdExtensions
{
    /// <summary>
    /// Sets the Id from idFactory only while the Id is still empty, so an Id given by the caller is kept.
    /// </summary>
    public static void TrySetId(this Entity<Guid> entity, Func<Guid> idFactory)
    {
        if (entity.Id == Guid.Empty)
        {
            entity.Id = idFactory();
        }
    }
}
