// Part of the stand-in for the PelveTix platform, which is not here: the auth contract's JSON
// converter (Newtonsoft.Json) and the factory that hands it out.
using Newtonsoft.Json;
using PelveTix.Auth.Contract.SharedInterfaces;

namespace PelveTix.Shared.Core.SharedImplementations.AuthContract;

public class AuthContractJsonConverter : IAuthContractJsonConverter
{
    private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
    };

    public string SerializeObject(object value)
    {
        return JsonConvert.SerializeObject(value, _settings);
    }

    /// <summary>Throws JsonException on text that is not JSON of <typeparamref name="T"/>'s shape.</summary>
    public T DeserializeObject<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json, _settings);
    }
}

public static class AuthContractJsonConverterFactory
{
    public static IAuthContractJsonConverter Create()
    {
        return new AuthContractJsonConverter();
    }
}
