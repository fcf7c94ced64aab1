/*
 * Holds VariableField variables for an aggregator. On a single removal or a clear, it detaches
 * each removed variable from its channel where the channel's state allows and resets the
 * variable's fields. The same field reset runs after weak event cleanup. Help links are resolved
 * through the aggregator's Aam viewpoint service provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    public class VariableCollectionBase : CommonVariableCollection<IAcfVariable>, IAcfHelpLinkedPart
    {
        protected override object AddNewCore()
        {
            var newItem = base.AddNewCore();
            return newItem;
        }
        protected override Type GetItemsTypeCore()
        {
            return typeof(VariableField);
        }
        
        protected override void RemoveItemCore(int index)
        {
            RemoveInnerCollectionsItems(this[index] as VariableFieldModel);
            base.RemoveItemCore(index);
        }
        protected override void ClearItemsCore()
        {
            // Iterates a copy taken by ToList, so the loop walks the items as they were before any
            // reset runs.
            foreach (VariableFieldModel removingItem in this.ToList())
            {
                RemoveInnerCollectionsItems(removingItem);
            }
            base.ClearItemsCore();
        }
        private static void RemoveInnerCollectionsItems(VariableFieldModel removingItem)
        {
            IAcfVariable variable = removingItem;
            if (variable.Channel != null)
            {
                var ch = (IIsa5IOSymbol)variable.Channel;
                // The channel is cleared only when its symbol has no symbolic variable or is
                // wired; otherwise the link stays in place.
                if (ch.SymbolicVariable == null || ch.IsWired) variable.Channel = null;
            }
            removingItem.ResetVariableFields();
        }
        protected override void PostWeakEventResetCleanUp(IAcfVariable item)
        {
            if (item is VariableFieldModel)
            {
                VariableFieldModel vfm = (VariableFieldModel)item;
                // Items without fields, or not of VariableFieldModel type, skip the reset but
                // still reach the base cleanup.
                if (vfm.HasFields)
                {
                    vfm.ResetVariableFields();
                }
            }
            base.PostWeakEventResetCleanUp(item);
        }
		
		#region IAcfHelpLinkedPart Members
		public string HelpLink
		{
			get
			{
				// Each lookup step that yields nothing ends with an empty string rather than an
				// exception.
				IAcfElement e = Aggregator as IAcfElement;
				if(e == null)
					return string.Empty;
				IAcfServiceProviderElement e3 = e.GetViewpoint(AcfViewpoint.Aam) as IAcfServiceProviderElement;
				if(e3 == null)
					return string.Empty;
				IAcfHelpLinkProvider helpLinkProvider = (IAcfHelpLinkProvider)e3.GetService(typeof(IAcfHelpLinkProvider));
				if(helpLinkProvider == null)
					return string.Empty;
				return helpLinkProvider.GetHelpLink(typeof(IAcfVariable), null).HelpLink;
			}
		}
		public AcfHelpLinkFormat HelpLinkFormat
		{
			get{ return AcfHelpLinkFormat.HelpLink ;}
		}
		public string GetHelpLink(object ElementID)
		{
			// Only the parameterless HelpLink property supplies a link; this overload always
			// throws.
			throw new System.NotSupportedException();
		}
		#endregion
		
    }
}
