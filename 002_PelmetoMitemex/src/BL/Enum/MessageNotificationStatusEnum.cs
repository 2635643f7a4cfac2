/*
 * Message read states; UNREAD is -1, SEEN is 1 and READ is 2, leaving 0 unnamed.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MessageNotificationStatusEnum
    {
        UNREAD = -1,
        SEEN = 1,
        READ = 2
    }
}
