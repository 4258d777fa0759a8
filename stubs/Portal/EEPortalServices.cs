// STAND-IN for the web portal's services (sign-in and content). It is not the portal: users
// come from users.xml beside the program, content from the folder named by the ContentFolder
// setting, which lists its content in contents.xml. It grants no licence feature bits and, as the
// licence server, accepts no licence key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml;
using Eon.Services.ExperienceServices.CreatorServices;

namespace Eon.Services.ExperienceServices
{
    public static class Configurations
    {
        /// <summary>The user id of a request made without a signed-in user.</summary>
        public const int DefaultUserid = -1;
    }

    public static class EEPortalServices
    {
        private static readonly object contentlock = new object();

        /// <summary>
        /// True when users.xml holds the e-mail with that password. An account not yet activated
        /// is refused with a MarkedForActivation fault.
        /// </summary>
        public static bool RetrieveUserProfile(out UserData userInfo, string loginEmail, string password)
        {
            userInfo = new UserData();
            XmlElement user = FindUser("email", loginEmail);
            if (user == null || user.GetAttribute("password") != Hash(password))
            {
                return false;
            }
            userInfo = ToUserData(user);
            return true;
        }

        /// <summary>
        /// The user whose account is linked to the social network id.
        /// </summary>
        public static UserData ValidateUserSocialNetwork(string socialID, string machineInformation)
        {
            XmlElement user = FindUser("socialid", socialID);
            if (user == null)
            {
                throw new Exception("SocialLink ID does not exist");
            }
            return ToUserData(user);
        }

        /// <summary>
        /// The content with that id and format listed in contents.xml, or null.
        /// </summary>
        public static EonContent GetContent(int contentID, FileFormat format)
        {
            XmlElement entry = FindContent(LoadContents(), contentID, format.ToString());
            return entry == null ? null : ToContent(entry);
        }

        /// <summary>
        /// Every content of that format listed in contents.xml.
        /// </summary>
        public static List<EonContent> GetContents(FileFormat format)
        {
            List<EonContent> found = new List<EonContent>();
            XmlDocument contents = LoadContents();
            if (contents.DocumentElement != null)
            {
                foreach (XmlElement entry in contents.DocumentElement.SelectNodes("content"))
                {
                    if (entry.GetAttribute("format") == format.ToString())
                    {
                        found.Add(ToContent(entry));
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Counts a download (of any format) in the downloads attribute of the content's entry in contents.xml.
        /// </summary>
        public static void IncreaseContentDownloadCount(int userID, int contentID)
        {
            lock (contentlock)
            {
                XmlDocument contents = LoadContents();
                XmlElement entry = FindContent(contents, contentID, null);
                if (entry != null)
                {
                    int downloads;
                    int.TryParse(entry.GetAttribute("downloads"), out downloads);
                    entry.SetAttribute("downloads", (downloads + 1).ToString());
                    contents.Save(Path.Combine(ContentFolder, "contents.xml"));
                }
            }
        }

        /// <summary>
        /// The licence server: it refuses every key, so no licence is ever granted.
        /// </summary>
        public static bool ActivateLicense(int userID, int applicationID, string licenseKey)
        {
            return false;
        }

        private static string ContentFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.ContentFolder); }
        }

        private static XmlDocument LoadContents()
        {
            XmlDocument contents = new XmlDocument();
            string path = Path.Combine(ContentFolder, "contents.xml");
            if (File.Exists(path))
            {
                contents.Load(path);
            }
            return contents;
        }

        private static EonContent ToContent(XmlElement entry)
        {
            EonContent content = new EonContent();
            content.ContentID = int.Parse(entry.GetAttribute("id"));
            content.Name = entry.GetAttribute("name");
            content.ContentURL = new Uri(Path.Combine(ContentFolder, entry.GetAttribute("file"))).AbsoluteUri;
            content.ColiseumType = (ColiseumType)Enum.Parse(typeof(ColiseumType), entry.GetAttribute("type"));
            return content;
        }

        private static XmlElement FindContent(XmlDocument contents, int contentID, string format)
        {
            if (contents.DocumentElement == null)
            {
                return null;
            }
            foreach (XmlElement entry in contents.DocumentElement.SelectNodes("content"))
            {
                if (entry.GetAttribute("id") == contentID.ToString() && (format == null || entry.GetAttribute("format") == format))
                {
                    return entry;
                }
            }
            return null;
        }

        private static XmlElement FindUser(string attribute, string value)
        {
            XmlDocument users = new XmlDocument();
            users.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.xml"));
            foreach (XmlElement user in users.DocumentElement.SelectNodes("user"))
            {
                if (!string.IsNullOrEmpty(value) && string.Equals(user.GetAttribute(attribute), value, StringComparison.OrdinalIgnoreCase))
                {
                    return user;
                }
            }
            return null;
        }

        private static UserData ToUserData(XmlElement user)
        {
            if (user.GetAttribute("activated") != "true")
            {
                throw new FaultException<UserValidationException>(new UserValidationException { ErrorCode = UserValidationExceptionEnum.MarkedForActivation }, "The account is not activated yet");
            }
            UserData data = new UserData();
            data.UserID = int.Parse(user.GetAttribute("id"));
            data.LoginEmail = user.GetAttribute("email");
            return data;
        }

        private static string Hash(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password))).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
