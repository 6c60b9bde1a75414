// Part of the stand-in for the PelveTix platform, which is not here: the result of a service call
// (errors, valid when there are none) and the same with data.
namespace PelveTix.Shared.Core.Models;

public class ServerResponse
{
    public List<string> Errors { get; set; } = new List<string>();

    /// <summary>True when there are no errors.</summary>
    public bool IsValid => Errors == null || Errors.Count == 0;
}

public class ServerResponse<T> : ServerResponse
{
    public T Data { get; set; }
}

/// <summary>Base of the models a service returns.</summary>
public class ReturnBaseModel
{
}
