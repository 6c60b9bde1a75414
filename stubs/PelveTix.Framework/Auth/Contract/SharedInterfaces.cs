// Part of the stand-in for the PelveTix platform, which is not here: the JSON converter contract
// the auth parts serialize with.
namespace PelveTix.Auth.Contract.SharedInterfaces;

public interface IAuthContractJsonConverter
{
    string SerializeObject(object value);
    T DeserializeObject<T>(string json);
}
