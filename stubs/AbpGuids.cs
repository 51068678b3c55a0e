// Stand-in for the ABP package Volo.Abp.Guids, which is not served here.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Guids;

public interface IGuidGenerator
{
    Guid Create();
}

public class SimpleGuidGenerator : IGuidGenerator, ISingletonDependency
{
    public Guid Create() => Guid.NewGuid();
}
