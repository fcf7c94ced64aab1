/*
 * Represents one wire table row linking an input element to an output element, with a delay and a
 * description. The Input and Output setters ignore null or unchanged values, call
 * WireTableRecordIOChanged with the previous parent, and raise InputText or OutputText. That
 * method raises OnWireTableRecordIOChanged only for analog rows whose changed endpoint moves
 * between a UPM and an expansion module.
 */
using System;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class WireTableRecordViewModel : BaseViewModel, IWireTableRecordViewModel
    {
        private IWireableElementViewModel input;
        private IWireableElementViewModel output;
        public event EventHandler<WireTableRecordIOChangedEventArgs> OnWireTableRecordIOChanged;

        /// <summary>
        /// Taken from Input, so a row's type is the type of its input element.
        /// </summary>
        public AdType AdType
        {
            get { return Input.AdType; }
        }

        public IWireableElementViewModel Input
        {
            get { return input; }
            set
            {
                    if (value == null)
                    {
                        return;
                    }
                    if (input == value) 
                    {
                        return;
                    }
                    // The old parent is captured before assignment. On a first assignment it is
                    // null, so WireTableRecordIOChanged returns without raising anything, as
                    // happens for both setters in the constructor.
                    IWireableElementsContainer oldParent = input == null ? null : input.Parent;
                    input = value;
                    WireTableRecordIOChanged(oldParent, value);
                    OnPropertyChanged("InputText");
                    
             }
        }
        public IWireableElementViewModel Output
        {
            get { return output; }
            set
            {
                    if (value == null)
                    {
                        return;
                    }
                    if(output == value)
                    {
                        return;
                    }
                    IWireableElementsContainer oldParent = output == null ? null :  output.Parent;
                    output = value;
                    WireTableRecordIOChanged(oldParent, value);
                    OnPropertyChanged("OutputText");
            }
        }
        
        public string Desc { get; set; }
        public string InputText
        {
            get { return Input == null ? "" : Input.ToolTipContent; }
        }
        public string OutputText
        {
            get { return Output == null ? "" : Output.ToolTipContent; }
        }

        public string Delay { get; set; }

        public int DelayValue
        {
            get
            {
                int delay;

                // A Delay that fails to parse, such as "abc" or null, yields 0; "250" yields 250.
                int.TryParse(Delay, out delay);

                return delay;
            }
        }
        public WireTableRecordViewModel(IWireableElementViewModel input, IWireableElementViewModel output, string delay = "0", string desc = "")
        {
            Input = input;
            Output = output;
            Delay = delay;
            Desc = desc;
        }

        /// <summary>
        /// The copy refers to the same Input and Output elements, and because its setters see no
        /// old parent, creating it raises no OnWireTableRecordIOChanged.
        /// </summary>
        public IWireTableRecordViewModel Clone()
        {
            return new WireTableRecordViewModel(Input, Output, Delay, Desc);
        }

        private void WireTableRecordIOChanged(IWireableElementsContainer parent, IWireableElementViewModel wireableElement)
        {
            // Digital rows never raise the event, and nor does a first assignment.
            if (parent == null || AdType == AdType.Digital)
                return;

            // Rows with both ends on UPMs, or both on expansion modules, are skipped. This reads
            // both Input.Parent and Output.Parent, so both must already be set. For example, if
            // Input sits on a UPM and Output moves from a UPM element to an expansion element,
            // this check passes and the next one raises the event.
            if ((Output.Parent is IUpmViewModel && Input.Parent is IUpmViewModel) ||
                (Output.Parent is IExpansionModuleViewModel && Input.Parent is IExpansionModuleViewModel))
                return;

            // Because the main controller model is a singleton, sometimes it always keeps the last conversion value in the output table
            // Therefore, even if the data wired in the wire table is wrong, finally the data may be right on another simulator UI
            if ((parent is IUpmViewModel && wireableElement.Parent is IExpansionModuleViewModel) ||
                (parent is IExpansionModuleViewModel && wireableElement.Parent is IUpmViewModel))
            {
                WireTableRecordIOChangedEventArgs args = new WireTableRecordIOChangedEventArgs();
                args.WireableElement = wireableElement;

                if (OnWireTableRecordIOChanged != null)
                {
                    OnWireTableRecordIOChanged.Invoke(this, args);
                }

            }
        }
    }
}
