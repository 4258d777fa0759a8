/*
 * Plain data holder for an avatar's name, thumbnail and prototype URLs, and type number; each
 * property reads or writes its backing field with no checks.
 */
namespace iC3D_Client.Data
{
    class AvatarInformation
    {
        private string _Name;
        private string _ThumbnailURL;
        private string _PrototypeURL;
        private int _AvatarTypeNumber;

        public string Name { get { return _Name; } set { _Name = value; } }
        public string ThumbnailURL { get { return _ThumbnailURL; } set { _ThumbnailURL = value; } }
        public string PrototypeURL { get { return _PrototypeURL; } set { _PrototypeURL = value; } }
        public int AvatarTypeNumber { get { return _AvatarTypeNumber; } set { _AvatarTypeNumber = value; }}
    }
}
