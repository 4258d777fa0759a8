namespace ZenteVex
{
    /// <summary>A user as the VoIP server reports it. The b* fields are 1 for true, 0 for false.</summary>
    public struct User
    {
        public int nUserID;
        public string szNickName;
        public int nChannelID;
        public string szStatusMsg;
        public int bAdmin;
        public int bForwarding;
        public int bTalking;
    }

    /// <summary>Automatic gain control settings.</summary>
    public struct AGC
    {
        public int nGainLevel;
        public int nMaxIncrement;
        public int nMaxDecrement;
        public int nMaxGain;
    }

    public enum SoundSystem
    {
        SOUND_3D_VECTORSOUND = 2
    }
}
