/*
 * Raises events so that an event raised from inside a handler on the same thread doesn't run
 * nested inside that handler. The outermost call records the current thread as notifying and calls
 * each handler. Any call made meanwhile on that thread is queued, and the queue is run in order
 * after the handlers return. The notifying thread ids and the per-thread queues are guarded by
 * EventSyncRoot, and Dispose drops both. Handlers owned by a dispatcher or an ISynchronizeInvoke
 * are run on their thread; handler exceptions are logged, except access-denied and user-cancel,
 * which propagate.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Threading;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
	/// <summary>
	/// The notify pattern observes thread affinity: events are raised only on the thread, on which they are acquired.
	/// The notify pattern guarantees to raise retained events: if an event a is raised within the event handler of event b, a will be raised after b.
	/// The notify pattern prevents recursion: an event is raised only once, even if it is raised within the event handler of the same event.
	/// </summary>
	[Serializable]
	public class AcfRetentiveEventInvocation: AcfPart
	{
		#region event handling

		/// <summary>
		/// Thread sychronizes access on all affected fields.
		/// </summary>
		protected object EventSyncRoot
		{
			// Created on first use, so the same object guards every field touched during event
			// raising.
			get { return _eventSyncRoot ?? (_eventSyncRoot = new object()); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (EventSyncRoot)
				{
					_retainedEventsQueues = null;
					_notifyingThreads = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Invokes the event handlers non-recursively.
		/// </summary>
		/// <param name="eventHandlers">The event handlers.</param>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event arguments.</param>
		/// <param name="dequeue">If set to <c>true</c> retained events will be run after the handlers are invoked.</param>
		private void InvokeEventHandlerNonRecursive(MulticastDelegate eventHandlers, Object sender, EventArgs args, bool dequeue)
		{
			RetainedEventsQueue retainedEvents;
			AcfRetainedEvent retainedEvent;
			lock (EventSyncRoot)
			{
				// An object disposed by an earlier handler raises nothing further and returns
				// quietly rather than throwing.
				if (IsDisposed)
				{
					return;
				}
				// This thread is already inside a handler of this object, so the event is queued
				// and runs after the current handlers finish.
				if (IsNotifyingThread(Thread.CurrentThread.ManagedThreadId))
				{
					retainedEvents = _retainedEventsQueues.FirstOrDefault(queue => queue.ThreadId == Thread.CurrentThread.ManagedThreadId);
					if (retainedEvents == null)
					{
						retainedEvents = new RetainedEventsQueue(Thread.CurrentThread.ManagedThreadId);
						_retainedEventsQueues.Add(retainedEvents);
					}
					retainedEvent = new AcfRetainedEvent
					                	{
					                		ThreadId = Thread.CurrentThread.ManagedThreadId,
					                		MultiCastDelegate = eventHandlers,
					                		Sender = sender,
					                		Args = args
					                	};
					retainedEvents.Enqueue(retainedEvent);
					return;
				}
				// From here until the finally block, any call on this thread takes the queuing
				// branch above.
				ArrayAdd(ref _notifyingThreads, Thread.CurrentThread.ManagedThreadId);
			}
			#region unlocked on acf objects and accessible on foreign objects
			try
			{
				// Handlers run outside the lock so they can call back into this object.
				SafeInvoke(eventHandlers, sender, args);
			}
			finally
			{
				#region locked on acf objects to modify other fields
				lock (EventSyncRoot)
				{
					if (!IsDisposed)
					{
						// Skipped after dispose, because Dispose has already set the array to
						// null.
						ArrayRemove(ref _notifyingThreads, Thread.CurrentThread.ManagedThreadId);
					}
				}
				#endregion
			}
			#endregion
			lock (EventSyncRoot)
			{
				if (IsDisposed)
				{
					return;
				}
			}
			// Only the outermost call drains the queue; queued events run with dequeue false.
			// Events raised while a queued event runs land in the same queue and are picked up by
			// this loop. Example: if B's handler raises A and then C, the queue holds A, C, and
			// after B they run as A, then C.
			if (dequeue)
			{
				// run possible retained events on the current thread
				while (SafeTryDequeueRetainedEvent(Thread.CurrentThread.ManagedThreadId, out retainedEvent))
				{
					// Sender and args are compared by reference and the delegate by its invocation
					// list, so an exact re-raise of the event just run is dropped.
					if (retainedEvent.Sender != sender || retainedEvent.MultiCastDelegate != eventHandlers || retainedEvent.Args != args)
					{
						InvokeEventHandlerNonRecursive(retainedEvent.MultiCastDelegate, retainedEvent.Sender, retainedEvent.Args, false);
					}
				}
			}
		}

		/// <summary>
		/// Invokes the event handlers non-recursively.
		/// </summary>
		/// <param name="eventHandlers">The event handlers.</param>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event arguments.</param>
		protected void InvokeEventHandlerNonRecursive(MulticastDelegate eventHandlers, Object sender, EventArgs args)
		{
			if(IsDisposed)
			{
				// The public entry throws when already disposed, unlike the quiet return used on
				// the nested path.
				throw new ObjectDisposedException("");
			}
			InvokeEventHandlerNonRecursive(eventHandlers, sender, args, true);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private static void SafeInvoke(MulticastDelegate multiCastDelegate, Object sender, EventArgs args)
		{
			if (multiCastDelegate == null)
			{
				return; // avoids also the creation of the delegate list below
			}
			Delegate[] delegates;
			try
			{
				// Works on a snapshot, so handlers added or removed while raising don't affect
				// this pass.
				delegates = multiCastDelegate.GetInvocationList().ToArray();
			}
			catch (MemberAccessException e)
			{
				HandleExceptionWhileInvokingEvent(null, e);
				return;
			}
			foreach (Delegate target in delegates)
			{
				try
				{
					object[] paramsDelegate = new object[] { sender, args };
					DispatcherObject dispatcherObject = target.Target as System.Windows.Threading.DispatcherObject;
					if (dispatcherObject != null)
					{
						// Dispatcher.Invoke blocks until the handler has run on the dispatcher's
						// thread.
						dispatcherObject.Dispatcher.Invoke(target, paramsDelegate);
					}
					else
					{
						ISynchronizeInvoke synchronizeInvoke = target.Target as ISynchronizeInvoke;
						if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
						{
							synchronizeInvoke.Invoke(target, paramsDelegate);
						}
						else
						{
							// DynamicInvoke wraps a handler's exception in
							// TargetInvocationException, which is unwrapped below.
							target.DynamicInvoke(paramsDelegate);
						}
					}
				}
				catch (AcfElementAccessDeniedException)
				{
					// Rethrowing leaves the loop, so the handlers after this one are not called.
					throw;
				}
				catch (AcfOperationCanceledByUserException)
				{
					throw;
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					if (e.InnerException is AcfElementAccessDeniedException || e.InnerException is AcfOperationCanceledByUserException)
					{
						// Rethrows the inner exception with its original stack trace.
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					HandleExceptionWhileInvokingEvent(target, e);
				}
				catch (Exception e)
				{
					// Any other failure is logged and the loop goes on to the next handler.
					HandleExceptionWhileInvokingEvent(target, e);
				}
			}
		}

		/// <summary>
		/// Logs the handler's declaring type and method name. If reading them throws
		/// MemberAccessException, the handler is treated as unknown and only the exception is
		/// logged.
		/// </summary>
		private static void HandleExceptionWhileInvokingEvent(Delegate handler, Exception ex)
		{
			if (handler != null)
			{
				try
				{
					var message = String.Format("Method : {0}.{1}", handler.Method.DeclaringType.Name, handler.Method.Name);
					if (ex != null)
					{
						AcfLog.Logger.Error(message, ex);
					}
					else
					{
						AcfLog.Logger.Error(message);
					}
				}
				catch (MemberAccessException)
				{
					handler = null;
				}
			}
			if (handler == null && ex != null)
			{
				AcfLog.Logger.Error(ex);
			}
		}

		private bool SafeTryDequeueRetainedEvent(int threadId, out AcfRetainedEvent retainedEvent)
		{
			if (IsDisposed)
			{
				retainedEvent = null;
				return false;
			}
			retainedEvent = null;
			RetainedEventsQueue retainedEvents;
			lock (EventSyncRoot)
			{
				// A queue is removed once it is empty, so any queue found here holds at least one
				// event and Dequeue can't fail.
				retainedEvents = _retainedEventsQueues.FirstOrDefault(queue => queue.ThreadId == threadId);
				if (retainedEvents != null)
				{
					retainedEvent = retainedEvents.Dequeue();
					if (retainedEvents.Count() == 0)
					{
						_retainedEventsQueues.Remove(retainedEvents);
					}
				}
			}
			return retainedEvent != null;
		}

		#endregion

		#region Wannabee System.Array methods for Silverlight

		/// <summary>
		/// Called only while EventSyncRoot is held.
		/// </summary>
		private bool IsNotifyingThread<T>(T thread)
		{
			if (_notifyingThreads == null)
			{
				return false;
			}
			return Array.LastIndexOf(_notifyingThreads, thread) != -1;
		}


		/// <summary>
		/// Grows the array by one slot; for example, [3] plus 7 gives [3, 7].
		/// </summary>
		private static void ArrayAdd<T>(ref T[] array, T item)
		{
			if (array == null)
			{
				array = new[] { item };
				return;
			}
			Array.Resize(ref array, array.Length + 1);
			array[array.Length - 1] = item;
		}

		/// <summary>
		/// Removes the last occurrence; for example, removing 7 from [3, 7, 9] copies 9 into index
		/// 1 and shrinks the array to [3, 9].
		/// </summary>
		private static void ArrayRemove<T>(ref T[] array, T item)
		{
			if (array == null)
			{
				return;
			}
			int index = Array.LastIndexOf(array, item);
			if ((index + 1) == array.Length)
			{
				Array.Resize(ref array, array.Length - 1);
				return;
			}
			Array.Copy(array, index + 1, array, index, (array.Length - 1) - index);
			Array.Resize(ref array, array.Length - 1);
		}
		#endregion

		#region subclasses

		#region RetainedEventsQueue class

		private class RetainedEventsQueue : System.Collections.Generic.Queue<AcfRetainedEvent>
		{
			private int _threadId;

			public RetainedEventsQueue(int threadId)
			{
				_threadId = threadId;
			}

			public int ThreadId
			{
				get { return _threadId; }
			}
		}

		#endregion

		#region AcfRetainedEvent class
		private class AcfRetainedEvent
		{
			public int ThreadId;
			public MulticastDelegate MultiCastDelegate;
			public Object Sender;
			public EventArgs Args;
		}

		#endregion

		#endregion

		#region private member variables

		private Object _eventSyncRoot;
		[NonSerialized]
		private System.Collections.Generic.List<RetainedEventsQueue> _retainedEventsQueues = new System.Collections.Generic.List<RetainedEventsQueue>();
		[NonSerialized]
		private int[] _notifyingThreads;

		/// <summary>
		/// The queue list is not serialized, so it is rebuilt after deserialization; a null
		/// notifying-thread array is already accepted everywhere.
		/// </summary>
		[OnDeserialized]
		private void OnDeserializedRetainedEvents(StreamingContext context)
		{
			_retainedEventsQueues = new System.Collections.Generic.List<RetainedEventsQueue>();
		}

		#endregion
	}
}
