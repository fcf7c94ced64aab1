/*
 * Tree node for the I/O wiring tool. Its caption, and so its unique id and string form, follows
 * the name of the selected resource or configuration. PostInit hides the node and subscribes once
 * to the PropertyChanged events of both elements, tracking this with two flags. DisposeInternal
 * uses the same flags to unsubscribe. A Name change on either element refreshes the node so its
 * caption updates.
 */
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.IoWiringTool.Vsx.Node
{
    public class IoWiringToolNode : AcfTreeNode
    {
        private bool _hasResourceChangedEvent;
        private bool _hasConfigurationChangedEvent;

        /// <summary>
        /// Example: a resource named Rack1 gives "Rack1 - " followed by the tool caption. Without a
        /// resource the configuration name is used, and without a selection the caption stands
        /// alone.
        /// </summary>
        public override string Caption
        {
            get
            {
                if (Selection != null)
                {
                    if (Selection.Resource != null)
                        return string.Format("{0} - {1}", Selection.Resource.Name, IoWiring.IoWiringCaption);
                    
                    if (Selection.Configuration != null)
                        return string.Format("{0} - {1}", Selection.Configuration.Name, IoWiring.IoWiringCaption);
                }
                return IoWiring.IoWiringCaption;
            }
        }

        public override object GetPropertyObject()
        {
            return null;
        }

        /// <summary>
        /// Because the id is the caption, renaming the resource or configuration changes the node's
        /// unique id.
        /// </summary>
        public override string UniqueId { get { return Caption; } }

        public override void PostInit()
        {
            Visible = false;

            // The flags keep repeated PostInit calls from attaching the same handler twice.
            if (Selection.Resource != null && !_hasResourceChangedEvent)
            {
                Selection.Resource.PropertyChanged += ElementChanged;
                _hasResourceChangedEvent = true;
            }

            if (Selection.Configuration != null && !_hasConfigurationChangedEvent)
            {
                Selection.Configuration.PropertyChanged += ElementChanged;
                _hasConfigurationChangedEvent = true;
            }

            base.PostInit();
        }

        protected override void DisposeInternal()
        {
            // Only subscriptions made in PostInit are removed, and the flags are reset so a later
            // PostInit can subscribe again.
            if (_hasResourceChangedEvent)
            {
                Selection.Resource.PropertyChanged -= ElementChanged;
                _hasResourceChangedEvent = false;
            }

            if (_hasConfigurationChangedEvent)
            {
                Selection.Configuration.PropertyChanged -= ElementChanged;
                _hasConfigurationChangedEvent = false;
            }

            base.DisposeInternal();
        }

        private void ElementChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Name change triggers a refresh, since only the name feeds the caption.
            if (e.PropertyName.Equals("Name"))
            {
                Refresh();
            }
        }

        public override string ToString()
        {
            return UniqueId;
        }
    }
}
