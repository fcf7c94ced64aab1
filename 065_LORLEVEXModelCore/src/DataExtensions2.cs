/*
 * Static helpers that read, write, validate and merge values held by changing-data objects,
 * turning callback-based read and write sources into blocking calls or awaitable tasks. A write
 * runs in a fixed order: an optional can-write test, then optional validation with an OK/Cancel
 * prompt for side effects, then any of three targets: the online write source, the model (stamped
 * with the epsilon timestamp) or a pending-value slot. Pending commit text and values are attached
 * properties on the data's node, keyed by the data object and two fixed names. WriteOptions flags
 * choose which steps run and how strict validation is. Synchronous paths report failures through
 * the task token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// All state used by these helpers lives in the data objects and their node's attached
    /// properties; the class itself keeps no mutable fields.
    /// </summary>
    public static class DataExtensions2
    {
        /// <summary>
        /// Attached-property name under which unparsed pending text is stored for a data object;
        /// read by TryGetPendingCommitText, GetPendingCommitText and GetDataOrPendingText.
        /// </summary>
        private const string PENDING_COMMIT_TEXT_STRING = "PendingCommitText";
        /// <summary>
        /// Attached-property name under which a typed pending value is stored. It is set when
        /// validation fails with AllowWriteToPending, or when only a pending write was requested.
        /// It is cleared on a model write or a failed can-write test.
        /// </summary>
        private const string PENDING_COMMIT_VALUE_STRING = "PendingCommitValue";

        public static void WriteSynchronous<TData>(IWritable<TData> writeSource, TaskToken token, TData value,
            WriteOptions options, IEnumerable<MessageInputButtonData> retryButtons)
        {
            // Both arguments are dereferenced on every path, so they are checked before the option
            // flags are examined.
            Guard.ArgumentNotNull(writeSource, "writeSource");
            Guard.ArgumentNotNull(token, "token");

            // The retry buttons are only needed for the retry prompt, so null is accepted when
            // RetryLoop is not set.
            if (options.HasFlag(WriteOptions.RetryLoop))
            {
                Guard.ArgumentNotNull(retryButtons, "retryButtons");
            }

            if (options.HasFlag(WriteOptions.RetryLoop))
            {
                // TryAction runs the write and, on failure, offers the given buttons so the user
                // can retry. That is why the inner write suppresses its own error popup when
                // RetryLoop is set.
                token.TryAction(() =>
                {
                    WriteSynchronous_NoRetry(writeSource, token, value, options);
                }, retryButtons);
            }
            else
            {
                WriteSynchronous_NoRetry(writeSource, token, value, options);
            }
        }

        /// <summary>
        /// Full synchronous write to a data object: unsupported data ends the task, otherwise the
        /// can-write test, validation and the write run inside the retry loop when RetryLoop is
        /// set. The caller owns the updater and decides when it is disposed.
        /// </summary>
        public static void WriteSynchronous<TData>(IWritableData<TData> writable, TaskToken token,
            TData value, WriteOptions options, UpdatedDataSet updater, IEnumerable<MessageInputButtonData> retryButtons)
        {
            Guard.ArgumentNotNull(writable, "writable");
            Guard.ArgumentNotNull(token, "token");
            Guard.ArgumentNotNull(updater, "updater");

            if (options.HasFlag(WriteOptions.RetryLoop))
            {
                Guard.ArgumentNotNull(retryButtons, "retryButtons");
            }

            // Unsupported data is rejected before any retry loop starts, so the user is never
            // offered a retry for something that cannot succeed.
            if (!writable.IsSupported)
            {
                var result = new Result("IChangingData cannot be read - it is not supported: " + writable.PathId,
                    string.Format(CultureInfo.CurrentCulture, Resources.CantWriteChangingData_Header, writable.Description),
                    string.Format(CultureInfo.CurrentCulture, Resources.CantWriteChangingData_Message, writable.Description));
                // The token turns the result into the task's ending exception, carrying both a
                // diagnostic text with the path id and localized header and message texts for the
                // user.
                token.ThrowIfEnding(result);
                throw new Exception(); //compiler doesn't know that ThrowIfEnding must throw
            }

            if (options.HasFlag(WriteOptions.RetryLoop))
            {
                token.TryAction(() =>
                {
                    WriteSynchronous_NoRetry(writable, token, value, options, updater);
                }, retryButtons);
            }
            else
            {
                WriteSynchronous_NoRetry(writable, token, value, options, updater);
            }
        }

        /// <summary>
        /// Parses the text with the data object's own parser, then continues with the typed
        /// WriteAsync overload. When the data is unsupported it returns without writing, after an
        /// OK-only error popup if NotifyWriteFailure is set.
        /// </summary>
        public static async Task WriteAsync<TData>(this IWritableData<TData> writable, string valueString, WriteOptions options)
        {
            Guard.ArgumentNotNull(writable, "writable");

            if (!writable.IsSupported)
            {
                if (options.HasFlag(WriteOptions.NotifyWriteFailure))
                {
                    var result = new Result("IChangingData cannot be read - it is not supported: " + writable.PathId,
                        string.Format(CultureInfo.CurrentCulture, Resources.CantWriteChangingData_Header, writable.Description),
                        string.Format(CultureInfo.CurrentCulture, Resources.CantWriteChangingData_Message, writable.Description));
                    var message = new ErrorMessage(result, MessageInputButtonData.GetOk());
                    await writable.Manager.Node.UserConfirmation.RequestInputTask(message).ConfigureAwait(false);
                }
                return;
            }

            var valueTry = writable.TryGetValue(valueString);
            // Parse errors are graded by the same strictness as validation. For example, with only
            // AllowWriteToPending set the grade is Possible, so a parse problem ranked below that
            // grade may let the write continue.
            valueTry.GetResult(GetValidationType(options)).ThrowIfNotSuccess();
            await WriteAsync(writable, valueTry.Data, options).ConfigureAwait(false);
        }

        /// <summary>
        /// Asynchronous write used by GUI paths. It checks the options, runs the can-write test and
        /// validation, then hands the value to BeginWriteWithoutValidation and awaits its callback
        /// through a TaskCompletionSource.
        /// </summary>
        public static async Task WriteAsync<TData>(this IWritableData<TData> writable, TData value, WriteOptions options)
        {
            Guard.ArgumentNotNull(writable, "writable");

            if (!writable.IsSupported)
            {
                if (options.HasFlag(WriteOptions.NotifyWriteFailure))
                {
                    var result = new Result("IChangingData cannot be read - it is not supported: " + writable.PathId,
                        string.Format(CultureInfo.CurrentCulture, Resources.CantWriteChangingData_Header, writable.Description),
                        string.Format(CultureInfo.CurrentCulture, Resources.CantWriteChangingData_Message, writable.Description));
                    var message = new ErrorMessage(result, MessageInputButtonData.GetOk());
                    await writable.Manager.Node.UserConfirmation.RequestInputTask(message).ConfigureAwait(false);
                }
                return;
            }

            // RetryLoop needs a TaskToken to drive TryAction, and this path has none, so the flag
            // is rejected with an ArgumentException.
            if (options.HasFlag(WriteOptions.RetryLoop))
            {
                throw new ArgumentException("RetryLoop isn't supported with WriteAsync.");
            }

            // An online write reports its error through a popup here. Allowing it without
            // NotifyWriteFailure would let an online failure pass silently, so that combination is
            // rejected.
            if (options.HasFlag(WriteOptions.AllowWriteToOnline) && !options.HasFlag(WriteOptions.NotifyWriteFailure))
            {
                throw new ArgumentException("User must be notified of online write errors");
            }

            //verify options
            if (!(await TestCanWriteAsync(writable, writable.Manager.Node.UserConfirmation, options)).IsSuccess())
            {
                // A failed can-write test ends the write quietly; TestCanWriteAsync has already
                // shown any popup and cleared the pending values.
                return;
            }

            //validate and get confirmation
            var resp = await TestValidateAsync(writable, value, writable.Manager.Node.UserConfirmation, options).ConfigureAwait(false);
            // Validation may hand back a changed value, so the value returned in resp.Data
            // replaces the caller's value. A failed or cancelled validation throws here instead of
            // writing.
            resp.Result.ThrowIfNotSuccess();
            value = resp.Data;

            var tcs = new TaskCompletionSource<Result>();
            // The TaskCompletionSource doubles as the user token, so the callback can find it
            // again from the response without capturing a local variable.
            BeginWriteWithoutValidation(writable, value, options, tcs, r => ((TaskCompletionSource<Result>)r.UserToken).TrySetResult(r.Result));
            var result2 = await tcs.Task.ConfigureAwait(false);

            // Only error results raise the popup, and only when NotifyWriteFailure is set.
            // Exceptions from the popup itself are swallowed so that a failed prompt does not turn
            // a completed write into a faulted task.
            if (result2.IsError() && options.HasFlag(WriteOptions.NotifyWriteFailure))
            {
                try
                {
                    if (!result2.IsSuccess())
                    {
                        var message = new ErrorMessage(result2, MessageInputButtonData.GetOk());
                        await writable.Manager.Node.UserConfirmation.RequestInputTask(message).ConfigureAwait(false);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Commits whatever is pending for the data object. Pending text takes priority and goes
        /// through the string overload so it is parsed. Otherwise the pending typed value is
        /// written. With nothing pending, an already-completed task is returned.
        /// </summary>
        public static Task WriteCommitPendingAsync<TData>(IWritableData<TData> writable, WriteOptions options)
        {
            string pendingCommitText;
            if (TryGetPendingCommitText(writable, out pendingCommitText))
            {
                return WriteAsync(writable, pendingCommitText, options);
            }
            else
            {
                TData pendingCommitValue;
                if (TryGetPendingCommitValue(writable, out pendingCommitValue))
                {
                    return WriteAsync(writable, pendingCommitValue, options);
                }
                else
                {
                    //nothing to do - return completed task
                    return Task.FromResult(true);
                }
            }
        }

        /// <summary>
        /// Pushes the value currently held in the model out to the write source, using the default
        /// WriteOperation options and the given retry buttons. This path has no model update or
        /// validation step.
        /// </summary>
        public static void DownloadCurrent<TData>(IWritableData<TData> writable, TaskToken token, IEnumerable<MessageInputButtonData> retryButtons)
        {
            Guard.ArgumentNotNull(writable, "writable");
            // DownloadCurrent writes only through the write source, so data without one is
            // rejected up front.
            Guard.ArgumentNotNull(writable.WriteSource, "writable.WriteSource");

            WriteSynchronous(writable.WriteSource, token, writable.Data.Value, WriteOptions.WriteOperation, retryButtons);
        }

        /// <summary>
        /// Parses first and returns the parse response as is when parsing fails. Otherwise the
        /// parsed value goes to the data object's own Validate, whose response may carry a changed
        /// value.
        /// </summary>
        public static ValidateResponse<TData> Validate<TData>(IWritableData<TData> writable, string valueString)
        {
            var valueTry = writable.TryGetValue(valueString);
            if (!valueTry.Result.IsSuccess())
            {
                return valueTry;
            }
            return writable.Validate(valueTry.Data);
        }

        /// <summary>
        /// Like the overload above, but it collapses the outcome to a single Result graded by
        /// errorTypeToGet, with a MinValue timestamp and no user token.
        /// </summary>
        public static Response<TData> Validate<TData>(IWritableData<TData> writable, string valueString, ValidationErrorType errorTypeToGet)
        {
            var valueTry = writable.TryGetValue(valueString);
            if (!valueTry.Result.IsSuccess())
            {
                return new Response<TData>(null, valueTry.GetResult(errorTypeToGet), valueTry.Data, DateTime.MinValue);
            }
            return Validate(writable, valueTry.Data, errorTypeToGet);
        }

        /// <summary>
        /// Builds a plain response that keeps the possibly changed value returned by Validate, with
        /// its result graded at the requested strictness.
        /// </summary>
        public static Response<TData> Validate<TData>(IWritableData<TData> writable, TData value, ValidationErrorType errorTypeToGet)
        {
            var ret = writable.Validate(value);
            return new Response<TData>(null, ret.GetResult(errorTypeToGet), ret.Data, DateTime.MinValue);
        }

        /// <summary>
        /// Reads into an updater supplied by the caller. With a read source, the source does the
        /// reading. Without one, the current value is re-stamped with the current UTC time, so a
        /// read always refreshes the timestamp even when nothing new can be fetched.
        /// </summary>
        public static void ReadSynchronous<TData>(IChangingData<TData> changing, TaskToken token, UpdatedDataSet updater)
        {
            Guard.ArgumentNotNull(changing, "changing");
            Guard.ArgumentNotNull(token, "token");
            Guard.ArgumentNotNull(updater, "updater");

            if (!changing.IsSupported)
            {
                var result = new Result("IChangingData cannot be read - it is not supported: " + changing.PathId,
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Header, changing.Description),
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Message, changing.Description));
                token.ThrowIfEnding(result);
                throw new Exception(); //compiler doesn't know that ThrowIfEnding must throw
            }

            var readable = changing.ReadSource;
            if (readable.IsNotNull())
            {
                ReadSynchronous(readable, token, updater);
            }
            else
            {
                // The lock keeps another thread from replacing Data between reading it and setting
                // the re-stamped copy.
                lock (changing.SyncRoot)
                {
                    var newDatum = changing.Data.ChangeTime(DateTime.UtcNow);
                    changing.SetData(newDatum, updater);
                }
            }
        }

        /// <summary>
        /// Convenience read that creates its own updater, runs the read into it, and then looks up
        /// the new datum for this object in that updater.
        /// </summary>
        public static Datum<TData> ReadSynchronous<TData>(IChangingData<TData> changing, TaskToken token)
        {
            Guard.ArgumentNotNull(changing, "changing");
            Guard.ArgumentNotNull(token, "token");

            if (!changing.IsSupported)
            {
                var result = new Result("IChangingData cannot be read - it is not supported: " + changing.PathId,
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Header, changing.Description),
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Message, changing.Description));
                token.ThrowIfEnding(result);
                throw new Exception(); //compiler doesn't know that ThrowIfEnding must throw
            }

            var updater = new UpdatedDataSet(changing.Manager.Node);
            // Disposing the updater ends the update batch before the result is looked up below.
            using (updater)
            {
                ReadSynchronous(changing, token, updater);
            }

            // The read may complete without adding this object to the updater, or may add it with
            // the wrong type; either case ends the task through the token.
            var readResult = TryGetDatumFromUpdateSet(updater, changing, out Datum<TData> datum);
            token.ThrowIfEnding(readResult);
            return datum;
        }

        /// <summary>
        /// Bridges a read source to a blocking call. Long readers take the token directly so they
        /// can report progress themselves. Callback readers are waited on with an event, and a
        /// single progress step is then reported on their behalf.
        /// </summary>
        private static void ReadSynchronous(IReadable readable, TaskToken token, UpdatedDataSet updater)
        {
            //make sure progress is called properly
            var longReadable = readable as ILongReadable;
            if (longReadable.IsNotNull())
            {
                longReadable.Read(token, updater);
            }
            else
            {
                using (var ev = new ManualResetEventSlim())
                {
                    // The tuple is passed as the user token. The callback stores the response in
                    // Item2 and signals Item1, so after Wait returns, Item2 holds the completed
                    // response.
                    var wait = new EditableTuple<ManualResetEventSlim, Response> { Item1 = ev };
                    readable.BeginRead(updater, wait, r =>
                    {
                        var temp = (EditableTuple<ManualResetEventSlim, Response>)r.UserToken;
                        temp.Item2 = r;
                        temp.Item1.Set();
                    });
                    // Wait has no timeout: the calling thread blocks until the read source invokes
                    // its callback.
                    ev.Wait();
                    token.Progress.Report(1);
                    wait.Item2.Result.ThrowIfEnding(token);
                }
            }
        }

        /// <summary>
        /// Awaitable read. Unsupported data throws directly, since there is no token. Data without
        /// a read source is re-stamped with the current UTC time under its lock, and that new datum
        /// is returned directly. Otherwise the read source completes a TaskCompletionSource and the
        /// datum is looked up in the updater afterwards.
        /// </summary>
        public static async Task<Datum<TData>> ReadAsync<TData>(IChangingData<TData> changing)
        {
            Guard.ArgumentNotNull(changing, "changing");

            if (!changing.IsSupported)
            {
                var result = new Result("IChangingData cannot be read - it is not supported: " + changing.PathId,
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Header, changing.Description),
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Message, changing.Description));
                result.ThrowIfNotSuccess();
                throw new Exception(); //compiler doesn't know that ThrowIfNotSuccess will throw
            }

            var updater = new UpdatedDataSet(changing.Manager.Node);
            var readable = changing.ReadSource;
            if (readable.IsNull())
            {
                // The updater is disposed while the lock is still held, so the re-stamped datum is
                // set and the batch ends before another thread can change the data.
                lock (changing.SyncRoot)
                {
                    var newDatum = changing.Data.ChangeTime(DateTime.UtcNow);
                    using (updater)
                    {
                        changing.SetData(newDatum, updater);
                    }

                    return newDatum;
                }
            }

            using (updater)
            {
                var tcs = new TaskCompletionSource<Response>();
                // The TaskCompletionSource is the user token, and TrySetResult makes a second
                // callback harmless instead of throwing.
                readable.BeginRead(updater, tcs, r => ((TaskCompletionSource<Response>)r.UserToken).TrySetResult(r));
                var res = await tcs.Task.ConfigureAwait(false);
                res.Result.ThrowIfNotSuccess();
            }

            var result2 = TryGetDatumFromUpdateSet(updater, changing, out Datum<TData> datum);
            result2.ThrowIfNotSuccess();
            return datum;

        }

        /// <summary>
        /// Maps the write targets to a validation strictness, with the most demanding target
        /// deciding. For example, AllowWriteToPending together with AllowWriteToModel gives
        /// Preferred. Pending alone gives Possible. No target flag at all gives NoConcern.
        /// </summary>
        private static ValidationErrorType GetValidationType(WriteOptions options)
        {
            var pending = options.HasFlag(WriteOptions.AllowWriteToPending);
            var model = options.HasFlag(WriteOptions.AllowWriteToModel);
            var online = options.HasFlag(WriteOptions.AllowWriteToOnline);

            if (model || online)
            {
                return ValidationErrorType.Preferred;

            }
            if (pending)
            {
                return ValidationErrorType.Possible;
            }
            return ValidationErrorType.NoConcern;
        }

        /// <summary>
        /// Runs only when TestCanWrite is set; otherwise it reports success. An exception from the
        /// CanWrite property is turned into a result, so every failure takes the same path below.
        /// </summary>
        private static async Task<Result> TestCanWriteAsync<TData>(IWritableData<TData> writable, TaskUserInput userInput, WriteOptions options)
        {
            //nothing to check - assume success
            if (!options.HasFlag(WriteOptions.TestCanWrite))
            {
                return Result.GetSuccessResult();
            }

            Result canWriteResult;
            try
            {
                canWriteResult = writable.CanWrite;

            }
            catch (Exception ex)
            {
                canWriteResult = ex.GetAsResult();
            }

            // Shown only when CanWrite did not succeed; under RetryLoop the retry prompt reports
            // instead.
            if (!canWriteResult.IsSuccess() && options.HasFlag(WriteOptions.NotifyWriteFailure) && !options.HasFlag(WriteOptions.RetryLoop))
            {
                var m = new ErrorMessage(canWriteResult, MessageInputButtonData.GetOk());
                await userInput.RequestInputTask(m).ConfigureAwait(false);
            }

            // After a refused write, any value or text waiting to be committed is discarded, so a
            // later commit-pending call has nothing to write.
            if (!canWriteResult.IsSuccess())
            {
                //if error - clear any pending values
                ClearPendingCommitValue(writable);
                ClearPendingCommitText(writable);
            }

            return canWriteResult;
        }

        /// <summary>
        /// Without TestValidate the value passes through unchanged with a success response.
        /// Otherwise it is validated at the strictness chosen by the options, and any side effects
        /// are shown for confirmation when NotifySideEffects is set.
        /// </summary>
        private static async Task<Response<TData>> TestValidateAsync<TData>(IWritableData<TData> writable, TData value, TaskUserInput userInput, WriteOptions options)
        {
            Response<TData> r;
            if (!options.HasFlag(WriteOptions.TestValidate))
            {
                return new Response<TData>(value, DateTime.MinValue);
            }

            try
            {
                var validityResponse = writable.Validate(value);
                var validationType = GetValidationType(options);
                var result = validityResponse.GetResult(validationType);
                // The response keeps the value returned by Validate, which may differ from the one
                // passed in; callers write that value.
                r = new Response<TData>(null, result, validityResponse.Data, DateTime.MinValue);

                if (result.IsSuccess() && validityResponse.SideEffects.Count > 0 &&
                    options.HasFlag(WriteOptions.NotifySideEffects))
                {
                    //String confirmation required
                    var m = new ImageStringMessage(validityResponse.MainChangeDescription, validityResponse.GetConfirmationMessage(),
                        MessageInputButtonData.GetOkCancel());

                    // Cancel is honoured only when the prompt reports that the user answered; in
                    // that case the response is replaced by a cancel result.
                    if (await userInput.RequestInputTask(m).ConfigureAwait(false) && m.Response == MessageInputButtons.Cancel)
                    {
                        r = new Response<TData>(Result.GetCancelResult());
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from validation or from the prompt becomes an error response
                // instead of escaping to the caller.
                r = new Response<TData>(ex.GetAsResult());
            }

            // With pending writes allowed, a value that fails validation is kept as the pending
            // value, and any pending text is dropped, so the rejected entry survives until it is
            // fixed or cleared.
            if (options.HasFlag(WriteOptions.AllowWriteToPending) && r.Result.IsError())
            {
                //store the failed value - cleared in other places
                SetPendingCommitValue(writable, value);
                ClearPendingCommitText(writable);
            }

            return r;
        }

        /// <summary>
        /// Returns success with the typed datum when the updater holds an entry for the item whose
        /// data is a Datum of the expected type. Otherwise it returns one of two error results and
        /// leaves datum null.
        /// </summary>
        private static Result TryGetDatumFromUpdateSet<TData>(UpdatedDataSet updater, IChangingData item, out Datum<TData> datum)
        {
            datum = null;
            Result result = Result.GetSuccessResult();

            UpdateInfo info;
            if (!updater.TryGetValue(item, out info))
            {
                result = new Result("read didn't update the expected IChangingData: " + item.PathId,
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Header, item.Description),
                    Resources.ReadMissingUpdate_Message);
            }
            else if ((datum = info.Data as Datum<TData>).IsNull())
            {
                result = new Result("read set data in updater incorrectly: " + item.PathId,
                    string.Format(CultureInfo.CurrentCulture, Resources.CantReadChangingData_Header, item.Description),
                    Resources.ReadMissingUpdate_Message);
            }

            return result;
        }

        #region PendingValue Stuff
        /// <summary>
        /// The found flag comes from the property store, but the value is cast from whatever object
        /// the store put out, even when nothing was found.
        /// </summary>
        internal static bool TryGetPendingCommitText(IChangingData changing, out String value)
        {
            object pendingObj;
            var found = changing.Manager.Node.AttachedNodeProperties.TryGetProperty(changing, PENDING_COMMIT_TEXT_STRING, out pendingObj);
            value = (String)pendingObj;
            return found;
        }

        /// <summary>
        /// The value is cast only when the property exists. Otherwise it stays default(T), so for
        /// value types a missing entry and a stored default can be told apart only by the return
        /// value.
        /// </summary>
        internal static bool TryGetPendingCommitValue<T>(IChangingData<T> changing, out T value)
        {
            value = default(T);
            object pendingObj;
            var found = changing.Manager.Node.AttachedNodeProperties.TryGetProperty(changing, PENDING_COMMIT_VALUE_STRING, out pendingObj);
            if (found)
            {
                value = (T)pendingObj;
            }
            return found;
        }

        /// <summary>
        /// Single-call form used by GetDataOrPendingText; it returns the stored text, or whatever
        /// the store returns when the property is missing.
        /// </summary>
        private static String GetPendingCommitText(IChangingData changing)
        {
            var pendingObj = changing.Manager.Node.AttachedNodeProperties.TryGetProperty(changing, PENDING_COMMIT_TEXT_STRING);
            return (String)pendingObj;
        }

        private static void ClearPendingCommitValue<T>(IChangingData<T> changing)
        {
            changing.Manager.Node.AttachedNodeProperties.RemoveProperty(changing, PENDING_COMMIT_VALUE_STRING);
        }

        private static void ClearPendingCommitText(IChangingData changing)
        {
            changing.Manager.Node.AttachedNodeProperties.RemoveProperty(changing, PENDING_COMMIT_TEXT_STRING);
        }

        /// <summary>
        /// Stores the value boxed under the shared key; TryGetPendingCommitValue and
        /// GetDataOrPendingValue cast it back to T.
        /// </summary>
        private static void SetPendingCommitValue<T>(IChangingData<T> changing, T pendingCommitValue)
        {
            changing.Manager.Node.AttachedNodeProperties.SetProperty(changing, PENDING_COMMIT_VALUE_STRING, pendingCommitValue);
        }
        #endregion

        /// <summary>
        /// Starts a write that skips validation and reports exactly once through callback with the
        /// given user token. The online write, when used, reports from its own callback. Otherwise
        /// the finally block posts the result through ThreadInvoker. Model and online steps share
        /// one flag so that whichever runs first decides what the model holds.
        /// </summary>
        private static void BeginWriteWithoutValidation<TData>(IWritableData<TData> writable, TData value, WriteOptions options, object userToken, Action<Response> callback)
        {
            var result = Result.GetSuccessResult();
            try
            {
                var source = writable.WriteSource;
                //Used to keep track of the first call to SetData (calls from different contexts cross call)
                //if split contexts happen, the model will be updated twice.
                var writeFailSetData = new Box<Boolean>(false);
                // The online step runs only when AllowWriteToOnline is set and a write source
                // exists. Without a source, the write goes to the model or the pending slot only.
                if (options.HasFlag(WriteOptions.AllowWriteToOnline) && source.IsNotNull())
                {
                    //Get the unaltered data to be put in if the write fails
                    var previousData = writable.Data;
                    // The callback is copied here because the callback parameter is cleared below,
                    // and the online completion still has to call it.
                    var writeDoneCallback = callback;

                    //Write to online
                    Action<Response> writeCallback = r =>
                    {
                        var response = new Response(userToken, r.Result, r.ReceiveTimeStamp);

                        // Success
                        if (r.Result.IsSuccess())
                        {
                            writeDoneCallback(response);
                        }
                        // Failure
                        else
                        {
                            // Remove any attempted model updates
                            if (options.HasFlag(WriteOptions.AllowWriteToModel))
                            {
                                // On online failure the model update is undone in its own update
                                // batch, under the same lock the model-write step uses.
                                using (var updater = new UpdatedDataSet(writable.Manager.Node))
                                {
                                    lock (writable.SyncRoot)
                                    {
                                        // A true flag means the model step has already written the
                                        // value with the epsilon timestamp. The previous data is
                                        // put back only while that timestamp is unchanged. For
                                        // example, if a later write has restamped the data, the
                                        // failed write leaves it alone.
                                        if (writeFailSetData.Data)
                                        {
                                            // Restore the model data to the previous state
                                            if (writable.Data.UtcTimeStamp == Datum.EpsilonDateTime)
                                            {
                                                writable.SetData(previousData.ChangeTime(DateTime.MinValue), updater);
                                            }
                                            // Otherwise, do nothing - another write happened after this write
                                        }
                                        else
                                        {
                                            // The failure arrived before the model step ran.
                                            // Setting the flag makes the model step skip its
                                            // write, and the current data is re-stamped with
                                            // MinValue instead.
                                            writeFailSetData.Data = true;
                                            writable.SetData(writable.Data.ChangeTime(DateTime.MinValue), updater);
                                        }
                                    }
                                }
                            }

                            // Add the error message in-case we have write options for dealing with errors
                            var resultFl = r.Result;
                            // The appended resource text is added to the result's message before
                            // the response is reported.
                            resultFl.Message = resultFl.Message + Environment.NewLine + Resources.ErrorWriting_Append;

                            writeDoneCallback(response);
                        }
                    };

                    source.BeginWrite(value, null, writeCallback);
                    // Once the online write has started, its callback is the one that reports
                    // completion, so clearing callback stops the finally block from reporting a
                    // second time.
                    callback = null; //Avoids a duplicate in the finally block
                }

                // Write to model
                if (options.HasFlag(WriteOptions.AllowWriteToModel))
                {
                    using (var updater = new UpdatedDataSet(writable.Manager.Node))
                    {
                        lock (writable.SyncRoot)
                        {
                            if (!writeFailSetData.Data)
                            {
                                // The epsilon timestamp marks the model value as locally written.
                                // The online failure handler compares against it to tell whether
                                // this write is still the latest.
                                writable.SetData(writable.GetData(value, Datum.EpsilonDateTime), updater);
                                writeFailSetData.Data = true;
                            }
                        }

                        // Marking the object as written in the updater and clearing both pending
                        // entries records that the value has now reached the model.
                        updater.SetAsWrite(writable);
                        ClearPendingCommitText(writable);
                        ClearPendingCommitValue(writable);
                    }
                }
                else if (options.HasFlag(WriteOptions.AllowWriteToPending))
                {
                    // Without a model write, the value waits in the pending slot for
                    // WriteCommitPendingAsync, and any older pending text is dropped so it does
                    // not take priority on commit.
                    SetPendingCommitValue(writable, value);
                    ClearPendingCommitText(writable);
                }
            }
            catch (Exception ex)
            {
                result = ex.GetAsResult();
            }
            finally
            {
                // The callback is posted instead of called inline, so the caller's continuation
                // does not run on this stack.
                if (callback.IsNotNull())
                {
                    ThreadInvoker.BeginInvoke(callback, new Response(userToken, result, DateTime.UtcNow));
                }
            }
        }

        /// <summary>
        /// Synchronous counterpart of BeginWriteWithoutValidation. The online write blocks and, if
        /// it throws, the model step below is not reached. There is therefore no undo step and no
        /// shared flag.
        /// </summary>
        private static void WriteSynchronousWithoutValidation<TData>(IWritableData<TData> writable, TaskToken token, TData value, WriteOptions options, UpdatedDataSet updater)
        {
            //attempt to write online
            if (options.HasFlag(WriteOptions.AllowWriteToOnline) && writable.WriteSource.IsNotNull())
            {
                WriteSynchronous_NoRetry(writable.WriteSource, token, value, options);
            }

            //write to the model
            if (options.HasFlag(WriteOptions.AllowWriteToModel))
            {
                // The model receives the epsilon timestamp, the same mark the asynchronous path
                // uses for local writes.
                writable.SetData(value, Datum.EpsilonDateTime, updater);
                updater.SetAsWrite(writable);
                ClearPendingCommitText(writable);
                ClearPendingCommitValue(writable);
            }
            else if (options.HasFlag(WriteOptions.AllowWriteToPending))
            {
                SetPendingCommitValue(writable, value);
                ClearPendingCommitText(writable);
            }
        }

        /// <summary>
        /// Blocks on the asynchronous test and validation helpers through Result. The can-write
        /// outcome ends the task through the token. GetIfValid returns the validated, possibly
        /// changed value, or ends the task.
        /// </summary>
        private static void WriteSynchronous_NoRetry<TData>(IWritableData<TData> writable, TaskToken token, TData value, WriteOptions options, UpdatedDataSet updater)
        {
            //verify can write
            TestCanWriteAsync(writable, token.UserInput, options).Result.ThrowIfEnding(token);

            //validate and get confirmation
            value = TestValidateAsync(writable, value, token.UserInput, options).Result.GetIfValid(token);
            WriteSynchronousWithoutValidation(writable, token, value, options, updater);
        }

        /// <summary>
        /// Writes straight to a write source with no model or pending handling. Long writers are
        /// called with the token. Callback writers are waited on with an event, and a single
        /// progress step is reported.
        /// </summary>
        private static void WriteSynchronous_NoRetry<TData>(IWritable<TData> writeSource, TaskToken token, TData value, WriteOptions options)
        {
            //ShowConfirmations if errors and notify
            if (writeSource is ILongWritable<TData>)
            {
                // The popup is shown only without RetryLoop, because under RetryLoop the retry
                // prompt from TryAction reports the error. The exception is rethrown in both
                // cases.
                if (options.HasFlag(WriteOptions.NotifyWriteFailure) &&
                    !options.HasFlag(WriteOptions.RetryLoop))
                {
                    try
                    {
                        ((ILongWritable<TData>)writeSource).Write(token, value);
                    }
                    catch (Exception e)
                    {
                        var m = new ErrorMessage(e.GetAsResult(), MessageInputButtonData.GetOk());
                        token.UserInput.RequestInput(m);
                        throw;
                    }
                }
                else
                {
                    ((ILongWritable<TData>)writeSource).Write(token, value);
                }
            }
            else
            {
                using (var ev = new ManualResetEventSlim())
                {
                    // As in the read bridge, the tuple is the user token. The callback stores the
                    // result in Item2 and signals Item1, and the wait below has no timeout.
                    var wait = new EditableTuple<ManualResetEventSlim, Result> { Item1 = ev };
                    writeSource.BeginWrite(value, wait, resp =>
                    {
                        var temp = (EditableTuple<ManualResetEventSlim, Result>)resp.UserToken;
                        temp.Item2 = resp.Result;
                        temp.Item1.Set();
                    });

                    ev.Wait();

                    // Callback writers return errors as results rather than exceptions, so the
                    // popup is raised here, under the same conditions as for long writers.
                    if (wait.Item2.IsError() &&
                        options.HasFlag(WriteOptions.NotifyWriteFailure) &&
                        !options.HasFlag(WriteOptions.RetryLoop))
                        {
                            var m = new ErrorMessage(wait.Item2, MessageInputButtonData.GetOk());
                            token.UserInput.RequestInput(m);
                        }

                    token.Progress.Report(1);
                    // ThrowIfEnding is called after progress is reported, so the single progress
                    // step is counted even when the write failed.
                    wait.Item2.ThrowIfEnding(token);
                }
            }
        }

        /// <summary>
        /// Shortcut using the default WriteOperation options and the token's own message buttons
        /// for retries.
        /// </summary>
        public static void WriteSynchronous<TData>(IWritable<TData> writeSource, TaskToken token, TData value)
        {
            WriteSynchronous(writeSource, token, value, WriteOptions.WriteOperation, token.MessageButtonOptions);
        }

        public static void WriteSynchronous<TData>(IWritable<TData> writeSource, TaskToken token, TData value, WriteOptions options)
        {
            WriteSynchronous(writeSource, token, value, options, token.MessageButtonOptions);
        }

        public static void WriteSynchronous<TData>(IWritableData<TData> writable, TaskToken token,
            TData value, WriteOptions options, UpdatedDataSet updater)
        {
            WriteSynchronous(writable, token, value, options, updater, token.MessageButtonOptions);
        }
        /// <summary>
        /// Creates an updater for the call and disposes it after the write, which ends the update
        /// batch.
        /// </summary>
        public static void WriteSynchronous<TData>(IWritableData<TData> writable, TaskToken token,
            TData value, WriteOptions options)
        {
            using (var updater = new UpdatedDataSet(writable.Manager.Node))
            {
                WriteSynchronous(writable, token, value, options, updater, token.MessageButtonOptions);
            }
        }

        public static void WriteSynchronous<TData>(IWritableData<TData> writable, TaskToken token,
            TData value)
        {
            using (var updater = new UpdatedDataSet(writable.Manager.Node))
            {
                WriteSynchronous(writable, token, value, WriteOptions.WriteOperation, updater, token.MessageButtonOptions);
            }
        }

        /// <summary>
        /// GUI shortcut using WriteGui; the text is parsed before writing.
        /// </summary>
        public static Task WriteAsync<TData>(this IWritableData<TData> writable, string valueString)
        {
            return WriteAsync(writable, valueString, WriteOptions.WriteGui);
        }

        public static Task WriteAsync<TData>(this IWritableData<TData> writable, TData value)
        {
            return WriteAsync(writable, value, WriteOptions.WriteGui);
        }

        /// <summary>
        /// Commits pending input using WriteGuiFinal.
        /// </summary>
        public static Task WriteCommitPendingAsync<TData>(IWritableData<TData> writable)
        {
            return WriteCommitPendingAsync(writable, WriteOptions.WriteGuiFinal);
        }

        /// <summary>
        /// Null means missing data. It is skipped when SkipMissingData is set; otherwise the
        /// object's default is set with the given timestamp. A non-null value is wrapped with that
        /// same timestamp.
        /// </summary>
        public static void SetDataOrDefault<TData>(IChangingData<TData> changing, TData value,
            SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater) where TData : class
        {
            if (value.IsNull())
            {
                if (options.HasAnyFlag(SetLiveDataOptions.SkipMissingData))
                {
                    return;
                }
                SetDataToDefault(changing, utcTimeStamp, updater);
            }
            else
            {
                changing.SetData(changing.GetData(value, utcTimeStamp), updater);
            }
        }

        /// <summary>
        /// Same rule as the reference-type overload, with an empty nullable counting as missing
        /// data.
        /// </summary>
        public static void SetDataOrDefault<TData>(IChangingData<TData> changing, TData? value,
            SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater) where TData : struct
        {
            if (!value.HasValue)
            {
                if (options.HasAnyFlag(SetLiveDataOptions.SkipMissingData))
                {
                    return;
                }
                SetDataToDefault(changing, utcTimeStamp, updater);
            }
            else
            {
                changing.SetData(changing.GetData(value.Value, utcTimeStamp), updater);
            }
        }

        /// <summary>
        /// Returns null when the current value equals the default, so default data is treated as
        /// absent, unless SaveDefaultDataAlso is set. Equals is the static object form, so two null
        /// values count as equal.
        /// </summary>
        public static TData GetDataOrNullIfDefaultClass<TData>(IChangingData<TData> changing, GetLiveDataOptions options) where TData : class
        {
            var curVal = changing.Data.Value;
            if (options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso) ||
                !Equals(curVal, changing.Default.Value))
            {
                return curVal;
            }
            return null;
        }

        /// <summary>
        /// Struct form of the rule above, returning an empty nullable instead of null; the value
        /// type's own Equals is used for the comparison.
        /// </summary>
        public static TData? GetDataOrNullIfDefaultStruct<TData>(IChangingData<TData> changing, GetLiveDataOptions options) where TData : struct
        {
            var curVal = changing.Data.Value;
            if (options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso) ||
                !curVal.Equals(changing.Default.Value))
            {
                return curVal;
            }
            return null;
        }

        /// <summary>
        /// The default datum is re-stamped with the given time before being set, so the default
        /// gets the caller's timestamp.
        /// </summary>
        public static void SetDataToDefault<TData>(IChangingData<TData> changing, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            changing.SetData(changing.Default.ChangeTime(utcTimeStamp), updater);
        }

        /// <summary>
        /// Returns the text shown to the user, in priority order. Pending text comes first when it
        /// has content, then the pending value formatted through GetData, then the current data's
        /// string.
        /// </summary>
        public static String GetDataOrPendingText<T>(this IChangingData<T> changing)
        {
            var pendingCommitText = GetPendingCommitText(changing);
            if (pendingCommitText.HasContent())
            {
                return pendingCommitText;
            }

            var value = changing.Manager.Node.AttachedNodeProperties.TryGetProperty(changing, PENDING_COMMIT_VALUE_STRING);
            return value.IsNotNull() ? changing.GetData((T)value, DateTime.MinValue).String : changing.Data.String;
        }

        /// <summary>
        /// Returns the pending value when one is stored, otherwise the current model value. A
        /// stored null counts as nothing pending.
        /// </summary>
        public static T GetDataOrPendingValue<T>(IChangingData<T> changing)
        {
            var value = changing.Manager.Node.AttachedNodeProperties.TryGetProperty(changing, PENDING_COMMIT_VALUE_STRING);
            return value.IsNotNull() ? (T)value : changing.Data.Value;
        }

        /// <summary>
        /// Parses text into a datum with the given timestamp. On a parse failure it returns that
        /// result and leaves data null.
        /// </summary>
        public static Result TryGetData<TData>(IWritableData<TData> writableData, String valueString, DateTime utcTimeStamp,
            out Datum<TData> data)
        {
            data = null;

            var valueTry = writableData.TryGetValue(valueString);
            if (!valueTry.Result.IsSuccess())
            {
                return valueTry.Result;
            }

            data = writableData.GetData(valueTry.Data, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Three-way merge for nullable structs: a local change wins, otherwise the imported value
        /// is taken. Examples: original 5, modified 6, importing 7 gives 6; original 5, modified 5,
        /// importing 7 gives 7; original null, modified 3 gives 3; original and modified both null
        /// gives importing, which may itself be null.
        /// </summary>
        public static T? MergeDataStruct<T>(T? originalValue, T? modifiedValue, T? importingValue)
            where T : struct, IEquatable<T>
        {
            if (originalValue.HasValue != modifiedValue.HasValue)
            {
                //specifically: 
                // - originalValue.HasValue == false, modifiedValue.HasValue == true
                // - originalValue.HasValue == true, modifiedValue.HasValue == false
                return modifiedValue;
            }
            if (originalValue.HasValue)
            {
                //if the original value is the same as the modified - the data hasn't changed
                if (!originalValue.Value.Equals(modifiedValue.Value))
                {
                    return modifiedValue;
                }
            }

            //the data hasn't changed - return the imported data (which could also be null / no data)
            return importingValue;
        }

        /// <summary>
        /// Non-nullable form of the merge. Original 2, modified 2, importing 9 gives 9; original 2,
        /// modified 4 gives 4, whatever is imported.
        /// </summary>
        public static T MergeDataStruct<T>(T originalValue, T modifiedValue, T importingValue) where T : struct, IEquatable<T>
        {
            if (!originalValue.Equals(modifiedValue))
            {
                return modifiedValue;
            }
            return importingValue;
        }

        /// <summary>
        /// Reference-type merge using static Equals, so two nulls count as unchanged and the
        /// imported value is returned.
        /// </summary>
        public static T MergeDataClass<T>(T originalValue, T modifiedValue, T importingValue) where T : class
        {
            if (!Equals(originalValue, modifiedValue))
            {
                return modifiedValue;
            }
            return importingValue;
        }
    }
}
