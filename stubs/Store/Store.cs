// STAND-IN for the store web page that the player shows in its Store tab (setting EonExpWebUrl).
// It is not the store: a console program on 127.0.0.1 that signs in through the portal stand-in
// (stubs/Portal: users.xml, and the content folder's contents.xml) and lists every application
// package there as a creator://eonapplication_<user id>_<application id> link. A request without
// the sign-in form gets the creator://sessionexpired link. It sells nothing and takes no payment.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Web;
using Eon.Services.ExperienceServices;
using Eon.Services.ExperienceServices.CreatorServices;

namespace Store
{
    static class Store
    {
        /// <summary>Store.exe [address]; the address defaults to the Address setting.</summary>
        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Address"];
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            Console.WriteLine("Store page on " + address + " (Ctrl+C stops it)");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] page = Encoding.UTF8.GetBytes(Answer(context.Request));
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// A POST of the sign-in form lists the applications for a valid sign-in; anything else is
        /// a request whose session has ended.
        /// </summary>
        static string Answer(HttpListenerRequest request)
        {
            NameValueCollection form = null;
            if (request.HttpMethod == "POST" && request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                }
            }
            if (form == null || form["username"] == null)
            {
                Console.WriteLine(request.HttpMethod + " without sign-in: session expired");
                return Page("<meta http-equiv=\"refresh\" content=\"0;url=creator://sessionexpired\">",
                    "<p>Your session has ended. <a href=\"creator://sessionexpired\">Sign in again</a></p>");
            }
            UserData user;
            try
            {
                if (!EEPortalServices.RetrieveUserProfile(out user, form["username"], form["password"] ?? ""))
                {
                    Console.WriteLine("Sign-in refused for " + form["username"]);
                    return Page("", "<p>The e-mail address or the password is wrong.</p>");
                }
            }
            catch (FaultException ex)
            {
                return Page("", "<p>" + WebUtility.HtmlEncode(ex.Message) + "</p>");
            }
            StringBuilder list = new StringBuilder("<h1>Applications</h1><ul>");
            foreach (EonContent application in EEPortalServices.GetContents(FileFormat.APPLICATION))
            {
                list.AppendFormat("<li><a href=\"creator://eonapplication_{0}_{1}\">{2}</a></li>", user.UserID, application.ContentID, WebUtility.HtmlEncode(application.Name));
            }
            Console.WriteLine("Signed in " + user.LoginEmail);
            return Page("", list.Append("</ul>").ToString());
        }

        static string Page(string head, string body)
        {
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Store</title>" + head + "</head><body>" + body + "</body></html>";
        }
    }
}
