using System;

using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  public abstract class AcfTextLanguageContainer : AcfLanguageContainer, IAcfTextLanguageContainer {
    private String _text;

    /// <summary>
    /// Text starts empty, never null.
    /// </summary>
    protected AcfTextLanguageContainer(AcfLanguageContainerKind kind) : base (kind) {
      _text = String.Empty;
    }
    /// <summary>
    /// A null text is stored as an empty string.
    /// </summary>
    protected AcfTextLanguageContainer(AcfLanguageContainerKind kind, String name, String text) : base (kind, name) {
      _text = text == null ? String.Empty : text;
    }

    /// <summary>
    /// Validates the language container text.
    /// </summary>
    /// <param name="text">
    /// The text to validate.
    /// </param>
    protected abstract void ValidateTextCore(String text);

    #region private methods
    private void ValidateText(String text) {
      ValidateTextCore(text);
    }
    
    private String GetText() {
      return _text;
    }

    /// <summary>
    /// Without the edit feature the call returns silently and the text stays unchanged.
    /// </summary>
    private void SetText(String text) {
      if (!DemandFeature("SetText", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty)) {
        return;
      }

      // Validation runs before the comparison, so an invalid text throws even if equal to the
      // current one.
      ValidateText(text);
      
      // only if the text is different than the existing one
      if (!text.Equals(_text)) {
        NotifyPropertyChanging("text");
        _text = text;
        NotifyPropertyChanged("text");
      }
    }
    #endregion
    #region IAcfTextLanguageContainer Members
    /// <summary>
    /// Gets or sets the container text.
    /// </summary>
    /// <value>
    /// The container text.
    /// </value>
    public String Text {
      get { 
        lock (SyncRoot) {
          return GetText();
        }
      }
      set {
        lock (SyncRoot) {
          SetText(value);
        }
      }
    }
    #endregion
  }
}
