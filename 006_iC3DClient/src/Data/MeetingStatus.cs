using System;


namespace iC3D_Client.Data
{
	/// <summary>
	/// A class that defines the MeetingStatus.
	/// A MeetingStatus contains several boolean properties that take into account
	/// the Mute state, the Presenter state and the Organizer state. Also,
	/// it keeps a State field that contains the last state of the session.
	/// </summary>

	public class MeetingStatus
	{
        private Boolean _IsOrganizer = false;
		private Boolean _IsPresenter = false;
		private Boolean _IsMuted = false;
		private SimulationState _CurrentState = SimulationState.NOT_ACTIVE;

		/// <summary>
		/// The constructor of the class. 
		/// </summary>
		/// <param name="status">The String Status</param>
		public MeetingStatus(string status)
		{
			// A null, empty or blank status keeps the defaults: no flags set and state NOT_ACTIVE.
			if (status == string.Empty || status==null)
            {
				return;
            }

			status = status.Trim();

			if ( status==string.Empty )
			{
				return;
			}

			string[] states;
			char[] splitter = {'#'};
		    // Tokens must match exactly and are case-sensitive. Unknown tokens are ignored,
		    // including the empty one after a trailing '#'. When several state tokens appear, the
		    // last one wins: "ORGANIZER#MUTED#LOADING#ACTIVE#" gives organizer, muted and ACTIVE.
		    states = status.Split(splitter);
			foreach( string state in states)
			{
				switch (state)
				{
					case "ORGANIZER":
					    _IsOrganizer = true;
						break;
					case "PRESENTER":
						_IsPresenter= true;
						break;
					case "MUTED":
						_IsMuted = true;
						break;
					case "NOT_ACTIVE":
						_CurrentState = SimulationState.NOT_ACTIVE;
						break;
					case "ACTIVE":
						_CurrentState = SimulationState.ACTIVE;
						break;
					case "LOADING":
						_CurrentState = SimulationState.LOADING;
						break;
					case "RECONNECTING":
						_CurrentState = SimulationState.RECONNECTING;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The constructor of the class
		/// </summary>
		/// <param name="IsOrganizer">Set this parameter to true, if the user who owns the meeting
		///is the Organizer</param>
		/// <param name="IsPresenter">Set this parameter to true, if the user who owns the meeting
		/// is the Presenter</param>
		/// <param name="IsMuted">Set this parameter to true, if the user have
		/// the Audio Muted.</param>
		public MeetingStatus(bool IsOrganizer, bool IsPresenter,Boolean IsMuted)
		{
			_IsOrganizer = IsOrganizer;
			_IsPresenter = IsPresenter;
			_IsMuted = IsMuted;
			_CurrentState = SimulationState.NOT_ACTIVE;
		}

		/// <summary>
		/// Gets or sets if the user who owns the meeting is the Organizer.
		/// </summary>
		public Boolean IsOrganizer
		{
			get { return _IsOrganizer; }
			set { _IsOrganizer = value; }
		}

		/// <summary>
		/// Gets or sets if the user who owns the meeting is the Presenter.
		/// </summary>
		
		public Boolean IsPresenter
		{
			get { return _IsPresenter; }
			set { _IsPresenter = value; }
		}

		/// <summary>
		/// Gets or sets the Mute state of the user who owns the meeting.
		/// </summary>
		public Boolean IsMuted
		{
			get { return _IsMuted; }
			set { _IsMuted = value; }
		}

		/// <summary>
		/// Returns a string representation of the MeetingStatus.
		/// </summary>
		/// <returns>A String Status</returns>
		public override String ToString()
		{
			// Flags come first in a fixed order and the state name always ends the string, so the
			// result parses back through the string constructor, e.g. "PRESENTER#ACTIVE#".
			string status = string.Empty;
			if( _IsOrganizer )
			{
				status = status + "ORGANIZER#";
			}
			if( _IsPresenter )
			{
				status = status + "PRESENTER#";
			}
			if( _IsMuted )
			{
				status = status + "MUTED#";
			}
			status = status + Enum.GetName(typeof(SimulationState),_CurrentState)+"#";
			return status;
		}

		/// <summary>
		/// Gets or sets the currentstate.
		/// </summary>
		public SimulationState CurrentState
		{
			get{ return _CurrentState; }
			set{ _CurrentState = value; }
		}

	}
}
