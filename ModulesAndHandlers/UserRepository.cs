/*
 * Stores users as user elements with openId, email and fullName attributes in one XML file under
 * App_Data. Each lookup and save reloads the whole file under a lock shared by all instances.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace ModulesAndHandlers
{
    public enum ValidationResults
    {
        Found,
        New,
        Failed,
        NotMatched
    }

    public class User
    {
        public string OpenId { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
    }

    /// <summary>
    /// The site's users, kept by their OpenID claimed identifier in App_Data/Users.xml.
    /// </summary>
    public class UserRepository
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Resolved when the repository is built, so it must be created while HttpContext.Current
        /// is set.
        /// </summary>
        private readonly string _path = HttpContext.Current.Server.MapPath("~/App_Data/Users.xml");

        private XDocument Load()
        {
            // A missing file reads as an empty users root, so lookups return null until the first
            // save writes it.
            return File.Exists(_path) ? XDocument.Load(_path) : new XDocument(new XElement("users"));
        }

        public User GetUserFromOpenId(string openId)
        {
            lock (_lock)
            {
                // Null when no element matches the OpenId; an absent attribute gives a null field.
                return Load().Root.Elements("user")
                    .Where(e => (string)e.Attribute("openId") == openId)
                    .Select(e => new User { OpenId = openId, Email = (string)e.Attribute("email"), FullName = (string)e.Attribute("fullName") })
                    .FirstOrDefault();
            }
        }

        /// <summary>Adds the user or updates the one with the same OpenId; false when it could not be stored.</summary>
        public bool Save(User user)
        {
            lock (_lock)
            {
                try
                {
                    XDocument doc = Load();
                    // Dropping the old element and appending a new one keeps one element per
                    // OpenId and moves an updated user to the end.
                    doc.Root.Elements("user").Where(e => (string)e.Attribute("openId") == user.OpenId).Remove();
                    doc.Root.Add(new XElement("user", new XAttribute("openId", user.OpenId),
                        new XAttribute("email", user.Email ?? ""), new XAttribute("fullName", user.FullName ?? "")));
                    // Creates App_Data when absent, so the first save can succeed.
                    Directory.CreateDirectory(Path.GetDirectoryName(_path));
                    doc.Save(_path);
                    return true;
                }
                catch (IOException)
                {
                    // Only I/O and access errors become false; any other exception escapes.
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }
    }
}
