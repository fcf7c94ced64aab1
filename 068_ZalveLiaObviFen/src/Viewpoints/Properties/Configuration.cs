/*
 * Exposes a configuration element to a property grid. A generic base stores the wrapped symbolic
 * element in Init and exposes Name and FullName. Configuration adds fixed properties plus two
 * dynamic ones, "SupportIEC61850" and "Target": GetProperties decides through the feature matrix
 * which of them to offer, and GetValue and SetValue route those same keys to the element. Most
 * setters write straight through to the element, swallowing a password-prompt cancellation unless
 * the warning helper returns true. Init must run before any getter, because only
 * IsPasswordProtected checks for a missing element.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using Acf;
  using Acf.Aam.Util;
  using Acf.Core.Authoring;
  using Acf.Core.Rights;
  using Acf.DeviceManagement;
  using ZalveLia.ObviFen.Globalization;
  using ZalveLia.ObviFen.Utilities;
  using ZalveLia.Workbench.RtfText;

  using ZalveLia.ObviFen.Control.Iec61131;
  using ZalveLia.ObviFen.DeviceManagement;
  using ZalveLia.ObviFen.Core.Authoring;
  using ZalveLia.ObviFen.Core.Rights;
  using ZalveLia.ObviFen.ComponentModel;
  using ZalveLia.ObviFen.Viewpoints.Properties.Converters;

  /// <summary>
  /// Symbolic class
  /// </summary>
  public abstract class Symbolic<T> : ITypeProxy where T : IAcfSymbolicElement
  {
    /// <summary>
    /// Object refeerance
    /// </summary>
    protected T _element;

    /// <summary>
    /// Get ClassName element
    /// </summary>
    /// <returns>Name name</returns>
    public abstract string GetClassName();

    /// <summary>
    /// Initialize
    /// </summary>
    /// <param name="component">Object Refrance</param>
    public virtual void Init(object component)
    {
      // A component of any other type is ignored, so a previously stored element, or the default,
      // stays in place.
      if (component is T)
      {
        _element = (T) component;
      }
    }

    /// <summary>
    /// Name property
    /// </summary>
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.Description("NameElement")]
    [SRIsa5.DisplayName("Name")]
    public virtual string Name
    {
      get
      {
        // There is no null check here, so reading Name before Init has stored an element throws.
        return _element.Name;
      }

      set
      {
        // Without an element the assignment is silently dropped.
        if (_element != null)
        {
          try
          {
                    // If the element cannot be made modifiable, the rename is abandoned without
                    // any error.
                    if (!EditUtils.MakeModifiable(_element, true))
                    {
                        return;
                    }
            
                  // The old name is kept so the rename can be rolled back when validation rejects
                  // it.
                  string name = _element.Name;
            _element.Name = value;
              IAcfVerifiablePart verifiable = _element as IAcfVerifiablePart;
              if (verifiable != null)
              {
                  // Validation runs after the assignment, so it checks the element as it is with
                  // the new name.
                  ICollection<IAcfValidationResult> validationResult = verifiable.Validator.Validate(_element);
                  // A non-empty result set is not a failure by itself; only results whose IsValid
                  // is false add lines.
                  if (validationResult.Count > 0)
                  {
                      System.Text.StringBuilder sb = new System.Text.StringBuilder();
                      foreach (IAcfValidationResult result in validationResult)
                      {
                          if (!result.IsValid)
                          {
                              sb.AppendLine(result.Message);
                          }
                      }

                      // An invalid result with an empty message still appends a line break, so it
                      // also triggers the rollback.
                      if (sb.Length > 0)
                      {
                          // The old name is restored before throwing so the element never keeps a
                          // rejected name. The exception carries every message, one per line, and
                          // is not caught by the handler below.
                          _element.Name = name;
                          throw new Exception(sb.ToString());
                      }
                  }
              }
          }
          catch (Isa5PasswordPromptCanceledByUserException)
          {
            // The cancellation is swallowed unless the helper returns true, in which case it is
            // rethrown with its original stack.
            if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element as IAcfServiceProviderElement))
            {
              throw;
            }
          }
        }
      }
    }

    /// <summary>
    /// Full Name
    /// </summary>
    [SRIsa5.DisplayName("FullName")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.Description("FullNameDescription")]
    public virtual string FullName
    {
      get
      {
        return _element.FullName;
      }
    }
  }

  /// <summary>
  /// Configuration class
  /// </summary>
  public class Configuration : Symbolic<Isa5Configuration>, ITypeProxyProperties
  {
    #region Public Method

    /// <summary>
    /// Get CalssName
    /// </summary>
    /// <returns>Name</returns>
    public override string GetClassName()
    {
      // The element's name is inserted into the resource format string.
      return string.Format(Viewpoints.ClassNameConfig, _element.Name);
    }

    #endregion

    #region Public Property

    /// <summary>
    /// Gets/Sets comment
    /// </summary>
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.Description("CommentElement")]
    [SRIsa5.DisplayName("Comment")]
    public virtual string Comment
    {
      get
      {
        return _element.Comment;
      }

      set
      {
        try
        {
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

    /// <summary>
    /// Gets description
    /// </summary>
    [SRIsa5.Description("DescriptionElement")]
    [SRIsa5.DisplayName("Description")]
    [SRIsa5.Category("CategoryInfo")]
    public virtual RtfText Documentation
    {
      get
      {
        // Each read builds a new wrapper around the current text, and edits reach the element only
        // through the callback.
        return new RtfText(_element.Documentation, (s) =>
            {
                _element.Documentation = s;
            });
      }
    }

    /// <summary>
    /// Gets path
    /// </summary>
    [SRIsa5.DisplayName("Path")]
    [SRIsa5.Description("PathElement")]
    [SRIsa5.Category("CategoryInfo")]
    public virtual string Path
    {
      get
      {
        // Reports the full path of the element's file binding.
        return _element.GetFileSystemPath(AcfFileSystemBindingKind.File).FullName;
      }
    }

    /// <summary>
    /// Gets/Sets the Isa5Target.
    /// </summary>
    protected Isa5Target TargetName
    {
      get
      {
        // The cast throws if Info holds some other type.
        return (Isa5Target)_element.Info;
      }

      set
      {
        try
        {
          _element.Info = value;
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
    /// Gets Memory Size
    /// </summary>
    [SRIsa5.Description("MemorySizeConfig")]
    [SRIsa5.DisplayName("MemorySize")]
    [SRIsa5.Category("CategoryHardware")]
    public virtual int MemorySize
    {
      get
      {
        // This reads SM on the target held in Info, so a null Info throws here.
        return ((Isa5Target)_element.Info).SM;
      }

      set
      {
        try
        {
          // The feature demand comes first, so SM is written only after it returns normally. The
          // write goes to the target object itself, not through the Info setter.
          _element.PublicDemandFeature("SetMemorySize", AcfFeatures.EditDevice, AcfFeatureArgs.Empty);
          ((Isa5Target)_element.Info).SM = value;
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
    /// Gets IsEnhancedTarget
    /// </summary>
    [SRIsa5.Description("IsEnhancedTargetDescription")]
    [SRIsa5.Category("CategoryHardware")]
    [ReadOnly(true)]
    [SRIsa5.DisplayName("IsEnhancedTarget")]
    public virtual bool IsEnhancedTarget
    {
      get
      {
        return _element.IsEnhancedTarget;
      }
    }

    /// <summary>
    /// Gets Online behaviour.
    /// </summary>
    [TypeConverter(typeof(Isa5OnlineBehaviorConverter))]
    [SRIsa5.Description("OnlineBehaviorDescription")]
    [SRIsa5.DisplayName("OnlineBehavior")]
    [SRIsa5.Category("CategorySettings")]
    public virtual AcfOnlineBehavior OnlineBehavior
    {
      get
      {
        return _element.OnlineBehavior;
      }
      
      set
      {
        try
        {
          _element.OnlineBehavior = value;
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
    /// Gets whether the element is password protected.
    /// </summary>
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("IsPasswordProtected")]
    [SRIsa5.Description("IsPasswordProtectedDescription")]
    public virtual bool IsPasswordProtected
    {
      get
      {
        // This is the only getter that tolerates a missing element, and it reports false in that
        // case.
        return _element != null && _element.IsPasswordProtected;
      }
    }

      #endregion

    #region ITypeProxyProperties Members
    
    /// <summary>
    /// Gets the item properties.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public virtual IList<TypeProxyProperty> GetProperties()
    {
      List<TypeProxyProperty> properties = new List<TypeProxyProperty>();

      // Without the feature matrix service, no property list can be built, so the method throws.
      IAcfFeatureMatrix featureProvider = _element.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
      if (featureProvider == null) throw new InvalidOperationException("Can't obtain FeatureMatrixService");

      IAcfGlobalFeatureMatrix gfm = featureProvider.GetGlobalFeatureMatrix();

      // Both flags default to true, so when there is no global matrix, or a permission lookup
      // returns null, the property is still offered.
      bool bSupportIEC61850 = true;
      bool bTarget = true;
      if (gfm != null)
      {
        // The permission is built from the package identifier and a feature name with read-only
        // access, and IsAllowed decides whether the property is shown.
        IAcfFeaturePermission featurePermission = gfm.New(gfm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Support IEC61850 Property"), AcfFeaturePermissionAccess.ReadOnly);
        if (featurePermission != null)
        {
          bSupportIEC61850 = featurePermission.IsAllowed();
        }
        featurePermission = gfm.New(gfm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Device Target Property"), AcfFeaturePermissionAccess.ReadOnly);
        if (featurePermission != null)
        {
          bTarget = featurePermission.IsAllowed();
        }
      }


      // The property names used here must match the switch cases in GetValue and SetValue.
      if (bSupportIEC61850)
      {
        TypeProxyProperty tpp = new TypeProxyProperty("SupportIEC61850", typeof(bool));
        // Display texts come from the resources in the current UI culture.
        tpp.DisplayName = Viewpoints.ResourceManager.GetString("SupportIEC61850", System.Globalization.CultureInfo.CurrentUICulture);
        tpp.Description = Viewpoints.ResourceManager.GetString("SupportIEC61850Description", System.Globalization.CultureInfo.CurrentUICulture);
        tpp.Category = Viewpoints.ResourceManager.GetString("CategoryHardware", System.Globalization.CultureInfo.CurrentUICulture);
        
        properties.Add(tpp);
      }

      if (bTarget)
      {
        TypeProxyProperty tpp = new TypeProxyProperty("Target", typeof(Isa5Target));
        tpp.DisplayName = Viewpoints.ResourceManager.GetString("Target", System.Globalization.CultureInfo.CurrentUICulture);
        tpp.Description = Viewpoints.ResourceManager.GetString("TargetConfig", System.Globalization.CultureInfo.CurrentUICulture);
        tpp.Category = Viewpoints.ResourceManager.GetString("CategoryHardware", System.Globalization.CultureInfo.CurrentUICulture);
        
        properties.Add(tpp);
      }

      // The list is empty when both permissions deny their feature.
      return properties;

    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="index">The index.</param>
    public virtual object GetValue(string index)
    {
      // An unknown key yields null.
      switch (index)
      {
        case "SupportIEC61850":
          return _element.SupportIEC61850;
        case "Target":
          return TargetName;
      }

      return null;
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="value">The value.</param>
    public virtual void SetValue(string index, object value)
    {
      switch (index)
      {
        case "SupportIEC61850":
          try
          {
            // The value is parsed from its string form, so a boolean true and the text "True" both
            // work. A null value or non-boolean text throws.
            _element.SupportIEC61850 = Boolean.Parse(value.ToString());
          }
          catch (Isa5PasswordPromptCanceledByUserException)
          {
            if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
            {
              throw;
            }
          }
          break;
        case "Target":
          // The cast throws for a value that is not an Isa5Target. The Target setter handles
          // password cancellation itself.
          TargetName = (Isa5Target)value;
          break;
      }
    }

    #endregion
    }
}
