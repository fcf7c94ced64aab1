/*
 * Declares how messages are written to the default or a named output window, how those windows are
 * cleared, and how text is written to the status bar.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("7D73C600-4815-46A8-9B42-3C992AD11B38")]
    public interface IAcfOutput
    {
        void PrintToOutputWindow(String message);
        void PrintToOutputWindow(string message, bool show);

        void PrintToOutputWindow(string message, bool show, bool activeFocus);
        void PrintToOutputWindow(string message, string wndName);
        void PrintToOutputWindow(string message, bool show, string wndName);
        /// <summary>
        /// 取りあえずデバッグメッセージ用に使用
        /// </summary>
        void PrintToDebugOutputWindow(string message, bool show);

        /// <summary>
        /// Each clear call has a named overload that matches the wndName print overloads.
        /// </summary>
        void ClearOutputWindow();
        void ClearOutputWindow(string wndName);

        void WriteToStatusBar(String message);
    }
}
