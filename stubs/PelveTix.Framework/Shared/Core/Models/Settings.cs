// Part of the stand-in for the PelveTix platform, which is not here: a setting's value as stored
// for one entity (a user or a tenant).
namespace PelveTix.Shared.Core.Models.Settings;

public class SettingEntityValueModel
{
    public string Key { get; set; }
    public string EntityId { get; set; }
    public object Data { get; set; }
}
