// Stand-in for iText 7's iText.Kernel.Events.Event (iText is not served here): the base of document events.
namespace iText.Kernel.Events
{
    public abstract class Event
    {
        protected Event(string type)
        {
            Type = type;
        }

        internal string Type { get; }
    }
}
