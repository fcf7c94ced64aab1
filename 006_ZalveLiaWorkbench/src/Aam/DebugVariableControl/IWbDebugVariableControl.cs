/*
 * Opens one dialog from a variable, a variable access or a monitoring subscription, and asks a
 * yes-or-no confirmation given a variable name and a lockAction flag.
 */
namespace ZalveLia.Workbench.Aam.DebugVariableControl {
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Fieldbus.Monitor;

    public interface IWbDebugVariableControl {
        void ShowDialog(IAcfVariable variable);  
        void ShowDialog(IAcfVariableAccess variableAccess);
        void ShowDialog(IAcfMonitoringSubscription monitoringSubscription);

        bool ShowLockConfirmation(string variableName, bool lockAction);
    }
}
