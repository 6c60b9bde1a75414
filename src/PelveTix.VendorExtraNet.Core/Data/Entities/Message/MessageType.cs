/*
 * SeeMessage is value 0, so an unset type defaults to it.
 */
namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public enum MessageType
    {
        SeeMessage,
        Acknowledge,
        AnswerYesOrNo,
        WriteMessage
    }
}
