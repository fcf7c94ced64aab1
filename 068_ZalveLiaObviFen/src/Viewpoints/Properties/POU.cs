/*
 * Presents an Isa5Pou element in a property grid and lets users edit it there. The fixed
 * properties read straight from _element. Their setters first call EditUtils.MakeModifiable and
 * only then assign the new value. Through ITypeProxyProperties, GetProperties builds a list of
 * extra properties that depends on the element's concrete type, its language, its CustomFBD flag
 * and its interrupt support. GetValue and SetValue then read and write those extra properties
 * using the same string keys, so the constants below link all three methods.
 */
#region

using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Aam.Util;

using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Workbench.RtfText;
using RtfText = ZalveLia.Workbench.RtfText.RtfText;
using DisplayNameAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute;
using DescriptionAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute;
using CategoryAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute;

#endregion

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    public class POU : Symbolic<Isa5Pou>, ITypeProxyProperties
    {
        #region Constants

        /// <summary>
        /// These keys are shared by GetProperties, GetValue and SetValue, and each key picks a case
        /// in all three. TOKEN_LIMIT is backed by SFCFactor on Isa5FunctionBlock, and
        /// SYMBOL_MONITORING_EXTRA_BYTES is backed by SymbolsMonitoringExtraBytes on the same type.
        /// </summary>
        private const string DEBUG_INFO = "IsGenerateDebugInfo";
        private const string SYMBOL_MONITORING = "IsGeneratingMonitoringSymbols";
        private const string SYMBOL_MONITORING_EXTRA_BYTES = "SymbolsMonitoringExtraBytes";
        private const string TOKEN_LIMIT = "TokenLimit";
        private const string POU_IS_INTERRUPT = "IsInterrupt";
        private const string POU_INTERRUPT_PARAMETERS = "InterruptParameters";

        #endregion

        #region Public Methods

        /// <summary>
        /// Puts the element's name into the localized POU class-name format string.
        /// </summary>
        public override string GetClassName()
        {
            return string.Format(Globalization.Viewpoints.ClassNamePOU, _element.Name);
        }

        #endregion

        #region public members

        [DisplayNameAttribute("Comment")]
        [DescriptionAttribute("CommentElement")]
        [CategoryAttribute("CategoryInfo")]
        public virtual string Comment
        {
            get
            {
                return _element.Comment;
            }
            set
            {
                // If MakeModifiable returns false, the edit is dropped silently. If the user
                // cancels the password prompt, the exception is caught and rethrown only when
                // WarningOnPasswordCancelationFromPropertyWindow returns true; otherwise it is
                // swallowed and the comment keeps its old value.
                try
                {
                    if (!EditUtils.MakeModifiable(_element))
                    {
                        return;
                    }
                    _element.Comment = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                    {
                        throw;
                    }
                }
            }
        }

        [DisplayNameAttribute("Description")]
        [CategoryAttribute("CategoryInfo")]
        [DescriptionAttribute("DescriptionElement")]
        public virtual RtfText Documentation
        {
            get
            {
                // Builds a new RtfText on every read, using the current text and a callback that
                // writes edits back to _element.Documentation. Unlike the other setters, this
                // write path does not go through MakeModifiable or the password-cancel handling.
                return new RtfText(_element.Documentation, s => _element.Documentation = s);
            }
        }

        [CategoryAttribute("CategoryInfo")]
        [DescriptionAttribute("PathElement")]
        [DisplayNameAttribute("Path")]
        public virtual string Path
        {
            get
            {
                // Only POUs in the Resource category have a file-system path, so every other
                // category shows an empty string.
                if (_element.Category != AcfPouCategory.Resource)
                {
                    return string.Empty;
                }
                return _element.GetFileSystemPath(AcfFileSystemBindingKind.Path).FullName;
            }
        }

        [CategoryAttribute("CategoryInfo")]
        [DisplayNameAttribute("PouOrder")]
        [DescriptionAttribute("PouOrderDescription")]
        public virtual int Order
        {
            get
            {
                return (_element.Order);
            }
            set
            {
                try
                {
                    // Follows the same modify-then-assign pattern as Comment: an element that
                    // cannot be made modifiable keeps its order, and a cancelled password prompt
                    // is rethrown only when the warning helper returns true.
                    if (!EditUtils.MakeModifiable(_element))
                    {
                        return;
                    }
                    _element.Order = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The ReadOnly attribute stops editing in the grid, but the setter still passes straight
        /// through to base.Name for code that assigns it directly.
        /// </summary>
        [ReadOnly(true)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [DescriptionAttribute("PouLanguageDescription")]
        [DisplayNameAttribute("PouLanguage")]
        [CategoryAttribute("CategoryInfo")]
        public virtual string Language
        {
            get
            {
                // A missing element shows an empty language instead of throwing.
                if (_element == null)
                {
                    return string.Empty;
                }
                // A CustomFBD value of exactly 1 overrides the stored language. For example, an
                // FBD element with CustomFBD set to 1 shows FbdCustom rather than the name of its
                // Language enum value.
                if (_element.CustomFBD == 1)
                {
                    return AcfLanguageContainerKind.FbdCustom.ToString();
                }
                return _element.Language.ToString();
            }
        }

        [DescriptionAttribute("IsPasswordProtectedDescription")]
        [CategoryAttribute("CategoryInfo")]
        [DisplayNameAttribute("IsPasswordProtected")]
        public virtual bool IsPasswordProtected
        {
            get
            {
                // Reports false when there is no element, instead of dereferencing null.
                return _element != null && _element.IsPasswordProtected;
            }
        }

        #endregion

        #region ITypeProxyProperties Members

        public virtual IList<TypeProxyProperty> GetProperties()
        {
            // All seven descriptors are built up front, and only the ones that suit the element
            // are added to the returned list. Each descriptor's key is the one GetValue and
            // SetValue switch on.
            var generateDebugInfo = new TypeProxyProperty(DEBUG_INFO, typeof(bool))
            {
                DisplayName = Globalization.Viewpoints.GenerateDebugInfo,
                Description = Globalization.Viewpoints.GenerateDebugInfoDescription,
                Category = Globalization.Viewpoints.CategoryCodeGeneration,
            };
            var generateSymbolsMonitoring = new TypeProxyProperty(SYMBOL_MONITORING, typeof(bool))
            {
                DisplayName = Globalization.Viewpoints.GenerateSymbolsMonitoring,
                Description = Globalization.Viewpoints.GenerateSymbolsMonitoringDescription,
                Category = Globalization.Viewpoints.CategoryCodeGeneration
            };
            var symbolsMonitoringExtraBytes = new TypeProxyProperty(SYMBOL_MONITORING_EXTRA_BYTES, typeof(int))
            {
                DisplayName = Globalization.Viewpoints.InstanceSymbolsExtraBytes,
                Description = Globalization.Viewpoints.InstanceSymbolsExtraBytesDescription,
                Category = Globalization.Viewpoints.CategoryCodeGeneration
            };
            var numberOfTokens = new TypeProxyProperty(TOKEN_LIMIT, typeof(int))
            {
                DisplayName = Globalization.Viewpoints.TokensLimit,
                Description = Globalization.Viewpoints.TokensLimitDescription,
                Category = Globalization.Viewpoints.CategorySettings
            };
            var isInterrupt = new TypeProxyProperty(POU_IS_INTERRUPT, typeof(bool))
                                  {
                                      DisplayName = Globalization.Viewpoints.ProgramIsInterrupt,
                                      Description = Globalization.Viewpoints.ProgramIsInterruptDescription,
                                      Category = Globalization.Viewpoints.CategorySettings
                                  };
            // Uses the same key as isInterrupt and differs only in IsReadOnly. At most one of
            // isInterrupt, readOnlyIsInterrupt and interruptsParameters is ever added.
            var readOnlyIsInterrupt = new TypeProxyProperty(POU_IS_INTERRUPT, typeof(bool))
                                          {
                                              DisplayName = Globalization.Viewpoints.ProgramIsInterrupt,
                                              Description = Globalization.Viewpoints.ProgramIsInterruptDescription,
                                              Category = Globalization.Viewpoints.CategorySettings,
                                              IsReadOnly = true
                                          };
            // Read-only, and SetValue has no case for this key, so its value is only ever produced
            // by GetValue.
            var interruptsParameters = new TypeProxyProperty(POU_INTERRUPT_PARAMETERS, typeof(InterruptParameters))
                                           {
                                               DisplayName = Globalization.Viewpoints.ProgramInterruptParameters,
                                               Description = Globalization.Viewpoints.ProgramInterruptParametersDescription,
                                               Category = Globalization.Viewpoints.CategorySettings,
                                               IsReadOnly = true
                                           };

            // Read once here and used below to choose between the editable and read-only interrupt
            // entries.
            bool isInterruptsNodeSupported = Isa5Settings.Current.IsInterruptsNodeSupported;


            var list = new List<TypeProxyProperty>();
            // The properties offered depend on the element's type and language. For example, an IL
            // function block gets debug info, symbols monitoring and extra bytes, while an IL
            // program gets only the first two. An LD function block gets only the token limit. Any
            // type or language not matched here adds nothing at this stage.
            if (_element is Isa5FunctionBlock)
            {
                if (_element.Language == Isa5Language.LD)
                {
                    list.Add(numberOfTokens);
                }
                else if (_element.Language == Isa5Language.ST)
                {
                    list.Add(generateDebugInfo);
                }
                else if (_element.Language == Isa5Language.IL)
                {
                    list.Add(generateDebugInfo);
                    list.Add(generateSymbolsMonitoring);
                    list.Add(symbolsMonitoringExtraBytes);
                }
                else if (_element.Language == Isa5Language.FBD)
                {
                    // A custom FBD (CustomFBD == 1) leaves out the debug-info option but keeps
                    // symbols monitoring and extra bytes.
                    if (_element.CustomFBD != 1)
                    {
                        list.Add(generateDebugInfo);
                    }
                    list.Add(generateSymbolsMonitoring);
                    list.Add(symbolsMonitoringExtraBytes);
                }
            }
            else if (_element is Isa5Program)
            {
                if (_element.Language == Isa5Language.ST)
                {
                    list.Add(generateDebugInfo);
                }
                else if (_element.Language == Isa5Language.IL)
                {
                    list.Add(generateDebugInfo);
                    list.Add(generateSymbolsMonitoring);
                }
                else if (_element.Language == Isa5Language.FBD)
                {
                    // Same rule for programs: a custom FBD drops debug info but still offers
                    // symbols monitoring.
                    if (_element.CustomFBD != 1)
                    {
                        list.Add(generateDebugInfo);
                    }
                    list.Add(generateSymbolsMonitoring);
                }
                else if (_element.Language == Isa5Language.SFC)
                {
                    list.Add(generateDebugInfo);
                }
            }
            else if (_element is Isa5Function)
            {
                if (_element.Language == Isa5Language.ST)
                {
                    list.Add(generateDebugInfo);
                }
                else if (_element.Language == Isa5Language.IL)
                {
                    list.Add(generateDebugInfo);
                }
                else if (_element.Language == Isa5Language.SFC)
                {
                    list.Add(generateDebugInfo);
                }
                else if (_element.Language == Isa5Language.FBD && _element.CustomFBD != 1)
                {
                    list.Add(generateDebugInfo);
                }
            }

            // An interrupt entry is added only when the element supports interrupts, its parent is
            // not an Isa5Program, and the device has interrupts. This check runs after the
            // language-based entries, so the interrupt entry always comes last in the list.
            if (_element.SupportsInterrupts && !(_element.Parent is Isa5Program)) 
            {
                if (Interrupts.DeviceHasInterrupts(_element))
                {
                    if (isInterruptsNodeSupported)
                    {
                        // An element that is already an interrupt shows its read-only parameters
                        // instead of the flag, so the flag cannot be cleared here. A non-interrupt
                        // element shows the editable flag. When the interrupts node is not
                        // supported, the read-only flag is shown instead.
                        list.Add(_element.IsInterrupt ? interruptsParameters : isInterrupt);
                    }
                    else
                    {
                        list.Add(readOnlyIsInterrupt);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null for any key it does not recognise.
        /// </summary>
        public virtual object GetValue(string index)
        {
            switch (index)
            {
                case DEBUG_INFO:
                    return _element.IsGenerateDebugInfo;
                case SYMBOL_MONITORING:
                    return _element.IsGeneratingMonitoringSymbols;
                case SYMBOL_MONITORING_EXTRA_BYTES:
                    // This cast and the one for TOKEN_LIMIT hold for keys offered by
                    // GetProperties, because those two keys are listed only for Isa5FunctionBlock
                    // elements.
                    return ((Isa5FunctionBlock)_element).SymbolsMonitoringExtraBytes;
                case TOKEN_LIMIT:
                    return ((Isa5FunctionBlock)_element).SFCFactor;
                case POU_IS_INTERRUPT:
                    return _element.IsInterrupt;
                case POU_INTERRUPT_PARAMETERS:
                    // Stays at its default value unless the element is an Isa5Program, in which
                    // case it is built from that program.
                    var parameters = default(InterruptParameters);
                    var isa5Program = _element as Isa5Program;
                    if (isa5Program != null)
                    {
                        parameters = new InterruptParameters(isa5Program);
                    }
                    return parameters;
            }
            return null;
        }

        /// <summary>
        /// MakeModifiable is checked once, before the switch, so an element that cannot be made
        /// modifiable ignores every key. Each case wraps its assignment in the same password-cancel
        /// handling as the property setters. The value is unboxed with a direct (bool) or (int)
        /// cast, so a value of any other type throws InvalidCastException.
        /// </summary>
        public virtual void SetValue(string index, object value)
        {
            if (!EditUtils.MakeModifiable(_element))
            {
                return;
            }
            switch (index)
            {
                case DEBUG_INFO:
                    try
                    {
                        // Debug info is set on the base POU type, which is why no cast is needed
                        // here.
                        _element.IsGenerateDebugInfo = (bool)value;
                    }
                    catch (Isa5PasswordPromptCanceledByUserException)
                    {
                        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                        {
                            throw;
                        }
                    }
                    break;
                case SYMBOL_MONITORING:
                    try
                    {
                        _element.IsGeneratingMonitoringSymbols = (bool)value;
                    }
                    catch (Isa5PasswordPromptCanceledByUserException)
                    {
                        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                        {
                            throw;
                        }
                    }
                    break;
                case SYMBOL_MONITORING_EXTRA_BYTES:
                    try
                    {
                        ((Isa5FunctionBlock)_element).SymbolsMonitoringExtraBytes = (int)value;
                    }
                    catch (Isa5PasswordPromptCanceledByUserException)
                    {
                        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                        {
                            throw;
                        }
                    }
                    break;
                case TOKEN_LIMIT:
                    try
                    {
                        ((Isa5FunctionBlock)_element).SFCFactor = (int)value;
                    }
                    catch (Isa5PasswordPromptCanceledByUserException)
                    {
                        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                        {
                            throw;
                        }
                    }
                    break;
                case POU_IS_INTERRUPT:

                    try
                    {
                        // POU_INTERRUPT_PARAMETERS has no case, so a write with that key, or with
                        // any unknown key, changes nothing after MakeModifiable succeeds.
                        _element.IsInterrupt = (bool)value;
                    }
                    catch (Isa5PasswordPromptCanceledByUserException)
                    {
                        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
                        {
                            throw;
                        }
                    }
                   
                    break;
            }
        }

        #endregion
    }
}
