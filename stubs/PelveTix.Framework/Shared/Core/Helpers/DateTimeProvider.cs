// Part of the stand-in for the PelveTix platform, which is not here: the clock the module reads,
// and its system-clock implementation.
namespace PelveTix.Shared.Core.Helpers.DateTimeProvider;

public interface IDateTimeProvider
{
    DateTime Now();
}

/// <summary>The system clock (local time).</summary>
public class SystemDateTimeProvider : IDateTimeProvider
{
    public DateTime Now()
    {
        return DateTime.Now;
    }
}
