/*
 * Manages the security session settings and the list of users through the IPVcSecurityManager
 * bridge service. Its property list comes from SecuritySession, with DefaultRightList replaced by
 * a hand-added RightList, and reads and writes go to the session property calls. LoadChildren
 * builds one GraphicTerminalUser child per user from the service. AddUser creates a user with the
 * first free name of the form USER1, USER2 and so on. RemoveUser deletes a user from the service
 * and then from Children.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalUserAccountManager : GraphicTerminalTypeBase, IGraphicTerminalUserAccountManager
    {
        public GraphicTerminalUserAccountManager()
        {
            LoadInternalPropertyList(typeof(SecuritySession));
            // DefaultRightList is dropped, and RightList is added as a string property with equal
            // display and designtime names.
            InternalPropertyList.RemoveAll(x => x.DesigntimeName == "DefaultRightList");
            InternalPropertyList.Add(new GraphicTerminalPropertyInfo{Name = "RightList", PropertyType = typeof(string), Description = "", DesigntimeName = "RightList"});
        }

        public override object GetProperty(string propertyName)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return null;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();
            if (service == null)
            {
                return null;
            }

            object value;

            // The result flag isn't checked; value is whatever the service places in it.
            service.GetSecuritySessionProperty(propertyName, out value);

            return value;
        }

        public override bool LoadChildren()
        {
            // Clearing first means a reload replaces the children. If the service is missing or
            // the user fetch fails, Children stays empty and false is returned.
            Children.Clear();

            var sercie = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();

            if (sercie == null)
            {
                return false;
            }

            List<User> users;

            if (!sercie.GetUsers(out users))
            {
                return false;
            }

            foreach (var user in users)
            {
                // Each wrapper needs its user ID and the provider before its own LoadChildren and
                // property calls.
                var userWrapper = new GraphicTerminalUser
                {
                    ID = user.Id,
                    BridgeServicesProvider = BridgeServicesProvider,
                };

                userWrapper.LoadChildren();

                Children.Add(userWrapper);
            }

            return true;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();

            if (service == null)
            {
                return false;
            }

            return service.SetSecuritySessionProperty(propertyName, value);
        }

        [Description("CreateChild")]
        public IGraphicTerminalUser AddUser()
        {
            var service = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();

            if (service == null)
            {
                return null;
            }

            List<User> users;

            // The user list feeds the name search below; the success flag of this call isn't
            // checked.
            service.GetUsers(out users);

            // Counts up from 1 until a name is unused. For example, with USER1 and USER3 taken,
            // USER1 matches, the count moves to 2, USER2 is free, and USER2 is chosen. The
            // comparison is exact and case-sensitive.
            var currentCount = 1;

            string strUserName;

            while (true)
            {
                strUserName = "USER" + currentCount;

                if (users.Find(x => x.Name == strUserName) == null)
                {
                    break;
                }

                currentCount += 1;
            }

            int newId;

            // If the service refuses to create the user, null is returned and Children is
            // unchanged.
            if (!service.AddUser(strUserName, string.Empty, true, out newId))
            {
                return null;
            }

            // The new ID from the service becomes the wrapper's ID. Unlike in LoadChildren, the
            // wrapper's LoadChildren isn't called here.
            var userItem = new GraphicTerminalUser
            {
                ID = newId,
                BridgeServicesProvider = BridgeServicesProvider
            };

            Children.Add(userItem);

            return userItem;
        }

        public bool RemoveUser(IGraphicTerminalUser iUser)
        {
            // Only this concrete wrapper carries the ID the service needs; any other
            // implementation, or null, returns false.
            var user = iUser as GraphicTerminalUser;
            if (user == null)
            {
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();

            if (service == null)
            {
                return false;
            }

            if (!service.RemoveUser(user.ID))
            {
                return false;
            }

            // The wrapper leaves Children only after the service removed the user, so a failed
            // call changes neither the service nor the list.
            this.Children.Remove(user);
            return true;
        }
    }
}
