// Stand-in for iText 7's iText.Kernel.Events.IEventHandler (iText is not served here):
// a handler registered with PdfDocument.AddEventHandler.
namespace iText.Kernel.Events
{
    public interface IEventHandler
    {
        void HandleEvent(Event @event);
    }
}
