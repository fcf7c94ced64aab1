/*
 * A user control that shows either a one-line caption with an expand button (expandPnl) or a group
 * box with a collapse button and a content panel (groupBoxPnl), with exactly one of the two
 * visible. SetIsExpanded swaps the panels and stores the state. The buttons call it directly,
 * while focus, mouse enter and leave, and the Expands and Collapses settings reach it through
 * UpdateExpansionState. After loading, clicks on the parent and its sibling controls collapse the
 * box unless Collapses is ExplicitChange. The designer class lets controls be placed into the
 * content panel at design time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// A custom control that is used to show a collapsable group box.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1061:DoNotHideBaseClassMethods" )]
    [ Designer( typeof( ExpandableGroupBoxDesigner ) )]
    public partial class ExpandableGroupBox : UserControl
    {
        /// <summary>
        /// Kept apart from base.Text so the getter returns the caption without the leading spaces
        /// added for display.
        /// </summary>
        private string text;
        private string textWhenCollapsed;
        private bool isExpanded;
        private ExpandChangesOn expands;
        private ExpandChangesOn collapses;

        public enum ExpandChangesOn {
            ExplicitChange,
            FocusChange,
            MouseoverChange
        };

        /// <summary>
        /// Prefixed to both captions so the text starts to the right of the 17-pixel buttons laid
        /// over the caption's left end.
        /// </summary>
        private const string textOffset = "     ";

        public ExpandableGroupBox()
        {
            InitializeComponent();
        }

        #region Basic properties

        [ Browsable( true )]
        [ Category( "Appearance" )]
        [ Description( "The text caption for the control." )]
        public override string Text
        {
            get { return text; }

            set
            {
                if( value == text )
                    return;

                base.Text = text = value;
                groupBox.Text = textOffset + text;
                // The collapsed caption follows Text only while TextWhenCollapsed is null; with
                // Text "Options" and no collapsed text, both panels show "     Options".
                if( TextWhenCollapsed == null )
                    captionLbl.Text = textOffset + text;
            }
        }

        [ Category( "Appearance" )]
        [ Description( "The caption to display when the control is collapsed." )]
        public string TextWhenCollapsed
        {
            get { return textWhenCollapsed; }

            set
            {
                if( value == textWhenCollapsed )
                    return;

                textWhenCollapsed = value;
                // Setting null falls back to the current Text.
                captionLbl.Text = textOffset + ( textWhenCollapsed ?? text );
            }
        }

        [ Category( "Appearance" )]
        [ Description( "Indicates whether the group box is expanded or collapsed." )]
        [ DefaultValue( false )]
        public bool IsExpanded
        {
            get { return isExpanded; }

            set
            {
                if( value == isExpanded )
                    return;

                // SetIsExpanded also focuses the control when it expands.
                SetIsExpanded( value );
            }
        }

        [ Category( "Behavior" )]
        [ Description( "Indicates if and when the group box is automatically expanded." )]
        [ DefaultValue( ExpandChangesOn.ExplicitChange )]
        public ExpandChangesOn Expands
        {
            get { return expands; }

            set
            {
                if( value == expands )
                    return;

                expands = value;
                // A changed rule takes effect at once against the current focus and mouse state.
                UpdateExpansionState();
            }
        }

        [ Category( "Behavior" )]
        [ Description( "Indicates if and when the group box is automatically collapsed." )]
        [ DefaultValue( ExpandChangesOn.ExplicitChange )]
        public ExpandChangesOn Collapses
        {
            get { return collapses; }

            set
            {
                if( value == collapses )
                    return;

                collapses = value;
                UpdateExpansionState();
            }
        }

        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [ Category( "Appearance" )]
        [ Description( "The content panel in the ExpandableGroupBox." )]
        public Panel Content
        {
            // Controls placed here are visible only while expanded, because groupBoxPnl is hidden
            // when collapsed.
            get { return contentPnl; }
        }

        private bool IsMouseOver
        {
            get;
            set;
        }

        [ DefaultValue( true )]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [ Category( "Layout" )]
        [ Description( "Specifies the mode by which the control will resize itself." )]
        [ DefaultValue( AutoSizeMode.GrowAndShrink )]
        public new AutoSizeMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }

            set { base.AutoSizeMode = value; }
        }

        #endregion

        #region Overrides

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            // Both panels start visible in InitializeComponent; this applies the stored state,
            // collapsed by default, so only one shows.
            SetIsExpanded( isExpanded );

            Invalidate();

            if( !DesignMode && Parent != null )
            {
                // Hooks only the parent and the siblings present at load; this control's own
                // clicks are excluded.
                Parent.Click += externalCtrl_Click;
                foreach( Control c in Parent.Controls )
                {
                    if( c != this )
                    {
                        c.Click += externalCtrl_Click;
                    }
                }
            }
        }

        protected override void OnGotFocus( EventArgs e )
        {
            base.OnGotFocus( e );
            if( !DesignMode )
            {
                UpdateExpansionState();
            }
        }

        protected override void OnLostFocus( EventArgs e )
        {
            base.OnLostFocus( e );
            if( !DesignMode )
            {
                UpdateExpansionState();
            }
        }

        /// <summary>
        /// IsMouseOver is only updated outside design mode, so the mouseover rules never run in the
        /// designer.
        /// </summary>
        protected override void OnMouseEnter( EventArgs e )
        {
            if( !DesignMode )
            {
                base.OnMouseEnter( e );
                IsMouseOver = true;
                UpdateExpansionState();
            }
        }

        protected override void OnMouseLeave( EventArgs e )
        {
            if( !DesignMode )
            {
                base.OnMouseLeave( e );
                IsMouseOver = false;
                UpdateExpansionState();
            }
        }

        #endregion

        #region Event Handlers

        private void expandBtn_Click( object sender, EventArgs e )
        {
            SetIsExpanded( true );
        }

        private void collapseBtn_Click( object sender, EventArgs e )
        {
            SetIsExpanded( false );
        }

        #endregion

        #region Private Methods

        // Draw a minimal line 
        private void expandPnl_Paint( object sender, PaintEventArgs e )
        {
            // Draws a light rule from 4 px past the caption to 4 px before the panel's right edge,
            // at half height; with a 113×20 panel and caption right at 80, it runs from (84,10) to
            // (109,10).
            var labelEnd = new Point( captionLbl.Right + 4, expandPnl.Height / 2 );
            var labelEnd2 = new Point( expandPnl.Width - 4, labelEnd.Y );
            e.Graphics.DrawLine( Pens.LightGray, labelEnd, labelEnd2 );
        }

        private void externalCtrl_Click( object sender, EventArgs e ) {
            // With ExplicitChange, only the buttons or the IsExpanded property collapse the box.
            if( IsExpanded && Collapses != ExpandChangesOn.ExplicitChange ) {
                SetIsExpanded( false );
            }
        }

        /// <summary>
        /// Swapping visibility inside SuspendLayout and ResumeLayout gives one layout pass, after
        /// which the GrowAndShrink sizing fits the visible panel.
        /// </summary>
        private void SetIsExpanded( bool isExpanded )
        {
            this.SuspendLayout();
            groupBoxPnl.Visible = isExpanded;
            expandPnl.Visible = !isExpanded;

            this.isExpanded = isExpanded;

            this.ResumeLayout( true );
            if( this.isExpanded )
            {
                // Focusing on expand fires OnGotFocus, which finds the box expanded and focused
                // and leaves it open; under FocusChange it stays open until focus leaves.
                this.Focus();
            }
        }

        private void UpdateExpansionState()
        {
            // Only the Collapses rule is checked while expanded and only the Expands rule while
            // collapsed; ExplicitChange has no case here, so nothing happens. The mouseover rules
            // also count focus: a focused box stays open after the mouse leaves.
            if( IsExpanded ) {
                switch( Collapses ) {
                    case ExpandChangesOn.FocusChange:
                        if( !Focused )
                        {
                            SetIsExpanded( false );
                        }
                        break;
                    case ExpandChangesOn.MouseoverChange:
                        if( !IsMouseOver && !Focused )
                        {
                            SetIsExpanded( false );
                        }
                        break;
                }
            }
            else {
                switch( Expands ) {
                    case ExpandChangesOn.FocusChange:
                        if( Focused )
                        {
                            SetIsExpanded( true );
                        }
                        break;
                    case ExpandChangesOn.MouseoverChange:
                        if( IsMouseOver || Focused )
                        {
                            SetIsExpanded( true );
                        }
                        break;
                }
            }
        }

        #endregion
    }

    class ExpandableGroupBoxDesigner: ControlDesigner
    {
        public override void Initialize( System.ComponentModel.IComponent component )
        {
            base.Initialize( component );

            // EnableDesignMode on the content panel, under the name "Content", makes it a design
            // surface that accepts dropped child controls.
            ExpandableGroupBox control = component as ExpandableGroupBox;
            if( control != null )
            {
                // Enable designer services for the content panel.
                EnableDesignMode( control.Content, "Content" );
            }
        }
    }
}
