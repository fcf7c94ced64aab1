/*
 * Looks up a named string in the resources that belong to a given type; the method returns an
 * empty string on failure and never throws.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using System;
    using System.Text;
    using System.Resources;
    using JALROTIX.CommonLibrary.Utility;

    public static class ResourceHelper
    {
        private static ResourceManager resourceManager;
        private static Type resourceType;

        #region public functions

        public static string GetString(Type resourceSource, string resourceName)
        {
             string resourceStr = string.Empty;
             try
             {
                 // In the automation interface app, one ResourceManager is cached for the most
                 // recent type and rebuilt only when a different type is asked for. Otherwise a
                 // new manager is created on every call.
                 if(Utility.Utility.IsAutomationInterfaceApp)
                 {
                    if(resourceManager == null || resourceType != resourceSource)
                    {
                        resourceManager = new ResourceManager(resourceSource);
                        resourceType = resourceSource;
                    }
                    resourceStr = resourceManager.GetString(resourceName); 
                 }   
                else
                {                    
                    ResourceManager rm = new System.Resources.ResourceManager(resourceSource);
                    resourceStr = rm.GetString(resourceName);
                }
                 // A missing name yields an empty string. The exception thrown here is caught just
                 // below, so callers see only the empty result, as they do for any other lookup
                 // failure.
                 if (resourceStr == null)
                 {
                     resourceStr = string.Empty;
                     throw new Exception("Invalid resource name :" + resourceName);
                 }                 
             }
             catch (System.Exception)
             {
                
             }
             return resourceStr;
        }

        #endregion
    }
}
