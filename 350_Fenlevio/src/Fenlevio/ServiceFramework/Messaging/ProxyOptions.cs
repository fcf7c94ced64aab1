/*
 * Chainable builder of the options dictionary handed to Framework.initializeProxy; each setter
 * stores its value under one fixed key and returns this.
 */
using System.Collections.Generic;
namespace Fenlevio.ServiceFramework.Messaging
{
    public class ProxyOptions
    {

        public Dictionary<string, object> Map
        {
            get { return map; }
        }

        public ProxyOptions setSessionTerminatedHandler(SessionTerminatedCallback handler)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each setter works only
            // once per instance.
            map.Add("session_terminated_event_handler", handler);
            return this;
        }

        public ProxyOptions setSessionSecurityToken(byte[] sessionSecurityToken)
        {
            map.Add("session_security_token", sessionSecurityToken);
            return this;
        }

        private Dictionary<string, object> map = new Dictionary<string, object>();

    }
}
