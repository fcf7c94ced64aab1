/*
 * Shows the modal WPF block selector bound to a BlockSelectorContext and keeps what it returns
 * (input count and hidden parameter values) so the caller can read it after the call. The two
 * overloads taking an IAcfLanguageContainer share one flow: clear the hidden values, run the
 * dialog, and on OK return the chosen instance's variable or the chosen block's POU. NbInputs and
 * HiddenParameterValues belong to the last call and are replaced by the next one. The help, menu
 * command and selection tracking services are plain slots set by the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.DotNet.Util;
using ZalveLia.Workbench;
using ZalveLia.Workbench.Aam;
using ZalveLia.Workbench.Aam.BlockSelector;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Workbench.Controls.BlockSelector;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    /// <summary>
	/// Provides a block selector dialog manager for the Workbench Automation.
    /// </summary>
    public class BlockSelectorDialogService : IWbBlockSelectorManager, IWbSelectionManager
    {
    	#region Fields

    	/// <summary>
    	/// Starts true, so automatic instances are allowed until a caller turns them off.
    	/// </summary>
    	private bool _allowAutoInstances = true;
	    /// <summary>
	    /// Built with the parameterless DisplayOption constructor, so every flag starts false; the
	    /// property has only a getter, so callers change the flags on this shared object.
	    /// </summary>
	    private DisplayOption _EnEno = new DisplayOption();
		private IHelpService _helpservice;
	    private IMenuCommandService _menucmdsrv;
		private ITrackSelection _tracksel;
		private System.IServiceProvider _serviceProvider;
    	private IDictionary<string, IAcfElementaryValue> _hiddenValues;
		private int _nbInputs;

    	#endregion

    	#region Constructor

        public BlockSelectorDialogService(System.IServiceProvider sp)
        {
            _serviceProvider = sp;
        }

    	#endregion

    	#region Public Interface

    	#region IWbBlockSelectorManager

    	public DialogResult ShowBlockSelectorDialog(IAcfElement context, string selectedItemName, string selectedInstanceName)
        {
        	return DialogResult.Cancel;
        }

		public IAcfSymbolicElement ShowBlockSelectorDialog(IAcfLanguageContainer context, IAcfPouCall pouCall, bool simpleView)
		{
			// Cleared before the dialog so that a cancelled dialog leaves HiddenParameterValues
			// null instead of the previous run's values.
			_hiddenValues = null;
			BlockSelectorContext blocksel = new BlockSelectorContext(context, pouCall, !simpleView, this);

			BlockSelectorDialog dlg = new BlockSelectorDialog { DataContext = blocksel };
			// ShowDialog blocks until the dialog closes; the outcome comes from the context's
			// IsOK, not from the dialog's return value.
			dlg.ShowDialog();

			if (blocksel.IsOK)
			{
				// Only updated on OK, so after a cancel NbInputs still holds the previous count.
				this.NbInputs = blocksel.NbInputs;
				_hiddenValues = blocksel.HiddenParameterValues;
				// A chosen instance wins: its variable is returned, and only when no instance is
				// chosen is the block's POU returned.
				return blocksel.CurrentInstance == null
					? (IAcfSymbolicElement) blocksel.CurrentBlock.Pou
					: blocksel.CurrentInstance.Variable;
			}

			// Null tells the caller that nothing was selected.
			return null;
		}
		
		public IAcfSymbolicElement ShowBlockSelectorDialog(IAcfLanguageContainer context, string selectedPouName, string selectedInstanceName, bool simpleView)
		{
			_hiddenValues = null;
			// Same flow as the overload above, except the preselection is given by POU and
			// instance names rather than by an existing POU call.
			BlockSelectorContext blocksel = new BlockSelectorContext(context, selectedPouName, selectedInstanceName, !simpleView, this);

			BlockSelectorDialog dlg = new BlockSelectorDialog { DataContext = blocksel };
			dlg.ShowDialog();

			if (blocksel.IsOK)
			{
				this.NbInputs = blocksel.NbInputs;
				_hiddenValues = blocksel.HiddenParameterValues;
				return blocksel.CurrentInstance == null
					? (IAcfSymbolicElement) blocksel.CurrentBlock.Pou
					: blocksel.CurrentInstance.Variable;
			}

			return null;
		}

        public object ReturnedObject
        {
            get { return null; }
        }

        public bool AllowAutomaticInstances
        {
            get { return _allowAutoInstances; }
            set { _allowAutoInstances = value; }
        }

        public int NbInputs
        {
			get { return _nbInputs; }
			set { _nbInputs = value; }
        }

	    public IWbDisplayOption EnEno
        {
            get { return _EnEno; }
        }

		public IDictionary<string, IAcfElementaryValue> HiddenParameterValues
		{
			get { return _hiddenValues; }
		}

        #endregion

		#region IWbSelectionManager

	    public IHelpService HelpService
	    {
		    get { return _helpservice; }
			set { _helpservice = value; }
	    }

		public IMenuCommandService MenuCommandService
		{
			get { return _menucmdsrv; }
			set { _menucmdsrv = value; }
		}

		public ITrackSelection TrackSelection
		{
			get { return _tracksel; }
			set { _tracksel = value; }
		}

		#endregion

    	#endregion

    	#region Nested classes

		/// <summary>
		/// A holder for four flags; the copy constructor throws ArgumentNullException when given
		/// null.
		/// </summary>
		public class DisplayOption : IWbDisplayOption
    	{
			public DisplayOption()
			{
				Checked = false;
				Enabled = false;
				Visible = false;
				Default = false;
			}

			public DisplayOption(bool check, bool enable, bool visible, bool defaultChecked = false)
			{
				Checked = check;
				Enabled = enable;
				Visible = visible;
				Default = defaultChecked;
			}

	    	public DisplayOption(IWbDisplayOption displayOption)
	    	{
				if (displayOption == null) throw new ArgumentNullException("displayOption");

				Checked = displayOption.Checked;
				Enabled = displayOption.Enabled;
				Visible = displayOption.Visible;
				Default = displayOption.Default;
	    	}

			#region IWbDisplayOption

			public bool Checked
			{
				get;
				set;
			}

			public bool Enabled
			{
				get;
				set;
			}

			public bool Visible
			{
				get;
				set;
			}

			public bool Default
			{
				get;
				set;
			}

    		#endregion
    	}

    	#endregion
    }
}
