/*
 * Declares meeting entry calls: meet now, start, and join with or without an ID.
 */
namespace iC3D_Client
{
    public interface IColiseum
    {
        void MeetNow(int UserID, int contentID);
        void StartMeeting(int meetingid, int userid);
        void JoinMeeting();
        void JoinMeeting(int meetingid);
    }
}
