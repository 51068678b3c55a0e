// Stand-in for the ABP package Volo.Abp.Json, which is not served here: it serializes with System.Text.Json.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Json;

public interface IJsonSerializer
{
    string Serialize(object obj);
}

public class SystemTextJsonSerializer : IJsonSerializer, ITransientDependency
{
    public string Serialize(object obj) => System.Text.Json.JsonSerializer.Serialize(obj);
}
