/*
 * Declares a COM-visible contract for the security session, users and rights. Users are created
 * with a name and password and then addressed by the int id AddUser returns. The right list can be
 * read, replaced as a whole, or have one right renamed.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager
{
    /// <summary>
    /// Summary description for IPVcSecurityManager.
    /// </summary>
    [ComVisibleAttribute(true), 
    Guid("1A2D293D-AD38-4da3-A918-D6B7EC3EFC74")]
    public interface IPVcSecurityManager
    {
        bool GetSecuritySession(ref SecuritySession session);

        bool SetSecuritySessionProperty(string propName, object propValue);

        bool GetSecuritySessionProperty(string propName, out object propValue);

        bool GetUser(int id, 
             ref User user);

        bool GetUsers(out List<User> users);

        bool AddUser(string userName, 
            string password,
            bool passwordModifiable,
            out int id);

        bool RemoveUser(int id);

        /// <summary>
        /// Authentication is scoped by an application id as well as the user's name and password.
        /// </summary>
        bool Authenticate(int appId,
            string userName,
            string password);

        bool SetUserProperty(int id, string propName, object propValue);

        bool GetUserProperty(int id, string propName, out object propValue);

        bool SetUserPassword(int id, string password);

        /// <summary>
        /// The list is passed by ref, so the callee may fill it or swap it for a new instance.
        /// </summary>
        bool GetRightList(ref List<string> rightList);

        bool SetRightList(List<string> rightList);

        bool RenameRight(string fromName, string toName);
    }
}
