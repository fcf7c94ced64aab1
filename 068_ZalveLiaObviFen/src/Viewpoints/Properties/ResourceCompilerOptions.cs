/*
 * Presents an Isa5Resource's compiler switches in a property grid. ResourceCompilerOptions is an
 * expandable wrapper whose boolean properties read and write the resource directly. Every setter
 * handles a cancelled password prompt in the same way. Its SingleTypeDescriptionProvider attribute
 * makes ResourceCompilerOptionsTypeDescriptor supply the listed properties, their localized labels
 * and their category. Compiler verification is added only when
 * TypeDescriptorContext.EnableCVTIsEnabled() holds. The optimized TIC code row uses a nested
 * descriptor that turns read-only when the resource's current target lacks that feature, and
 * turning code optimization off also clears that option.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    public class ResourceCompilerOptionsTypeDescriptor : DynamicCustomTypeDescriptor
    {
        public ResourceCompilerOptionsTypeDescriptor(ICustomTypeDescriptor parent) : base(parent)
        {
        }

        /// <summary>
        /// The list is built anew on each call. The first argument of every entry names a
        /// ResourceCompilerOptions property; the next three are its localized display name,
        /// description and category.
        /// </summary>
        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            var propertyDescriptorInfos = new List<ActivatorInfo>() ;

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "CheckArray",
                                Globalization.Viewpoints.CheckArrayIndex,
                                Globalization.Viewpoints.CheckArrayIndexDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "IsFunctionInternalStateEnabled",
                                Globalization.Viewpoints.FunctionInternalStateEnable,
                                Globalization.Viewpoints.FunctionInternalStateEnableDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "CodeOptimizationEnabled",
                                Globalization.Viewpoints.EnableCodeOptimization,
                                Globalization.Viewpoints.EnableCodeOptimizationDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            // This entry uses the nested descriptor, whose constructor takes the same four values
            // after the base descriptor, so this row can become read-only on its own.
            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(TargetFeaturingOptimizedTicCodePropertyDescriptor),
                        new object[]
                            {
                                "TargetSupportsOptimizedTicCode",
                                Globalization.Viewpoints.TargetSupportsOptimizedTicCode,
                                Globalization.Viewpoints.TargetSupportsOptimizedTicCodeDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "IsGeneratingMapFile",
                                Globalization.Viewpoints.GenerateMapFile,
                                Globalization.Viewpoints.GenerateMapFileDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "IsDumpingPous",
                                Globalization.Viewpoints.DumpPOUFiles,
                                Globalization.Viewpoints.DumpPOUFilesDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "IsDumpingConfigurations",
                                Globalization.Viewpoints.DumpConfigurationsFiles,
                                Globalization.Viewpoints.DumpConfigurationsFilesDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            propertyDescriptorInfos.Add(
                new ActivatorInfo(
                    typeof(OnlineFeaturedPropertyDescriptor),
                        new object[]
                            {
                                "IsDumpingNetworks",
                                Globalization.Viewpoints.DumpNetwork,
                                Globalization.Viewpoints.DumpNetworkDescription,
                                Globalization.Viewpoints.CategoryGeneral
                            }));

            // Compiler verification is listed only when EnableCVTIsEnabled returns true while the
            // list is being built. The property itself exists on ResourceCompilerOptions either
            // way.
            if (TypeDescriptorContext.EnableCVTIsEnabled())
            {
                propertyDescriptorInfos.Add(
                    new ActivatorInfo(
                        typeof(OnlineFeaturedPropertyDescriptor),
                            new object[]
                                {
                                    "EnableCompilerVerification",
                                    Globalization.Viewpoints.EnableCompilerVerification,
                                    Globalization.Viewpoints.EnableCompilerVerificationDescription,
                                    Globalization.Viewpoints.CategoryGeneral
                                }));
            }

            return propertyDescriptorInfos.ToArray();
        }
        #region Class TargetFeaturingOptimizedTicCodePropertyDescriptor
        class TargetFeaturingOptimizedTicCodePropertyDescriptor : OnlineFeaturedPropertyDescriptor
        {
            /// <summary>
            /// Written by GetValue and read by IsReadOnly, so the read-only answer follows the
            /// component last passed to GetValue. Before any read, it is null and the base answer
            /// applies.
            /// </summary>
            Isa5Resource _gettingValueResource;

            public TargetFeaturingOptimizedTicCodePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category) : base(baseDescriptor, propertyName, displayName, description, category)
            {
            }

            public override object GetValue(object component)
            {
                ResourceCompilerOptions resourceCompilerOptions = component as ResourceCompilerOptions;
                // A component that is not a ResourceCompilerOptions resets the field to null.
                _gettingValueResource = resourceCompilerOptions == null ? null : resourceCompilerOptions.Resource;
                return base.GetValue(component);
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Example: when the recorded resource's current target does not feature
                    // optimized TIC code, the row is read-only whatever the base says. With no
                    // recorded resource, or a target that features it, base.IsReadOnly decides.
                    if (_gettingValueResource != null && !_gettingValueResource.IsCurrentTargetFeaturingOptimizedTicCode())
                    {
                        return true;
                    }
                    return base.IsReadOnly;
                }
            }
        }
        #endregion Class TargetFeaturingOptimizedTicCodePropertyDescriptor
    }

    /// <summary>
    /// The provider is given both the descriptor type and this type, so grid queries for
    /// ResourceCompilerOptions get ResourceCompilerOptionsTypeDescriptor.
    /// </summary>
    [TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<ResourceCompilerOptionsTypeDescriptor, ResourceCompilerOptions>))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ResourceCompilerOptions
    {
        /// <summary>
        /// The properties keep no copies and dereference this resource on every read and write, so
        /// it must be non-null before any of them is used.
        /// </summary>
        private readonly Isa5Resource _resource;

        public Isa5Resource Resource
        {
            get { return _resource; }
        }

        public ResourceCompilerOptions(Isa5Resource element)
        {
            _resource = element;
        }

        public virtual bool CheckArray
        {
            get
            {
                return _resource.CheckArray;
            }
            set
            {
                // The resource's setter may throw Isa5PasswordPromptCanceledByUserException.
                // WarningOnPasswordCancelationFromPropertyWindow(_resource) is then called, and
                // the exception propagates only when it returns true; otherwise the setter returns
                // normally. Every setter below repeats this.
                try
                {
                    _resource.CheckArray = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        public virtual bool IsDisableAccessFBLocalVar
        {
            get
            {
                return _resource.IsDisableAccessFBLocalVar;
            }
            set
            {
                try
                {
                    _resource.IsDisableAccessFBLocalVar = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        public virtual bool IsFunctionInternalStateEnabled
        {
            get
            {
                return _resource.IsFunctionInternalStateEnabled;
            }
            set
            {
                try
                {
                    _resource.IsFunctionInternalStateEnabled = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        public virtual bool CodeOptimizationEnabled
        {
            get
            {
                return _resource.CodeOptimizationEnabled;
            }
            set
            {
                try
                {
                    _resource.CodeOptimizationEnabled = value;
                    // The resource is read back instead of using value, so the follow-up acts on
                    // what the resource actually holds. Example: after setting false,
                    // TargetSupportsOptimizedTicCode is also set to false through its own setter,
                    // which catches its own password cancellation. Setting true leaves the TIC
                    // option unchanged.
                    if (!_resource.CodeOptimizationEnabled)
                    {
                        TargetSupportsOptimizedTicCode = false;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        /// <summary>
        /// The nested descriptor makes this row read-only when the current target lacks the
        /// feature, and turning code optimization off resets it to false.
        /// </summary>
        public virtual bool TargetSupportsOptimizedTicCode
        {
            get
            {
                return _resource.TargetSupportsOptimizedTicCode;
            }
            set
            {
                try
                {
                    _resource.TargetSupportsOptimizedTicCode = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        /// <summary>
        /// Each getter reads the resource on every call, so a change made to the resource elsewhere
        /// shows on the next refresh of the grid.
        /// </summary>
        public virtual bool IsGeneratingMapFile
        {
            get
            {
                return _resource.IsGeneratingMapFile;
            }
            set
            {
                try
                {
                    _resource.IsGeneratingMapFile = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        /// <summary>
        /// Password cancellation is handled exactly as in CheckArray; the value is written straight
        /// to the resource with no other side effect.
        /// </summary>
        public virtual bool IsDumpingPous
        {
            get
            {
                return _resource.IsDumpingPous;
            }
            set
            {
                try
                {
                    _resource.IsDumpingPous = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        public virtual bool IsDumpingConfigurations
        {
            get
            {
                return _resource.IsDumpingConfigurations;
            }
            set
            {
                try
                {
                    _resource.IsDumpingConfigurations = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        public virtual bool IsDumpingNetworks
        {
            get
            {
                return _resource.IsDumpingNetworks;
            }
            set
            {
                try
                {
                    _resource.IsDumpingNetworks = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        /// <summary>
        /// The grid lists this property only when EnableCVTIsEnabled() is true, but code can read
        /// and write it at any time.
        /// </summary>
        public virtual bool EnableCompilerVerification
        {
            get
            {
                return _resource.EnableCompilerVerification;
            }
            set
            {
                try
                {
                    _resource.EnableCompilerVerification = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_resource))
                        throw;
                }
            }
        }

        /// <summary>
        /// Returns empty text so the collapsed row shows no summary beside the expand glyph.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }
}
