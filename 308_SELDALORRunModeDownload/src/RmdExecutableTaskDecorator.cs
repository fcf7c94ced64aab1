/*
 * Wraps another task so that any exception from its Execute is logged with the stack trace and
 * rethrown as a CCWException. The original exception is kept as the inner exception. The logger is
 * created on first use and is shared by all instances.
 */
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.CCWCommsExceptions;

namespace SELDALOR.RunModeDownload
{
    class RmdExecutableTaskDecorator : IRmdExecutableTask
    {
        private static ICCWLogger _logger = null;
        IRmdExecutableTask executableTask;

        internal RmdExecutableTaskDecorator(IRmdExecutableTask executableTask)
        {
            this.executableTask = executableTask;
        }


        public void Execute()
        {
            try
            {
                executableTask.Execute();
            }
            catch (System.Exception ex)
            {
                RmdLogUtilities.Error(Logger, "Throws Exception when call the execute in executeable task" + ex.StackTrace);
                // Callers always receive a CCWException, whatever the original exception type was.
                throw new CCWException("Throws Exception when call the execute in executeable task", ex);

            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ICCWLogger Logger
        {
            get
            {
                if (null == _logger)
                {
                    // GetCurrentMethod returns this getter, so DeclaringType resolves to
                    // RmdExecutableTaskDecorator.
                    _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return _logger;
            }
        }

    }
}
