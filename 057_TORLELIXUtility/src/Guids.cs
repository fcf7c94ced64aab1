/*
 * Defines fixed GUID values for detail-window panes, configuration pages, tool windows and an
 * editor view. Code matches them by value, so each must stay distinct and unchanged once it is in
 * use.
 */
using System;
using Microsoft.VisualStudio;

namespace TORLELIX.Utility
{
    public class Guids
    {
        /// <summary>
        /// The CAT_ entries share one pattern and differ only in the last digits of their first
        /// group. LED and USB are declared out of numeric order, and the Plugin page follows ...e09
        /// with ...e10.
        /// </summary>
        public static readonly Guid CAT_DetailWinPane = new System.Guid("c7d85e00-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_DetailWinHeader = new System.Guid("c7d85e01-6e74-11df-ace8-005056c00008"); //Header
        public static readonly Guid CAT_DetailWinOverview = new System.Guid("c7d85e02-6e74-11df-ace8-005056c00008"); //Overview
        public static readonly Guid CAT_ConfigPage_General = new System.Guid("c7d85e03-6e74-11df-ace8-005056c00008"); //General
        public static readonly Guid CAT_ConfigPage_SerialPort = new System.Guid("c7d85e04-6e74-11df-ace8-005056c00008"); //SerialPort
        public static readonly Guid CAT_ConfigPage_LED = new System.Guid("c7d85e06-6e74-11df-ace8-005056c00008"); //LED
        public static readonly Guid CAT_ConfigPage_USB = new System.Guid("c7d85e05-6e74-11df-ace8-005056c00008"); //USB
        public static readonly Guid CAT_ConfigPage_FaultLog = new System.Guid("c7d85e07-6e74-11df-ace8-005056c00008");

        public static readonly Guid CAT_ConfigPage_Modbus = new System.Guid("c7d85e08-6e74-11df-ace8-005056c00008");  //ModbusDataType

        public static readonly Guid CAT_ConfigPage_BackupRestore = new System.Guid("c7d85e09-6e74-11df-ace8-005056c00008");

        public static readonly Guid GuidEditorLogicView = new Guid("7651a703-06e5-11d1-8ebd-00a0c90f26ea");
        /// <summary>
        /// The configuration and diagnostic window GUIDs are identical except for their final hex
        /// digit, e0 versus e1.
        /// </summary>
        public static readonly Guid GSRConfiglWindowGUID = new Guid("5e7929be-9c67-4c67-ae02-efb72bc587e0");   //configuration

        public static readonly Guid GSRDiagnosticWindowGUID = new Guid("5e7929be-9c67-4c67-ae02-efb72bc587e1");  //diagnostic

        public static readonly Guid CAT_ConfigPage_Plugin = new Guid("c7d85e10-6e74-11df-ace8-005056c00008"); //Plugin

        public static readonly Guid Diagnostic_Ethernet = new Guid("a19d60cd-281d-4adf-888e-c47087e62d20");  //Ethernet Diagnostic
    }
}
