// STAND-IN for the meeting server: the WCF service the meeting client (iC3D_Client) reaches through
// ColiseumServices.MeetingServiceClient. A console host on 127.0.0.1 (basicHttpBinding) with the
// same contract on the wire (IMeetingService in http://tempuri.org/, the same actions, data and
// fault contracts). It keeps meetings in memory: schedule, start (the organizer opens a session),
// join (attendees enter a started session), end (the session is released), and the creator://
// join link. Sessions point at the multi-user and VoIP servers named in App.config (127.0.0.1).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;

namespace MeetingService
{
    static class Ns
    {
        public const string Data = "http://bribenor.com/DataContract";
        public const string Fault = "http://bribenor.com/FaultContract";
        public const string Op = "http://tempuri.org/IMeetingService/";
    }

    [ServiceContract(Name = "IMeetingService", Namespace = "http://tempuri.org/")]
    public interface IMeetingService
    {
        [OperationContract]
        [FaultContract(typeof(MeetingMgmtException), Action = Ns.Op + "ScheduleMeetingMeetingMgmtExceptionFault", Name = "MeetingMgmtException", Namespace = Ns.Fault)]
        int ScheduleMeeting(ColiseumMeeting colmeeting);

        [OperationContract]
        [FaultContract(typeof(MeetingSessionException), Action = Ns.Op + "StartMeetingMeetingSessionExceptionFault", Name = "MeetingSessionException", Namespace = Ns.Fault)]
        MeetingSession StartMeeting(int MeetingID, int UserID, string Password);

        [OperationContract]
        [FaultContract(typeof(MeetingSessionException), Action = Ns.Op + "JoinMeetingMeetingSessionExceptionFault", Name = "MeetingSessionException", Namespace = Ns.Fault)]
        MeetingSession JoinMeeting(int MeetingID, string Password, string Username, string email);

        [OperationContract]
        [FaultContract(typeof(MeetingSessionException), Action = Ns.Op + "EndMeetingMeetingSessionExceptionFault", Name = "MeetingSessionException", Namespace = Ns.Fault)]
        void EndMeeting(int MeetingID, int UserID, string Password);

        [OperationContract]
        string GenerateJoinMeetingLink(int MeetingID);
    }

    [DataContract(Namespace = Ns.Data)]
    public class ColiseumMeeting
    {
        [DataMember] public int ContentID { get; set; }
        [DataMember] public DateTime EndTime { get; set; }
        [DataMember] public bool IsRecurringMeeting { get; set; }
        [DataMember] public DateTime StartTime { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public int UserID { get; set; }
    }

    [DataContract(Namespace = Ns.Data)]
    public class MeetingSession
    {
        [DataMember] public ColiseumServerInformation ColiseumServerInformation { get; set; }
        [DataMember] public int ContentID { get; set; }
        [DataMember] public string ContentURL { get; set; }
        [DataMember] public VoipServerInformation VoipServerInformation { get; set; }
    }

    [DataContract(Namespace = Ns.Data)]
    public class ColiseumServerInformation
    {
        [DataMember] public string ServerIPAddress { get; set; }
        [DataMember] public int TCPPort { get; set; }
    }

    [DataContract(Namespace = Ns.Data)]
    public class VoipServerInformation
    {
        [DataMember] public string ChannelName { get; set; }
        [DataMember] public string ChannelOperatorPassword { get; set; }
        [DataMember] public string ChannelPassword { get; set; }
        [DataMember] public string ServerIPAddress { get; set; }
        [DataMember] public string ServerPassword { get; set; }
        [DataMember] public int TCPPort { get; set; }
        [DataMember] public int UDPPort { get; set; }
    }

    [DataContract(Namespace = Ns.Fault)]
    public class MeetingSessionException
    {
        [DataMember] public MeetingSessionErrorCode ErrorCode { get; set; }
        [DataMember] public string ErrorMessage { get; set; }
    }

    [DataContract(Namespace = Ns.Fault)]
    public class MeetingMgmtException
    {
        [DataMember] public MeetingMgmtErrorCode ErrorCode { get; set; }
        [DataMember] public string ErrorMessage { get; set; }
    }

    [DataContract(Namespace = Ns.Fault)]
    public enum MeetingMgmtErrorCode
    {
        [EnumMember] InvalidParam, [EnumMember] MeetingIDNotExist, [EnumMember] UserNameNotExist, [EnumMember] ContentIDNotExist, [EnumMember] InternalError
    }

    [DataContract(Namespace = Ns.Fault)]
    public enum MeetingSessionErrorCode
    {
        [EnumMember] InvalidParam, [EnumMember] InvalidPassword, [EnumMember] InvalidMeetingID, [EnumMember] NoMultiUserServer,
        [EnumMember] NoVoIPChannel, [EnumMember] MeetingSessionIsNotAvailable, [EnumMember] MeetingSessionIsAlreadyAssigned,
        [EnumMember] InvalidAttendee, [EnumMember] ConnectionCountIsZero, [EnumMember] InternalError, [EnumMember] InvalidScene,
        [EnumMember] InvalidLicense
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MeetingServer : IMeetingService
    {
        /// <summary>A scheduled meeting; its channel passwords are set while a session is open.</summary>
        class Meeting
        {
            public ColiseumMeeting Info;
            public string ChannelPassword;
            public string OperatorPassword;
        }

        private readonly Dictionary<int, Meeting> _meetings = new Dictionary<int, Meeting>();
        private readonly Random _random = new Random();
        private readonly string _contentFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Setting("ContentFolder"));

