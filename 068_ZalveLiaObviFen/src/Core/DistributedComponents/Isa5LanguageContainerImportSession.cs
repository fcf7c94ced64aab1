/*
 * Imports a language container from an envelope into the first registered owner. Owners are added,
 * removed and listed through the base class's locked methods and kept in a list.
 * ImportParameterized clones the envelope, takes the first owner and, when that owner provides
 * language containers, adds the envelope's first root language container. If the provider already
 * holds containers, the owner's duplicate action decides what happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
  public class Isa5LanguageContainerImportSession : Isa5ImportSession
  {
    #region Fields

    private readonly IAcfEnvelope _envelope;
    private readonly List<IAcfOwnerParameters> _parameters;

    #endregion

    #region Constructors

    public Isa5LanguageContainerImportSession(IAcfEnvelope envelope)
      : base(envelope)
    {
      _envelope = envelope;
      _parameters = new List<IAcfOwnerParameters>();
    }

    #endregion

    #region Protected methods definitions

    protected override IAcfOwnerParameters AddOwnerParametersCore(IAcfElement owner)
    {
      Isa5OwnerParameters result = new Isa5OwnerParameters(owner);
      _parameters.Add(result);
      return result;
    }

    protected override void RemoveOwnerParametersCore(IAcfOwnerParameters parameter)
    {
      _parameters.Remove(parameter);
    }

    protected override IEnumerable<IAcfOwnerParameters> GetOwnersCore()
    {
      return _parameters;
    }

    protected override void ImportParameterizedCore()
    {
      // Any other envelope type makes the import do nothing.
      if (_envelope is Isa5LanguageContainerEnvelope)
      {
        ImportLanguageContainerEnvelope((ICloneable)_envelope);
      }
    }

    #endregion

    #region Private methods definitions

    private void ImportLanguageContainerEnvelope(ICloneable envelope)
    {
      IAcfEnvelope importedEnvelope = (IAcfEnvelope)envelope.Clone();
      // First() throws InvalidOperationException when no owner was added, so AddOwnerParameters
      // must come before ImportParameterized. Relocking SyncRoot through GetOwners works because
      // Monitor locks are reentrant on the same thread.
      IAcfOwnerParameters parameter = GetOwners().First();

      if (parameter.Owner is IAcfLanguageContainerCollectionProvider)
      {
        ImportToLanguageContainerCollectionProvider(parameter, (IAcfLanguageContainerCollectionProvider)parameter.Owner, importedEnvelope);
      }
    }

    private static void ImportToLanguageContainerCollectionProvider(IAcfOwnerParameters parameter, IAcfLanguageContainerCollectionProvider provider, IAcfEnvelope envelope)
    {
      foreach (IAcfLanguageContainer languageContainer in envelope.GetRootElements().OfType<IAcfLanguageContainer>().Take(1))
      {
        if (provider.LangageContainers.Any())
        {
          // Skip leaves the existing containers untouched, and Overwrite clears them first. Any
          // other action falls through and adds the new container alongside the existing ones.
          switch (parameter.DuplicateAction)
          {
            case AcfImportDuplicateAction.Skip:
              continue;
            case AcfImportDuplicateAction.Overwrite:
              provider.LangageContainers.Clear();
              break;
          }
        }
        provider.LangageContainers.Add(languageContainer);
      }
    }

    #endregion

    #region Events

    public override event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback;

    #endregion
  }
}
