using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using SELDALOR.IOFramework;
using SELDALOR.UIHelper;
using System.Windows;

namespace SELDALOR.Expansion.IQx.ViewModel
{
   /// <summary>
   /// View model for the input filter time configuration
   /// </summary>
   public class IQxViewModel : ExpansionIOViewModelBase
   {
      #region Variables

      private IQxObject _iqxObject;
      private int _selectedOffToOnInput1;
      private int _selectedOffToOnInput2;
      private int _selectedOffToOnInput3;
      private int _selectedOffToOnInput4;


      private int _selectedOnToOffInput1;
      private int _selectedOnToOffInput2;
      private int _selectedOnToOffInput3;
      private int _selectedOnToOffInput4;


      ObservableCollection<CustomComboBoxViewModel> _iqxInputRange;

      #endregion

      #region Constructor

      /// <summary>
      /// constructor
      /// </summary>
      /// <param name="mgr"></param>
      /// <param name="pageID"></param>
      public IQxViewModel(IModuleConfigPageMgr mgr, Guid pageID)
      {
         _iqxObject = new IQxObject(mgr, pageID);
         InitializeInputValues();
         // Dirty monitoring is enabled only after the list and object are set up, so the initial
         // load is not treated as a user edit.
         SetEnableDirtyMonitor(true);
      }

      #endregion

      /// <summary>
      /// Returns Hidden rather than Collapsed when the module is not the 32-channel type, so the
      /// layout space is still reserved.
      /// </summary>
      public Visibility Is32ChannelInputModule
      {
         get
         {
            if (_iqxObject.Is32ChannelInputModule)
            {
               return Visibility.Visible;
            }
            else
            {
               return Visibility.Hidden;
            }
         }
      }

      #region Properties

      /// <summary>
      /// Gets or sets the selected off to input1
      /// </summary>
      /// <value>The selected off to input1</value>
      public int SelectedOffToOnInput1
      {
         get
         {
            // The getter always reloads from the IQx object, so the page shows what the object
            // holds rather than a stale cached field. The same pattern applies to the other seven
            // selection properties.
            _selectedOffToOnInput1 = _iqxObject.Input1OffToOnValue;
            return _selectedOffToOnInput1;
         }
         set
         {
            _selectedOffToOnInput1 = value;
            // The value is written through to the IQx object before the change is raised, so
            // listeners read the new value. The value is a list index and is not range-checked
            // here.
            _iqxObject.Input1OffToOnValue = _selectedOffToOnInput1;
            OnPropertyChanged("SelectedOffToOnInput1");
         }
      }

      /// <summary>
      /// Gets or sets the selected off to input2
      /// </summary>
      /// <value>The selected off to input2.</value>
      public int SelectedOffToOnInput2
      {
         get
         {
            _selectedOffToOnInput2 = _iqxObject.Input2OffToOnValue;
            return _selectedOffToOnInput2;
         }
         set
         {
            _selectedOffToOnInput2 = value;
            _iqxObject.Input2OffToOnValue = _selectedOffToOnInput2;
            OnPropertyChanged("SelectedOffToOnInput2");
         }
      }

      /// <summary>
      /// Gets or sets the selected off to input3
      /// </summary>
      /// <value>The selected off to input3.</value>
      public int SelectedOffToOnInput3
      {
         get
         {
            _selectedOffToOnInput3 = _iqxObject.Input3OffToOnValue;
            return _selectedOffToOnInput3;
         }
         set
         {
            _selectedOffToOnInput3 = value;
            _iqxObject.Input3OffToOnValue = _selectedOffToOnInput3;
            OnPropertyChanged("SelectedOffToOnInput3");
         }
      }

      /// <summary>
      /// Gets or sets the selected off to input4
      /// </summary>
      /// <value>The selected off to input4</value>
      public int SelectedOffToOnInput4
      {
         get
         {
            _selectedOffToOnInput4 = _iqxObject.Input4OffToOnValue;
            return _selectedOffToOnInput4;
         }
         set
         {
            _selectedOffToOnInput4 = value;
            _iqxObject.Input4OffToOnValue = _selectedOffToOnInput4;
            OnPropertyChanged("SelectedOffToOnInput4");
         }
      }

