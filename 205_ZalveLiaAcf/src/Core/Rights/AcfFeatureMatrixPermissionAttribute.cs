using System;
using System.Security;
using System.Security.Permissions;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Specifies a security permission attribute for making demands
    /// on members subject to a linking time and inheritance demands
    /// of link time demands based on the local feature matrix permissions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = true, Inherited = false)]
    [Serializable]
    internal class AcfFeatureMatrixPermissionAttribute : CodeAccessSecurityAttribute
    {
        /// <summary>
        /// Declare constructors.
        /// </summary>
        /// <param name="action"></param>
        public AcfFeatureMatrixPermissionAttribute(SecurityAction action)
            : base(action)
        {
            // Defaults apply when the attribute names no access, plugin or feature.
            FeatureAccess = AcfFeaturePermissionAccess.NoAccess;
            PluginGuid = string.Empty;
            FeatureID = string.Empty;
            Action = action;
        }

        /// <summary>
        /// Gets or sets the identity access to a feature in the feature matrix.
        /// </summary>
        public AcfFeaturePermissionAccess FeatureAccess
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the feature matrix plugin unique identifier.
        /// </summary>
        public string PluginGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the feature matrix feature identifier.
        /// </summary>
        public string FeatureID
        {
            get;
            set;
        }

        /// <summary>
        /// Constructs an object of type AcfFeatureMatrixPermission.
        /// </summary>
        /// <returns>An object of type AcfFeatureMatrixPermission.</returns>
        public override IPermission CreatePermission()
        {
            // Create the permission.
            IAcfFeaturePermission featurePermission = null;
            // Get and test an AcfFeatureMatrix.
            IAcfFeatureMatrix featureMatrix = Package.GetGlobalService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (featureMatrix != null)
            {
                IAcfGlobalFeatureMatrix globalFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();
                // Create the IdFactory for the objects from the InstanceId construction helper in the global matrix.
                IAcfIdFactory idFactory = globalFeatureMatrix;
                if (globalFeatureMatrix != null && idFactory != null)
                {
                    // Create the URI name to lookup the local matrix.
                    Guid pluginGuid = new Guid(PluginGuid);
                    IAcfLocalFeatureMatrix localMatrix = globalFeatureMatrix.GetLocalFeatureMatrix(idFactory.New(pluginGuid));
                    if (localMatrix != null)
                    {
                        // Create the feature permission.
                        featurePermission = ((IAcfFeaturePermissionFactory)localMatrix).New(idFactory.New(pluginGuid, FeatureID));
                        // An unrestricted attribute sets the permission state and leaves
                        // FeatureAccess unused.
                        if (Unrestricted)
                        {
                            featurePermission.FeaturePermissionState = PermissionState.Unrestricted;
                        }
                        else
                        {
                            featurePermission.FeaturePermissionAccess = FeatureAccess;
                        }
                    }
                    else
                    {
                        // Every failure to resolve a matrix surfaces as ArgumentException, so
                        // callers cannot tell which lookup failed.
                        throw new ArgumentException();
                    }

                    // If this is a demand, test the identity.
                    if (Action == SecurityAction.Demand)
                    {
                        IAcfFeaturePermission testFeaturePermission;
                        if (Unrestricted)
                        {
                            testFeaturePermission = ((IAcfFeaturePermissionFactory)globalFeatureMatrix).New(((IAcfIdFactory)globalFeatureMatrix).New(pluginGuid, FeatureID), PermissionState.Unrestricted);
                        }
                        else
                        {
                            testFeaturePermission = ((IAcfFeaturePermissionFactory)globalFeatureMatrix).New(((IAcfIdFactory)globalFeatureMatrix).New(pluginGuid, FeatureID), FeatureAccess);
                        }
                        if (testFeaturePermission != null)
                        {
                            // Throws SecurityException if the current identity lacks the feature,
                            // so CreatePermission itself acts as the check.
                            testFeaturePermission.Demand();
                        }
                        else
                        {
                            throw new ArgumentException();
                        }
                    }
                }
                else
                {
                    throw new ArgumentException();
                }
            }
            else
            {
                throw new ArgumentException();
            }

            // Return the AcfFeatureMatrixPermission.
            return featurePermission;
        }
    }
}
