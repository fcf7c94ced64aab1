/*
 * Holds the button models of one IO panel and, for output panels, copies controller output words
 * onto them. Output views subscribe to the controller model's OnUpdateOutputs in the constructor.
 * Each event unpacks sixteen bits per word into consecutive buttons and then asks the wire table
 * manager to propagate outputs. ClearIO resets button values, ClearWiredIOs drops wire links, and
 * GetWireableElements hands the same list to wiring code.
 */
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using System;
using System.Collections.Generic;

namespace Ccw.Simulator.ViewModel
{
    public class InputsOutputsViewModel : BaseViewModel, IInputsOutputsViewModel
    {
       #region Properties and Private Members

        IWireTableManager wireTableManager = WireTableManager.Instance;

        public IWireTableManager WireTableManagerInstance
        {
            protected get { return wireTableManager; }
            set { wireTableManager = value; }
        }
        /// <summary>
        /// Number of bits unpacked from each word in IOValues, one button per bit.
        /// </summary>
        const int Size = 16;
        const ushort Mask = 1;

        #region IInputsOutputsViewModel Implementation

        public double PositionTop
        {
            get; set;
        }

        public double PositionLeft
        {
            get; set;
        }

        public double ViewWidth
        {
            get; set;
        }

        public double ViewHeight
        {
            get; set;
        }

        public IOViewType ViewType
        {
            get; set;
        }

        public List<IWireableElementViewModel> IOButtonModels
        {
            get; set;
        }
        #endregion
        public event EventHandler<ShowWireLineEventArgs> OnShowHideWireLine;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of inputs and outputs view model
        /// </summary>
        /// <param name="viewType">Duplicate the same function as property ViewType</param>
        public InputsOutputsViewModel(IOViewType viewType)
        {
            ViewType = viewType;
            // Only output views subscribe, so an input view's values change only through the UI or
            // ClearIO, never through controller output updates.
            if (ViewType == IOViewType.OutputView)
            {
                //Subscriber of the event OnUpdateOutputs
                ControllerModel.OnUpdateOutputs += OnUpdateIOs;
            }
        }
        #endregion

        #region Public Methods
        public void ShowHideWireLine(object sender, ShowWireLineEventArgs e)
        {
            if (OnShowHideWireLine != null)
            {
                OnShowHideWireLine.Invoke(null, e);
            }
        }

        /// <summary>
        /// Respond to  Module IO
        /// </summary>
        private void OnUpdateIOs(object sender, UpdateIOEventArgs args)
        { 
            // Every single bit means one output button
            int index = 0;
            // Bits are read least significant first, and buttons are filled in order across words.
            // With IOValues {0x0005, 0x0001} and 20 buttons, buttons 0, 2 and 16 become true and
            // all others false. Bits beyond button 19 are ignored.
            foreach (ushort value in args.IOValues)
            {
                if (index >= IOButtonModels.Count)
                {
                    break;
                }

                for (int i = 0, size = Size; i < size; i++)
                {
                    // Checked again inside the word so that a panel with fewer than sixteen
                    // buttons, or a short last word, stops without indexing past the list.
                    if (index >= IOButtonModels.Count)
                    {
                        break;
                    }
                    ushort bit = 1;
                    bit <<= i;

                    IOButtonModels[index].Value = (value & bit) > 0;

                    index++;
                }
            }

            WireTableManagerInstance.OnUpdateOutputs();
        }

        public void ClearWiredIOs()
        {
            foreach(var io in IOButtonModels)
            {
                if (io != null)
                io.ClearWiredElements();
            }
        }
        
        public void ClearIO(bool keepInputs)
        {
            if (IOButtonModels == null)
            {
                return;
            }

            // Input panels keep their values when keepInputs is set; output panels are always
            // cleared. The single & gives the same result as && here.
            if (ViewType == IOViewType.InputView & keepInputs)
            {
                return;
            }

            foreach (var io in IOButtonModels)
            {
                io.Value = false;
            }
        }

        #endregion
     
        #region implement IWireableElementsContainer interface
        public List<IWireableElementViewModel> GetWireableElements() 
        {
            return IOButtonModels;
        }
        #endregion
    }
}