      /// <summary>
      /// Gets or sets the selected on to off input1.
      /// </summary>
      /// <value>The selected on to off input1.</value>
      public int SelectedOnToOffInput1
      {
         get
         {
            _selectedOnToOffInput1 = _iqxObject.Input1OnToOffValue;
            return _selectedOnToOffInput1;
         }
         set
         {
            _selectedOnToOffInput1 = value;
            _iqxObject.Input1OnToOffValue = _selectedOnToOffInput1;
            OnPropertyChanged("SelectedOnToOffInput1");
         }
      }

      /// <summary>
      /// Gets or sets the selected on to off input2.
      /// </summary>
      /// <value>The selected on to off input2.</value>
      public int SelectedOnToOffInput2
      {
         get
         {
            _selectedOnToOffInput2 = _iqxObject.Input2OnToOffValue;
            return _selectedOnToOffInput2;
         }
         set
         {
            _selectedOnToOffInput2 = value;
            _iqxObject.Input2OnToOffValue = _selectedOnToOffInput2;
            OnPropertyChanged("SelectedOnToOffInput2");
         }
      }

      /// <summary>
      /// Gets or sets the selected on to off input3.
      /// </summary>
      /// <value>The selected on to off input3.</value>
      public int SelectedOnToOffInput3
      {
         get
         {
            _selectedOnToOffInput3 = _iqxObject.Input3OnToOffValue;
            return _selectedOnToOffInput3;
         }
         set
         {
            _selectedOnToOffInput3 = value;
            _iqxObject.Input3OnToOffValue = _selectedOnToOffInput3;
            OnPropertyChanged("SelectedOnToOffInput3");
         }
      }

      /// <summary>
      /// Gets or sets the selected on to off input4.
      /// </summary>
      /// <value>The selected on to off input4.</value>
      public int SelectedOnToOffInput4
      {
         get
         {
            _selectedOnToOffInput4 = _iqxObject.Input4OnToOffValue;
            return _selectedOnToOffInput4;
         }
         set
         {
            _selectedOnToOffInput4 = value;
            _iqxObject.Input4OnToOffValue = _selectedOnToOffInput4;
            OnPropertyChanged("SelectedOnToOffInput4");
         }
      }


      /// <summary>
      /// Gets the IQ input range.
      /// </summary>
      /// <value>The IQ input range.</value>
      public ObservableCollection<CustomComboBoxViewModel> IQxInputRange
      {
         get
         {
            return _iqxInputRange;
         }
      }

      #endregion


      /// <summary>
      /// Initializes the input values.
      /// </summary>
      private void InitializeInputValues()
      {
         // The unit caption comes from resources, so the labels follow the localized unit. The
         // numbers in front of it are fixed.
         string timingunit = IQxResources.IQxTimeConfigurationUnitCaption;

         _iqxInputRange = new ObservableCollection<CustomComboBoxViewModel>();

         // The order of these entries is the contract: the combo boxes bind SelectedIndex, so each
         // stored filter value is an index into this list, not a time. For example, index 0 means
         // 8.0 and index 6 means 0.0. Reordering, inserting or removing entries changes the
         // meaning of values already stored.
         _iqxInputRange.Add(new CustomComboBoxViewModel("8.0 " + timingunit, 8f));

         _iqxInputRange.Add(new CustomComboBoxViewModel("4.0 " + timingunit, 4f));

         _iqxInputRange.Add(new CustomComboBoxViewModel("2.0 " + timingunit, 2f));

         _iqxInputRange.Add(new CustomComboBoxViewModel("1.0 " + timingunit, 1f));

         _iqxInputRange.Add(new CustomComboBoxViewModel("0.5 " + timingunit, 0.5f));

         _iqxInputRange.Add(new CustomComboBoxViewModel("0.1 " + timingunit, 0.1f));

         _iqxInputRange.Add(new CustomComboBoxViewModel("0.0 " + timingunit, 0f));
      }
   }
}
