/*
 * Wraps a Task so its state can be bound: status flags are read straight from the task, and once
 * it finishes, property-change notifications announce the new status and Result. The generic
 * subclass builds an unstarted Task<TData> from a delegate and either starts it immediately or
 * defers the start until Data is first read, then publishes Data after success. Each task gets a
 * TaskToken tied to the task, and that token is disposed when tracking ends.
 */
using LORLEVEX.Utilities.Logging;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace LORLEVEX.Utilities.WPF {
    public abstract class NotifyTaskChanged : NotifyPropertyChanged {
        public Task Task { get; }
        public TaskToken Token { get; }

        public Result Result { get; private set; }

        public bool IsRunning => !Task.IsCompleted;

        public bool IsCompleted => Task.IsCompleted;

        public bool IsSuccess => Status == TaskStatus.RanToCompletion;

        public bool IsCanceled => Task.IsCanceled;

        public bool IsFaulted => Task.IsFaulted;

        public TaskStatus Status => Task.Status;

        protected NotifyTaskChanged(InitData initData) {
            Guard.ArgumentNotNull(initData, nameof(initData));
            Guard.ArgumentNotNull(initData.Task, nameof(initData.Task));
            Guard.ArgumentNotNull(initData.TaskToken, nameof(initData.TaskToken));

            Task = initData.Task;
            Token = initData.TaskToken;

            // Not awaited: the call runs to its first await and the rest continues when the task
            // finishes; a subclass override is the one invoked here.
            UpdateForTask();
        }

        protected virtual async Task UpdateForTask() {
            Result = await Task.AsResult(false);

            try {
                RaisePropertyChanged(nameof(Status));

                RaisePropertyChanged(nameof(IsCompleted));
                RaisePropertyChanged(nameof(IsRunning));

                if (Task.IsCanceled) {
                    RaisePropertyChanged(nameof(Result));
                    RaisePropertyChanged(nameof(IsCanceled));
                } else if (Task.IsFaulted) {
                    RaisePropertyChanged(nameof(Result));
                    RaisePropertyChanged(nameof(IsFaulted));
                } else RaisePropertyChanged(nameof(IsSuccess));
            } catch (Exception ex) {
                Logger.Instance.Error("NotifyTaskChanged property change event caused failure", ex);
            }
        }

        protected class InitData {
            public Task Task { get; set; }

            public TaskToken TaskToken { get; set; }
        }
    }

    public class NotifyTaskChanged<TData> : NotifyTaskChanged {
        private int m_deferExecution;

        public new Task<TData> Task => (Task<TData>)base.Task;

        public TData Data {
            get {
                // Only the first reader of a deferred task sees 1 and starts it on the default
                // scheduler; the atomic exchange makes concurrent first reads start it once.
                if (Interlocked.Exchange(ref m_deferExecution, 0) == 1) Task.Start(TaskScheduler.Default);

                // Returns default(TData) while the task is running, cancelled or faulted, so
                // reading Result here never blocks or throws.
                return IsSuccess ? Task.Result : default(TData);
            }
        }

        public NotifyTaskChanged(Func<TaskToken, TData> dataMethod, bool immediatelyExecute = false) :
            base(ConstructorHelper(dataMethod)) {
            if (immediatelyExecute) Task.Start();
            else m_deferExecution = 1;
        }

        private static InitData ConstructorHelper(Func<TaskToken, TData> dataMethod) {
            TaskToken token = new TaskToken();

            // The token is passed both as the task's state, which is handed to dataMethod, and as
            // the cancellation token, so cancelling it before start stops the task from running.
            Task<TData> task = new Task<TData>(o => dataMethod.Invoke((TaskToken)o), token, token.CancellationToken);

            return new InitData {
                Task = task,
                TaskToken = token
            };
        }

        protected override async Task UpdateForTask() {
            try {
                await base.UpdateForTask();
                if (IsSuccess) RaisePropertyChanged(nameof(Data));
            } catch (Exception ex) {
                Logger.Instance.Error("NotifyTaskChanged<TData> property change event caused failure", ex);
            } finally {
                Token.Dispose();
            }
        }
    }
}
