using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Threading;

namespace LORLEVEX.Utilities {
    /// <summary>
    /// Allows POST(ing) and SEND(ing) of variables, as opposed to only being able to set DispatcherOperation.Arg.
    /// </summary>
    public class PostableContext : ApplicationContext {

        /// <summary>
        /// The hidden control is created in the constructor so its window handle belongs to the
        /// constructing thread.
        /// </summary>
        Control m_control = new Control();

        public PostableContext() {
            // Creating the handle here forces the control onto this thread's message loop before
            // any work is posted.
            m_control.CreateControl();
            // The thread invoker is captured on the constructing thread, so Post and Send run
            // their work on that thread, not on the caller's.
            m_mainInvoker = ThreadInvoker.Current;
        }

        private IThreadInvoker m_mainInvoker;

        /// <summary>
        /// Posts an Action to the main thread owning this context
        /// </summary>
        public void Post(Action method) {
            // Post queues the work and returns at once; the method runs later on the main thread,
            // in queue order.
            m_mainInvoker.BeginThreadInvoke(method);
        }

        /// <summary>
        /// Posts an Action to the main thread owning this context
        /// </summary>
        public void Post<TData1>(Action<TData1> method, TData1 data1) {
            m_mainInvoker.BeginThreadInvoke(method, data1);
        }

        /// <summary>
        /// Posts an Action to the main thread owning this context
        /// </summary>
        public void Post<TData1,TData2>(Action<TData1,TData2> method, TData1 data1, TData2 data2) {
            m_mainInvoker.BeginThreadInvoke(method, data1, data2);
        }

        /// <summary>
        /// Posts an Action to the main thread owning this context
        /// </summary>
        public void Post<TData1,TData2,TData3>(Action<TData1,TData2, TData3> method, TData1 data1, TData2 data2, TData3 data3) {
            m_mainInvoker.BeginThreadInvoke(method, data1, data2, data3);
        }

        /// <summary>
        /// Posts an Action to the main thread owning this context
        /// </summary>
        public void Post<TData1, TData2, TData3, TData4>(Action<TData1, TData2, TData3, TData4> method, TData1 data1, TData2 data2, TData3 data3, TData4 data4) {
            m_mainInvoker.BeginThreadInvoke(method, data1, data2, data3, data4);
        }

        /// <summary>
        /// Posts an Action to the main thread owning this context
        /// </summary>
        public void Post<TData1, TData2, TData3, TData4, TData5>(Action<TData1, TData2, TData3, TData4, TData5> method, TData1 data1, TData2 data2, TData3 data3, TData4 data4, TData5 data5) {
            m_mainInvoker.BeginThreadInvoke(method, data1, data2, data3, data4, data5);
        }


        /// <summary>
        /// Sends an Action to the main thread owning this context and waits for its result
        /// </summary>
        public void Send(Action method) {
            // Send blocks with no timeout until the main thread runs the method. Calling it from a
            // background thread while the main thread waits on that thread would deadlock.
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method);
        }

        /// <summary>
        ///  Sends an Action to the main thread owning this context and waits for its result
        /// </summary>
        public void Send<TData1>(Action<TData1> method, TData1 data1) {
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, data1);
        }

        /// <summary>
        /// Sends an Action to the main thread owning this context and waits for its result
        /// </summary>
        public void Send<TData1, TData2>(Action<TData1, TData2> method, TData1 data1, TData2 data2) {
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, data1, data2);
        }

        /// <summary>
        /// Sends an Action to the main thread owning this context and waits for its result
        /// </summary>
        public void Send<TData1, TData2, TData3>(Action<TData1, TData2, TData3> method, TData1 data1, TData2 data2, TData3 data3) {
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, data1, data2, data3);
        }

        /// <summary>
        /// Sends an Action to the main thread owning this context and waits for its result
        /// </summary>
        public void Send<TData1, TData2, TData3, TData4>(Action<TData1, TData2, TData3, TData4> method, TData1 data1, TData2 data2, TData3 data3, TData4 data4) {
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, data1, data2, data3, data4);
        }

        /// <summary>
        /// Sends an Action to the main thread owning this context and waits for its result
        /// </summary>
        public void Send<TData1, TData2, TData3, TData4, TData5>(Action<TData1, TData2, TData3, TData4, TData5> method, TData1 data1, TData2 data2, TData3 data3, TData4 data4, TData5 data5) {
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, data1, data2, data3, data4, data5);
        }

        /// <summary>
        /// Sends a Func to the main thread owning this context and waits for its result
        /// </summary>
        public TRet SendFunc<TRet>(Func<TRet> method) {
            TRet retval;
            // The result is taken from the out parameter once the invoke returns; the return value
            // of TryThreadInvoke is not checked.
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, out retval);
            return retval;
        }

        /// <summary>
        /// Sends a Func to the main thread owning this context and waits for its result
        /// </summary>
        public TRet SendFunc<TData1, TRet>(Func<TData1, TRet> method, TData1 data1) {
            TRet retval;
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, out retval, data1);
            return retval;
        }

        /// <summary>
        /// Sends a Func to the main thread owning this context and waits for its result
        /// </summary>
        public TRet SendFunc<TData1, TData2, TRet>(Func<TData1, TData2, TRet> method, TData1 data1, TData2 data2) {
            TRet retval;
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, out retval, data1, data2);
            return retval;
        }

        /// <summary>
        /// Sends a Func to the main thread owning this context and waits for its result
        /// </summary>
        public TRet SendFunc<TData1, TData2, TData3, TRet>(Func<TData1, TData2, TData3, TRet> method, TData1 data1, TData2 data2, TData3 data3) {
            TRet retval;
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, out retval, data1, data2, data3);
            return retval;
        }

        /// <summary>
        /// Sends a Func to the main thread owning this context and waits for its result
        /// </summary>
        public TRet SendFunc<TData1, TData2, TData3, TData4, TRet>(Func<TData1, TData2, TData3, TData4, TRet> method, TData1 data1, TData2 data2, TData3 data3, TData4 data4) {
            TRet retval;
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, out retval, data1, data2, data3, data4);
            return retval;
        }

        /// <summary>
        /// Sends a Func to the main thread owning this context and waits for its result
        /// </summary>
        public TRet SendFunc<TData1, TData2, TData3, TData4, TData5, TRet>(Func<TData1, TData2, TData3, TData4, TData5, TRet> method, TData1 data1, TData2 data2, TData3 data3, TData4 data4, TData5 data5) {
            TRet retval;
            m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, method, out retval, data1, data2, data3, data4, data5);
            return retval;
        }



        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                // Only the hidden control is disposed here; the invoker captured in the
                // constructor is not released by this method.
                m_control.Dispose();
            }
        }
    }
}
