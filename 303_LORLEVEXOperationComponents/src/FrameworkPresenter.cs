/*
 * Drives the framework's blocking UI for a running workflow. Callers set BlockingOperation before
 * BlockingContent, because assigning content hooks its property changes and calls DisplayContent.
 * DisplayContent chooses complete, full, partial or custom blocking from the blocking type and the
 * partial-blocking mode, so content set first would be shown with the previous type. The partial
 * mode arrives through the event aggregator via OnEvent. The current workflow is published on the
 * aggregator when it is set, when PartialBlock is chosen, and when the selection changes while
 * content is shown. Clearing the content or releasing all content resets the presenter to Unblock
 * and removes every kind of framework block.
 */
using System.ComponentModel;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents
{    
    public class FrameworkPresenter : NotifyPropertyChanged,
        IFrameworkPresenter, ISubscriber<LORLEVEX.Framework.API.Contracts.PartialBlockingMode>
    {
        #region Class Members 

        private IProcessDialog m_blockingItem;
        private BlockingType m_blockingOperation;
        /// <summary>
        /// Last partial mode received; it starts at None and affects display only when the type is
        /// neither CompleteBlock nor FullBlock.
        /// </summary>
        private LORLEVEX.Framework.API.Contracts.PartialBlockingMode m_partialBlocking = LORLEVEX.Framework.API.Contracts.PartialBlockingMode.None;
        private LORLEVEX.Framework.API.Objects.UDCFramework m_udcFramework;
        private IWorkflow m_workflow;

        #endregion

        #region Constructor

        public FrameworkPresenter( UDCFramework framework )
        {
            m_udcFramework = framework;

            // Without an aggregator no subscription is made, so the partial mode stays None unless
            // OnEvent is called directly.
            if (m_udcFramework.EventAggregator.IsNotNull())
            {
                m_udcFramework.EventAggregator.Subscribe( this );
            }
            framework.SelectionChanged += Framework_SelectionChanged;
        }

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// While content is shown, a selection change drops only the partial block and republishes
        /// the workflow. Modal blocks stay in place.
        /// </summary>
        private void Framework_SelectionChanged( object sender, System.EventArgs e )
        {
            if ( m_blockingItem.IsNotNull() )
            {
                m_partialBlocking = PartialBlockingMode.None;
                m_udcFramework.PartialUnblockContent();
                // Like SetWorkflow, this tolerates a missing EventAggregator.
                m_udcFramework.EventAggregator?.Publish(m_workflow);
            }
        }

        #endregion

        #region IFrameworkPresenter

        public void SetWorkflow(IWorkflow workflow, TaskToken token)
        {
            // Stored so that republishing and custom blocking can reach the workflow and its
            // presentation. The token is not used.
            m_workflow = workflow;
            m_udcFramework.EventAggregator?.Publish(workflow);
        }

        public void ReleaseAllContent()
        {
            // Releases anything waiting on the current input's Finished event before the UI is
            // torn down.
            m_blockingItem?.CurrentUserInputContent?.Finished?.Set();
            ResetPresentationHandler();
            m_udcFramework.ReleaseAllContent();
        }

        #endregion
        
        #region Public Members

        /// <summary>
        /// Setting the type does not redraw existing content. For Unblock it resets the partial
        /// mode, and for PartialBlock it republishes the workflow.
        /// </summary>
        public BlockingType BlockingOperation
        {
            get { return m_blockingOperation; }
            set
            {
                m_blockingOperation = value;
                SetBlockingType();
            }
        }

        /// <summary>
        /// True when a dialog is set and it has input content; this picks between the input and
        /// non-input partial modes.
        /// </summary>
        public bool InputNeeded => m_blockingItem.IsNotNull() && m_blockingItem.CurrentUserInputContent.IsNotNull();
        
        #endregion
        #region Property Changed
        
        public IProcessDialog BlockingContent
        {
            get { return m_blockingItem; }
            set
            {
                // Releases anything waiting on the previous dialog's input before the dialog is
                // replaced or cleared.
                m_blockingItem?.CurrentUserInputContent?.Finished?.Set();

                if ( value.IsNotNull() )
                {
                    // Unhooks before hooking, so reassigning the same dialog still leaves exactly
                    // one subscription.
                    UnregisterPropertyChanged(m_blockingItem);
                    m_blockingItem = value;
                    m_blockingItem.PropertyChanged += ProcessDialog_PropertyChanged;
                    DisplayContent();
                }
                else
                {
                    // Assigning null resets the whole presenter to Unblock, not just the content.
                    ResetPresentationHandler();
                }
            }
        }

        #endregion

        private void ProcessDialog_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Redraws only when the input content changes, so a partial block can switch between
            // its input and non-input modes.
            if (e.PropertyName == nameof(IProcessDialog.CurrentUserInputContent))
            {
                DisplayContent();
            }
        }

        #region Private Members

        /// <summary>
        /// CompleteBlock, FullBlock and CustomBlock need no preparation here; they are handled in
        /// DisplayContent.
        /// </summary>
        private void SetBlockingType()
        {
            switch ( m_blockingOperation )
            {
                case BlockingType.Unblock:
                    m_partialBlocking = PartialBlockingMode.None;
                    break;

                case BlockingType.PartialBlock:

                    m_udcFramework.EventAggregator?.Publish(m_workflow);
                    break;

            }
        }

        private void DisplayContent()
        {

            // Order matters: complete and full blocking override any partial mode. For example,
            // CustomBlock with a partial mode of Mixed shows a mixed partial block, and Unblock
            // with None shows nothing.
            if ( BlockingOperation == BlockingType.CompleteBlock )
            {
                ShowCompleteBlock();
            }
            else if ( BlockingOperation == BlockingType.FullBlock )
            {
                ShowFullBlocking();
            }
            else if ( m_partialBlocking == LORLEVEX.Framework.API.Contracts.PartialBlockingMode.Full )
            {
                ShowFullPartialBlocking();
            }
            else if (m_partialBlocking == LORLEVEX.Framework.API.Contracts.PartialBlockingMode.Mixed)
            {
                ShowMixedPartialBlocking();
            }

            else if ( BlockingOperation == BlockingType.CustomBlock )
            {
                ShowCustomBlocking();
            }
        }

        private void ShowCustomBlocking()
        {
            if ( m_blockingItem.IsNotNull() )
            {
                // Requires the workflow's presentation to be a CustomPresentationBuilder, or the
                // cast throws. The region it supplies is reused with this dialog as its content.
                var blockingItem = (( CustomPresentationBuilder ) m_workflow.Presentation).CustomBlockingRegion;
                blockingItem.BlockingContent = m_blockingItem;
                m_udcFramework.BlockModal( blockingItem );
            }
        }

        private void ShowFullPartialBlocking()
        {
            // While input is needed, this shows MixedWithInput instead of Full.
            if (InputNeeded)
            {
                ShowMixedPartialBlocking();
            }
            else
            {
                ShowMixedPartialBlocking(LORLEVEX.Framework.API.Contracts.PartialBlockingMode.Full);
            }
        }

        private void ShowMixedPartialBlocking()
        {
            // Chooses MixedWithInput or Mixed from InputNeeded, then delegates to the overload
            // that builds the item.
            if (InputNeeded)
            {
                ShowMixedPartialBlocking(LORLEVEX.Framework.API.Contracts.PartialBlockingMode.MixedWithInput);
            }
            else
            {
                ShowMixedPartialBlocking(LORLEVEX.Framework.API.Contracts.PartialBlockingMode.Mixed);
            }
        }

        private void ResetPresentationHandler()
        {
            // Sets the field directly, bypassing the property, so no workflow is published during
            // the reset.
            m_blockingOperation = BlockingType.Unblock;
            ResetProperties();
            // Undoes every style this presenter applies: full, partial, blocking content and
            // modal.
            m_udcFramework.FullUnblockContent();
            m_udcFramework.PartialUnblockContent();
            m_udcFramework.ReleaseBlockingContent();
            m_udcFramework.UnblockModal();
        }

        private void ResetProperties()
        {
            m_partialBlocking = PartialBlockingMode.None;
            // Unhooks before dropping the reference, so later events from this dialog no longer
            // trigger DisplayContent.
            UnregisterPropertyChanged(m_blockingItem);
            m_blockingItem = null;
        }

        private void UnregisterPropertyChanged(IProcessDialog currentUserInput)
        {
            if (currentUserInput.IsNotNull())
            {
                currentUserInput.PropertyChanged -= ProcessDialog_PropertyChanged;
            }
        }

        private void ShowCompleteBlock()
        {
            if ( m_blockingItem.IsNotNull() )
            {
                // Fitted modal sized by the device-definition resources, placed 40% down the
                // screen.
                var blockingItem = new BlockingItem
                {
                    BlockingContent = m_blockingItem,
                    Height = Properties.Resources.DeviceDefinitionOperation_Height,
                    Width = Properties.Resources.DeviceDefinitionOperation_Width,
                    Mode = LORLEVEX.Framework.API.Contracts.BlockingMode.FittedWithPosition,
                    VerticalScreenPosition = 0.4
                };
                m_udcFramework.BlockModal( blockingItem );
            }
        }

        private void ShowFullBlocking()
        {
            if ( m_blockingItem.IsNotNull() )
            {
                // Fitted modal sized by the direct-to-device resources, with a top margin of 10,
                // placed 30% down the screen.
                var blockingItem = new BlockingItem
                {
                    BlockingContent = m_blockingItem,
                    Margin = new System.Windows.Thickness(0,10,0,0),
                    Height = Properties.Resources.DirectToDeviceOperation_Height,
                    Width = Properties.Resources.DirectToDeviceOperation_Width,
                    Mode = LORLEVEX.Framework.API.Contracts.BlockingMode.FittedWithPosition,
                    VerticalScreenPosition = 0.3
                };
                m_udcFramework.BlockModal( blockingItem );
            }
        }

        private void ShowMixedPartialBlocking( LORLEVEX.Framework.API.Contracts.PartialBlockingMode desiredPresentation )
        {
            // Does nothing when no dialog is set.
            if ( m_blockingItem != null )
            {
                var blockingItem = new LORLEVEX.Framework.API.Contracts.PartialBlockingItem( desiredPresentation )
                {
                    BlockingContent = m_blockingItem
                };
                m_udcFramework.PartialBlockContent( blockingItem );
            }
        }

        /// <summary>
        /// Stores the new mode and redraws at once. The mode changes what is shown only while a
        /// dialog is set and the type is not CompleteBlock or FullBlock.
        /// </summary>
        public void OnEvent( LORLEVEX.Framework.API.Contracts.PartialBlockingMode e )
        {
            m_partialBlocking = e;
            DisplayContent();
        }
        #endregion
    }

}
