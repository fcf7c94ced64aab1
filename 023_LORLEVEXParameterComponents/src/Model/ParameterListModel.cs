/*
 * Holds a parameter set together with the framework that shows its modal editors. The constructor
 * rejects null parameters and hands them the modal scope. When the parameters also implement
 * ICustomParameters, it subscribes to CloseModel, so raising that event unblocks the framework's
 * modal. CustomEditGroupDialog does the opposite step, blocking the framework with the custom
 * group edit control docked.
 */
using System.ComponentModel;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.Model
{
  public class ParameterListModel : INotifyPropertyChanged
  {
    private UDCFramework m_mainUDCFramework = null;

    public ParameterListModel(IParameters parameters, UDCFramework mainUDCFramework, System.Guid frameworkModalScope)
    {
      if (parameters == null)
      {
        throw new System.ArgumentNullException("parameters");
      }

      // Keep the mainUDCFramework reference
      m_mainUDCFramework = mainUDCFramework;

      Parameters = parameters;

      //Pass Framework ModalScope to Parameter
      Parameters.FrameworkModalScope = frameworkModalScope;

      // The as cast leaves this null when the parameters do not implement ICustomParameters.
      CustomParameters = parameters as ICustomParameters;

      if (CustomParameters.IsNotNull<ICustomParameters>())
      {
        CustomParameters.CloseModel += Parameters_CloseModel;
      }
    }

    /// <summary>
    /// Event raised when a property changes. 
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      // Handlers are discarded, so subscribers never receive property change notifications.
      add { }
      remove { }
    }

    private void Parameters_CloseModel(object sender, System.EventArgs e)
    {
      CloseModal(sender);
    }

    public IParameters Parameters
    {
      get;
      private set;
    }

    public ICustomParameters CustomParameters
    {
      get;
      private set;
    }

    internal void CustomEditGroupDialog()
    {
      // Throws NullReferenceException if CustomParameters is null. Docked mode blocks the
      // document while the editor is shown.
      BlockingItem modal = new BlockingItem { BlockingContent = CustomParameters.CustomGroupEditControl, Mode = BlockingMode.Docked };

      MainUDCFramework.BlockModal(modal);
    }

    private void CloseModal(object obj)
    {
      // The sender is not used; the only step is the framework's UnblockModal call.
      m_mainUDCFramework.UnblockModal();
    }

    public UDCFramework MainUDCFramework
    {
      get
      {
        return m_mainUDCFramework;
      }
    }
  }
}
