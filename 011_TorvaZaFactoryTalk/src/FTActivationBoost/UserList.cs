using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// The users whose hives are loaded under HKEY_USERS, keyed by SID (the system user included).
    /// </summary>
    internal class UserList : IUserList
    {
        public List<string> All()
        {
            List<string> users = new List<string>();
            foreach (string name in Registry.Users.GetSubKeyNames())
            {
                // ".DEFAULT" is the logon screen's profile and "<SID>_Classes" a second hive of
                // a user already listed.
                if (name.StartsWith("S-") && !name.EndsWith("_Classes", StringComparison.OrdinalIgnoreCase))
                {
                    users.Add(name);
                }
            }
            return users;
        }

        public List<string> AllExcept(string skipUser)
        {
            List<string> users = All();
            users.RemoveAll(user => string.Equals(user, skipUser, StringComparison.OrdinalIgnoreCase));
            return users;
        }
    }
}
