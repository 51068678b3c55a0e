/*
 * An ABP module that adds no services or settings of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.TestRoomGalsario;

public class TestRoomGalsarioDomainModule : AbpModule
{
}
