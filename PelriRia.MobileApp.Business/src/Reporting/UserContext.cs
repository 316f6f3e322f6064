/*
 * Lazily created single instance holding string key/value pairs that the error reporter attaches
 * to every error it tracks.
 */
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Reporting
{
    public class UserContext
    {
        private UserContext()
        {
            Infos = new Dictionary<string, string>();
        }

        private static UserContext current;
        public static UserContext Current
        {
            get
            {
                if (current == null)
                {
                    current = new UserContext();
                }

                return current;
            }
        }

        public Dictionary<string, string> Infos { get; private set; }

        /// <summary>
        /// An existing key is overwritten; value.ToString() is stored, so a null value throws
        /// NullReferenceException.
        /// </summary>
        public void AddInfo(string name, object value)
        {
            if (Infos.ContainsKey(name))
            {
                Infos[name] = value.ToString();
            }
            else
            {
                Infos.Add(name, value.ToString());
            }
        }
    }
}