        static string Setting(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        public int ScheduleMeeting(ColiseumMeeting colmeeting)
        {
            if (colmeeting == null)
                throw MgmtFault(MeetingMgmtErrorCode.InvalidParam, "No meeting was given");
            if (!File.Exists(ContentFile(colmeeting.ContentID)))
                throw MgmtFault(MeetingMgmtErrorCode.ContentIDNotExist, "Content " + colmeeting.ContentID + " does not exist");
            lock (_meetings)
            {
                int id;
                do id = _random.Next(100000000, 1000000000); while (_meetings.ContainsKey(id));
                _meetings[id] = new Meeting { Info = colmeeting };
                Console.WriteLine("Scheduled meeting " + id + " '" + colmeeting.Subject + "' of user " + colmeeting.UserID + ", content " + colmeeting.ContentID);
                return id;
            }
        }

        public MeetingSession StartMeeting(int MeetingID, int UserID, string Password)
        {
            lock (_meetings)
            {
                Meeting m = Find(MeetingID, Password);
                if (m.Info.UserID != UserID)
                    throw SessionFault(MeetingSessionErrorCode.InvalidAttendee, "Only the organizer can start this meeting");
                if (m.ChannelPassword == null)
                {
                    m.ChannelPassword = NewPassword();
                    m.OperatorPassword = NewPassword();
                }
                Console.WriteLine("Started meeting " + MeetingID);
                return Session(MeetingID, m, true);
            }
        }

        public MeetingSession JoinMeeting(int MeetingID, string Password, string Username, string email)
        {
            if (string.IsNullOrWhiteSpace(Username))
                throw SessionFault(MeetingSessionErrorCode.InvalidParam, "A nickname is required");
            lock (_meetings)
            {
                Meeting m = Find(MeetingID, Password);
                if (m.ChannelPassword == null)
                    throw SessionFault(MeetingSessionErrorCode.MeetingSessionIsNotAvailable, "The meeting has not been started yet");
                Console.WriteLine(Username + " joined meeting " + MeetingID);
                return Session(MeetingID, m, false);
            }
        }

        public void EndMeeting(int MeetingID, int UserID, string Password)
        {
            lock (_meetings)
            {
                Meeting m = Find(MeetingID, Password);
                if (m.Info.UserID != UserID)
                    throw SessionFault(MeetingSessionErrorCode.InvalidAttendee, "Only the organizer can end this meeting");
                // The meeting stays scheduled; only its session is released.
                m.ChannelPassword = m.OperatorPassword = null;
                Console.WriteLine("Ended meeting " + MeetingID);
            }
        }

        public string GenerateJoinMeetingLink(int MeetingID)
        {
            lock (_meetings)
            {
                if (!_meetings.ContainsKey(MeetingID))
                    throw new FaultException("Meeting " + MeetingID + " does not exist");
            }
            return "creator://joinmeeting_" + MeetingID;
        }

        /// <summary>Meetings scheduled here carry no password, so any password given is wrong.</summary>
        private Meeting Find(int id, string password)
        {
            Meeting m;
            if (!_meetings.TryGetValue(id, out m))
                throw SessionFault(MeetingSessionErrorCode.InvalidMeetingID, "Meeting " + id + " does not exist");
            if (!string.IsNullOrEmpty(password))
                throw SessionFault(MeetingSessionErrorCode.InvalidPassword, "The meeting password is not correct");
            return m;
        }

        /// <summary>Only the organizer's session carries the channel operator password.</summary>
        private MeetingSession Session(int id, Meeting m, bool organizer)
        {
            string ip = Setting("ServerIPAddress");
            return new MeetingSession
            {
                ContentID = m.Info.ContentID,
                ContentURL = new Uri(Path.GetFullPath(ContentFile(m.Info.ContentID))).AbsoluteUri,
                ColiseumServerInformation = new ColiseumServerInformation { ServerIPAddress = ip, TCPPort = int.Parse(Setting("MultiUserPort")) },
                VoipServerInformation = new VoipServerInformation
                {
                    ServerIPAddress = ip,
                    TCPPort = int.Parse(Setting("VoIPTCPPort")),
                    UDPPort = int.Parse(Setting("VoIPUDPPort")),
                    ServerPassword = Setting("VoIPServerPassword"),
                    ChannelName = "Meeting" + id,
                    ChannelPassword = m.ChannelPassword,
                    ChannelOperatorPassword = organizer ? m.OperatorPassword : null
                }
            };
        }

        private string ContentFile(int contentID)
        {
            return Path.Combine(_contentFolder, contentID + ".eos");
        }

        private string NewPassword()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static FaultException<MeetingSessionException> SessionFault(MeetingSessionErrorCode code, string message)
        {
            return new FaultException<MeetingSessionException>(new MeetingSessionException { ErrorCode = code, ErrorMessage = message }, message);
        }

        private static FaultException<MeetingMgmtException> MgmtFault(MeetingMgmtErrorCode code, string message)
        {
            return new FaultException<MeetingMgmtException>(new MeetingMgmtException { ErrorCode = code, ErrorMessage = message }, message);
        }

        /// <summary>MeetingService.exe [address]; the address defaults to the Address setting.</summary>
        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : Setting("Address");
            ServiceHost host = new ServiceHost(new MeetingServer());
            // Exact: listen on the address's own host (127.0.0.1), not on every interface.
            host.AddServiceEndpoint(typeof(IMeetingService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, address);
            host.Open();
            Console.WriteLine("Meeting service listening on " + address + " (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
