namespace PF400StartupWizard
{
    partial class PF400_RelayOut_Page
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
