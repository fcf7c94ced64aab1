using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcSettingsPackage.Security.VM
{
    /// <summary>
    /// The users and access rights of the open application, as the security editors and the
    /// report show them. Rights pairs each right's name with the user property the grid binds its
    /// column to ("Right0", "Right1", ...); the first right is the design right.
    /// </summary>
    public static class UserRightsVM
    {
        public const int USER_NAME_MAXLENGTH = 20;
        public const int USER_PASSWORD_MAXLENGTH = 20;
        public const int MAX_USERS = 50;
        public const int MAX_RIGHTS = 16;

        private const string RightPropertyPrefix = "Right";
        private const string NewRightName = "RIGHT";

        private static readonly List<string> s_RightNames = new List<string>();

        static UserRightsVM()
        {
            Users = new UserList();
            Rights = new List<KeyValuePair<string, string>>();
        }

        public static BindingList<VMUser> Users { get; private set; }

        public static List<KeyValuePair<string, string>> Rights { get; private set; }

        private static IPVcSecurityManager Service
        {
            get { return Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager; }
        }

        /// <summary>
        /// Reads the right list and the users from the application; without the service both stay
        /// empty.
        /// </summary>
        public static void Initialize()
        {
            Users.Clear();
            Rights.Clear();
            s_RightNames.Clear();
            IPVcSecurityManager service = Service;
            if (service == null)
            {
                return;
            }
            var rightList = new List<string>();
            if (service.GetRightList(ref rightList))
            {
                s_RightNames.AddRange(rightList);
            }
            UpdateRights();
            List<User> users;
            if (service.GetUsers(out users))
            {
                foreach (User user in users)
                {
                    Users.Add(CreateVMUser(user));
                }
            }
        }

        public static bool AddUser(string userName, string password, bool passwordModifiable)
        {
            IPVcSecurityManager service = Service;
            int id;
            if (service == null || Users.Count > MAX_USERS || !service.AddUser(userName, password, passwordModifiable, out id))
            {
                return false;
            }
            var user = new User();
            if (!service.GetUser(id, ref user))
            {
                user = new User { Id = id, Name = userName, PasswordModifiable = passwordModifiable };
            }
            user.Id = id;
            Users.Add(CreateVMUser(user));
            return true;
        }

        public static bool RemoveUser(VMUser user)
        {
            IPVcSecurityManager service = Service;
            if (user == null || service == null || !service.RemoveUser(user.Id))
            {
                return false;
            }
            Users.Remove(user);
            return true;
        }

        /// <summary>
        /// Adds a right named RIGHT1, RIGHT2, ... (the first such name not in use), granted to no
        /// one; false at MAX_RIGHTS or when the application refuses the list.
        /// </summary>
        public static bool AddRight(out string rightName, out string rightProperty)
        {
            rightName = null;
            rightProperty = null;
            IPVcSecurityManager service = Service;
            if (service == null || s_RightNames.Count >= MAX_RIGHTS)
            {
                return false;
            }
            int number = 1;
            while (s_RightNames.Contains(NewRightName + number, StringComparer.OrdinalIgnoreCase))
            {
                number++;
            }
            var names = new List<string>(s_RightNames) { NewRightName + number };
            if (!service.SetRightList(names))
            {
                return false;
            }
            s_RightNames.Add(NewRightName + number);
            UpdateRights();
            rightName = Rights[Rights.Count - 1].Key;
            rightProperty = Rights[Rights.Count - 1].Value;
            foreach (VMUser user in Users)
            {
                user.Rights[rightProperty] = false;
            }
            return true;
        }

        /// <summary>
        /// Removes a right by name; UpdateUserRights then withdraws it from the users.
        /// </summary>
        public static bool RemoveRight(string rightName)
        {
            IPVcSecurityManager service = Service;
            int index = s_RightNames.FindIndex(n => string.Equals(n, rightName, StringComparison.OrdinalIgnoreCase));
            if (service == null || index <= 0)
            {
                return false;
            }
            var names = new List<string>(s_RightNames);
            names.RemoveAt(index);
            if (!service.SetRightList(names))
            {
                return false;
            }
            foreach (VMUser user in Users)
            {
                // The rights after the removed one move one property down.
                for (int i = index; i < s_RightNames.Count - 1; i++)
                {
                    user.Rights[RightPropertyPrefix + i] = user.Rights[RightPropertyPrefix + (i + 1)];
                }
                user.Rights.Remove(RightPropertyPrefix + (s_RightNames.Count - 1));
            }
            s_RightNames.RemoveAt(index);
            UpdateRights();
            return true;
        }

        /// <summary>
        /// Stores every user's granted rights, after rights were removed.
        /// </summary>
        public static bool UpdateUserRights()
        {
            return Users.Aggregate(true, (stored, user) => StoreGrantedRights(user) && stored);
        }

        public static bool RenameRight(string fromName, string toName)
        {
            IPVcSecurityManager service = Service;
            int index = s_RightNames.FindIndex(n => string.Equals(n, fromName, StringComparison.OrdinalIgnoreCase));
            if (service == null || index < 0 || string.IsNullOrEmpty(toName)
                || s_RightNames.Contains(toName, StringComparer.OrdinalIgnoreCase) || !service.RenameRight(s_RightNames[index], toName))
            {
                return false;
            }
            s_RightNames[index] = toName;
            UpdateRights();
            return true;
        }

        public static bool ResetUserPassword(int id, string password)
        {
            IPVcSecurityManager service = Service;
            return service != null && service.SetUserPassword(id, password);
        }

        internal static bool SetUserProperty(int id, string propertyName, object value)
        {
            IPVcSecurityManager service = Service;
            return service != null && service.SetUserProperty(id, propertyName, value);
        }

        internal static bool StoreGrantedRights(VMUser user)
        {
            var granted = Rights.Where(r => user.Rights.ContainsKey(r.Value) && user.Rights[r.Value]).Select(r => r.Key);
            return SetUserProperty(user.Id, "GrantedRights", string.Join(",", granted));
        }

        private static void UpdateRights()
        {
            Rights.Clear();
            for (int i = 0; i < s_RightNames.Count; i++)
            {
                Rights.Add(new KeyValuePair<string, string>(s_RightNames[i], RightPropertyPrefix + i));
            }
        }

        private static VMUser CreateVMUser(User user)
        {
            var vmUser = new VMUser(user.Id, user.Name, user.PasswordModifiable);
            foreach (KeyValuePair<string, string> right in Rights)
            {
                vmUser.Rights[right.Value] = user.GrantedRightList.Contains(right.Key, StringComparer.OrdinalIgnoreCase);
            }
            return vmUser;
        }

        /// <summary>
        /// The users as the grid binds them: besides the user's own properties, one check box
        /// property per right.
        /// </summary>
        private class UserList : BindingList<VMUser>, ITypedList
        {
            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                var properties = TypeDescriptor.GetProperties(typeof(VMUser)).Cast<PropertyDescriptor>()
                    .Where(p => p.Name != "Rights").ToList();
                properties.AddRange(Rights.Select(r => (PropertyDescriptor)new RightDescriptor(r.Value)));
                return new PropertyDescriptorCollection(properties.ToArray());
            }

            public string GetListName(PropertyDescriptor[] listAccessors)
            {
                return string.Empty;
            }
        }

        private class RightDescriptor : PropertyDescriptor
        {
            public RightDescriptor(string name) : base(name, null)
            {
            }

            public override Type ComponentType
            {
                get { return typeof(VMUser); }
            }

            public override bool IsReadOnly
            {
                get { return false; }
            }

            public override Type PropertyType
            {
                get { return typeof(bool); }
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override object GetValue(object component)
            {
                bool granted;
                return ((VMUser)component).Rights.TryGetValue(Name, out granted) && granted;
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                ((VMUser)component).SetRight(Name, (bool)value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
