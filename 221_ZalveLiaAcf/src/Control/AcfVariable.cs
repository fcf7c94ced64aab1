using System;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  public abstract class AcfVariable : AcfSymbolicElement, IAcfVariable {
    protected AcfVariable()
      : base(AcfControlFeatures.EditVariable) {
    }

    /// <summary>
    /// Names of a variable's properties, as its change notifications and feature arguments give them.
    /// </summary>
    public static class PropertyNames {
      public const string Kind = "Kind";
      public const string DataType = "DataType";
      public const string ElementDataType = "ElementDataType";
      public const string InitialValue = "InitialValue";
      public const string Attributes = "Attributes";
    }

    protected abstract Boolean IsValidVariableKind(AcfVariableKind variableKind);
    #region private methods
    public abstract ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess AccessRights { get; set; }
    public abstract AcfVariableModifier Modifier { get; set; }
    public abstract IAcfDataType DataType { get; set; }
    public abstract IAcfValue InitialValue { get; set; }

    private AcfVariableKind GetKind() {
      return GetKindCore();
    }

    /// <summary>
    /// Setting the current kind is a no-op and raises no change; an invalid kind throws
    /// ArgumentException named "Kind".
    /// </summary>
    private void SetKind(AcfVariableKind variableKind) {
      if (variableKind == GetKind()) {
        return;
      }
      else if (!IsValidVariableKind(variableKind)) {
        throw new ArgumentException(ZalveLia.Acf.Globalization.Acf.InvalidVariableKind,
          "Kind");
      }
      SetKindCore(variableKind);
      DeferPropertyChanged("Kind");
    }

    /// <summary>
    /// Default reports VarInput and the default setter discards the value, so subclasses must override
    /// both to store a kind.
    /// </summary>
    virtual protected AcfVariableKind GetKindCore() {
      return AcfVariableKind.VarInput;
    }

    virtual protected void SetKindCore(AcfVariableKind kind) {
    }

    private IAcfPartialDirectVariable GetDirectVariable() {
      return GetDirectVariableCore();
    }

    /// <summary>
    /// Reference equality decides the no-op; a change is reported as "Channel", the public property
    /// name.
    /// </summary>
    private void SetDirectVariable(IAcfPartialDirectVariable directVariable) {
      if (directVariable == GetDirectVariable()) {
        return;
      }

      SetDirectVariableCore(directVariable);
      DeferPropertyChanged("Channel");
    }

    virtual protected IAcfPartialDirectVariable GetDirectVariableCore() {
      return null;
    }

    virtual protected void SetDirectVariableCore(IAcfPartialDirectVariable directVariable) {
    }
    #endregion
    #region IAcfVariable Members
    public abstract ZalveLia.Acf.Core.Authoring.IAcfCategory Category { get; }

    /// <summary>
    /// Gets or sets the variable kind.
    /// </summary>
    /// <value>
    /// The variable kind which should be one of the AcfVariableKind values.
    /// </value>
    public AcfVariableKind Kind {
      get {
        lock (SyncRoot) {
          return GetKind();
        }
      }
      // The feature check happens outside the lock; deferred notifications are flushed after the
      // lock is released.
      set {
        if (!DemandFeature("SetVariableKind",
          AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) {
          return;
        }
        lock (SyncRoot) {
          SetKind(value);
        }
        NotifyPropertiesChanged();
      }
    }
    /// <summary>
    /// Gets or sets the channel.
    /// </summary>
    /// <value>
    /// The partial direct variable (channel) that represents
    /// a hard wired I/O variable.
    /// </value>
    public IAcfPartialDirectVariable Channel {
      get {
        lock (SyncRoot) {
          return GetDirectVariable();
        }
      }
      // Without the edit feature the set is ignored silently and nothing is raised.
      set {
        if (!DemandFeature("SetDirectVariable",
          AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) {
          return;
        }
        lock (SyncRoot) {
          SetDirectVariable(value);
        }
        NotifyPropertiesChanged();
      }
    }
    #endregion
  }
}
