/*
 * Keeps the SFC elements of a container, with add and remove gated by the imperative feature
 * switches passed to the base. On insert, an unnamed element gets a unique default name. On
 * removal, references that other members hold to the element are cleared first: steps drop a
 * removed action from their action lists, and links drop a removed element from their From or To
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features.Control.Imperative;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcElementCollection : Isa5Collection<IAcfSfcElement>
  {
    public Isa5SfcElementCollection() : base(Isa5ImperativeFeatures.AddSfcElement, Isa5ImperativeFeatures.RemoveSfcElement) { }

    protected override void InsertItemCore(int index, IAcfSfcElement item)
    {
      // Naming runs after the base insert, so the new item is already in the list that
      // MakeUniqueName scans.
      base.InsertItemCore(index, item);
      SetDefaultsIfRequired(item);
    }

    protected override void RemoveItemCore(int index)
    {
      // The element is read and unhooked while it is still at index, before the base removal takes
      // it out.
      RemoveDependencies(this[index]);

      base.RemoveItemCore(index);
    }

    protected override Type GetItemsTypeCore()
    {
      // No need for named parts. We could have a collection of IAcfNamedPart,but cause of typing.
      return typeof(Isa5SfcElement);
    }

    private void SetDefaultsIfRequired(IAcfNamedPart item)
    {
      if (!String.IsNullOrEmpty(item.Name))
        return;

      SetDefaultName(item);
    }

    private void SetDefaultName(IAcfNamedPart item)
    {
      var sfcElement = item as Isa5SfcElement;
      if (sfcElement == null)
        return;

      var defaultName = sfcElement.GetDefaultName();
      if (string.IsNullOrEmpty(defaultName))
        return;

      // Builds a pattern for existing names made of the default name plus a number. For example,
      // "Step" gives "Step(?<number>\d+)", which matches "Step3".
      var ignoreCaseRegex = defaultName + @"(?<number>\d+)";
      var uniqueName = Isa5SymbolicElement.MakeUniqueName(this.Cast<IAcfSymbolicElement>(), defaultName, ignoreCaseRegex);

      // A result that does not end in a digit gets "1" appended, so a bare "Step" becomes "Step1".
      if (!Regex.Match(uniqueName, @".*\d$").Success)
        uniqueName += "1";

      item.Name = uniqueName;
    }

    private void RemoveDependencies(IAcfSfcElement element)
    {
      if (element == null)
        return;

      // Actions are looked for in step action lists, and any other element is looked for as a link
      // end.
      if (element is IAcfAction)
      {
        // unreference elements that display the sfc action.
        IEnumerable<IAcfStep> steps = this.OfType<IAcfStep>();
        RemoveStepDependencies(steps, (IAcfAction) element);
      }
      else
      {
        // unreference elements that use this object
        IEnumerable<IAcfLink> links = this.OfType<IAcfLink>();
        RemoveLinkDependencies(links, element);
      }
    }

    private static void RemoveLinkDependencies(IEnumerable<IAcfLink> links, IAcfSfcElement reference)
    {
      foreach (IAcfLink link in links)
      {
        // Each end is checked on its own, so a link whose From and To are the same element loses
        // both.
        if (ReferenceEquals(link.From, reference))
          link.From = null;
        if (ReferenceEquals(link.To, reference))
          link.To = null;
      }
    }


    private static void RemoveStepDependencies(IEnumerable<IAcfStep> steps, IAcfAction action)
    {
      foreach (IAcfStep step in steps)
      {
        RemoveActionWithinCollectionIfPresent(step.Actions, action);
      }
    }


    private static void RemoveActionWithinCollectionIfPresent(System.Collections.Generic.IList<IAcfAction> actions, IAcfAction action)
    {
      // The match is by reference, not Equals, so an equal but distinct action stays. Only the
      // first match is removed.
      int indexOf = actions.ToList().FindIndex(a => ReferenceEquals(a, action));
      if (indexOf == -1)
        return;

      actions.RemoveAt(indexOf);
    }
  }
}
