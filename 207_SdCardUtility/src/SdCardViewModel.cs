/*
 * Backs a window where the user picks an SD card and sees firmware details, and can open a help
 * file. Card data comes from Utility.GetAvaliableSdCard, which is queried again each time
 * SdCardInfoList is read, so InitSdCardViewModel and IsShowErrorIconEnable each see the cards
 * present at that moment. The constructor leaves SdCardNameList empty, and InitSdCardViewModel
 * must be called to fill it. The error icon and ActionMessage are linked: the icon getter can
 * overwrite the message field, and the icon setter raises change notices for both.
 */
namespace SdCardUtility
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using Microsoft.Win32;
	using SdCardUtilityToolBase;
	using System.Windows.Input;
	using System.Threading;
	using UtilityViewModelBase;

	public class SdCardViewModel : ObservableObject
	{
        #region Private Members

        private const string HelpDirSubkey = @"SOFTWARE\Fenlevio Automation\Common\Help";
        private const string HelpDirKey = "CCWINSTALLDIR";
        private const string SdcardHelpFilename = "CCWsdcardutility.chm";

        private readonly ControlFlash controlFlash;
        private bool isShowErrorIconEnable ;
        private string actionMessage;
        private RelayCommand helpCommand;
        private string size;

        #endregion
        
        //--- Constructors ---
		public SdCardViewModel()
		{
		    controlFlash = new ControlFlash();
            SdCardNameList = new ObservableCollection<ChannelElementViewModel>() ;
            FirmwareInfoObj = new FirmwareInfo() ;
            SdCardFirmwareInfoObj = new SDCardFirmwareInfo();
		}
        
        /// <summary>
        /// Rebuilds the combo list from the cards present now, numbering entries 0, 1, 2 in
        /// enumeration order. With no cards the list ends up empty.
        /// </summary>
        public void InitSdCardViewModel()
        {
            SdCardNameList.Clear() ;
            ushort count = 0;
            foreach (SdCardInfo sdCardInfo in SdCardInfoList)
            {
                SdCardNameList.Add(new ChannelElementViewModel(count++, sdCardInfo.Name));
            }
        }
        
		//--- Properties ---
        /// <summary>
        /// Used for driven combo list
        /// </summary>
        public ObservableCollection<ChannelElementViewModel> SdCardNameList { get; private set; }
        public ControlFlash ControlFlashInfo { get { return controlFlash; } }
        
        /// <summary>
        /// Not cached, so every read enumerates the available cards again.
        /// </summary>
        private IList<SdCardInfo> SdCardInfoList
        {
            get { return Utility.GetAvaliableSdCard() ; }
        }
        
        public String SelectedSdCardName { get; set;}

        /// <summary>
        /// Show Hide Error Icon.
        /// </summary>
        public bool IsShowErrorIconEnable
        {
            get
            {
                // When there is no available destination, we should show error icon, and give error message
                if (SdCardInfoList.Count == 0)
                {
                    actionMessage = SdCardUtilityRes.SdCardMissing;
                    return true;
                }
                else
                {
                    return isShowErrorIconEnable;
                }
            }
            set
            {
                // Equal values return early, so neither notification fires.
                if (isShowErrorIconEnable == value)
                {
                    return;
                }

                isShowErrorIconEnable = value;

                // ActionMessage is raised as well because the getter above may have changed its
                // field.
                NotifyPropertyChanged("IsShowErrorIconEnable");
                NotifyPropertyChanged("ActionMessage");
            }
        }

        /// <summary>
        /// ActionMessage is messagebox Content.
        /// </summary>
        public string ActionMessage
        {
            get
            {
                return actionMessage;
            }
            set
            {
                if (actionMessage == value)
                {
                    return;
                }

                actionMessage = value;
                NotifyPropertyChanged("ActionMessage");
            }
        }
        
        public RelayCommand HelpCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                return helpCommand ??
                    (helpCommand =
                    new RelayCommand(DisplayHelp));
            }
        }

        public string Size
        {
            get
            {
                return size;
            }
            set
            {
                if (size == value)
                {
                    return;
                }

                size = value;
                NotifyPropertyChanged("Size");
            }
        }
        
		private void UpdateSdCardNameListExecute()
        {
        }

        private bool CanUpdateSdCardNameListExecute()
        {
            return true;
        }
        
        private void DisplayHelp()
        {
            // If the registry key is missing, the method returns and no help is shown.
            var getRegValue = Registry.LocalMachine.OpenSubKey(HelpDirSubkey, false);
            if (getRegValue == null)
            {
                return;
            }
            
            // If the value is absent, the default 0 is returned, so the directory string becomes
            // "0".
            Object helpDirPath = getRegValue.GetValue(HelpDirKey, 0);

            string helpFilePath;
            if(Thread.CurrentThread.CurrentUICulture.ToString() == "en-US")
            {
                helpFilePath = Path.Combine(helpDirPath.ToString(), SdcardHelpFilename);
            }
            else
            {
                // Removes the four-character ".chm" and appends the UI culture name. For example,
                // de-DE gives "CCWsdcardutility_de-DE.chm".
                string customedFilename = SdcardHelpFilename.Remove(SdcardHelpFilename.Length-4) + "_" + Thread.CurrentThread.CurrentUICulture + ".chm";
                helpFilePath = Path.Combine (helpDirPath.ToString (), customedFilename);
            }
            // A new Form is passed as the parent of the help viewer.
            Help.ShowHelp(new Form(), helpFilePath);
        }
        
        public ICommand UpdateSdCardNameList
        {
            get
            {
                // Each read of this property returns a new command instance, and CanExecute always
                // returns true.
                return new RelayCommand(this.UpdateSdCardNameListExecute, this.CanUpdateSdCardNameListExecute);
            }
        }
        
        public FirmwareInfo FirmwareInfoObj { get; private set;}
        
		public SDCardFirmwareInfo SdCardFirmwareInfoObj { get; private set;}
	}
}
