using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
	/// <summary>
	/// This class contains advanced read/write methods for reading and writing changing data associated with IChangingData over the network,
	/// synchronously and asynchronously.
	/// </summary>
	public static class DataExtensions
	{
		internal const string s_PendingCommitValueKey = "PendingCommitValue";
		internal const string s_PendingCommitTextKey = "PendingCommitText";

		public static string ReadingLine( [NotNull] this IChangingData source )
		{
			return string.Format( CultureInfo.CurrentCulture, Properties.Resources.Reading_X, source.Description );
		}

		public static string WritingLine( [NotNull] this IChangingData source )
		{
			return string.Format( CultureInfo.CurrentCulture, Properties.Resources.Writing_X, source.Description );
		}

		public static string SettingUpLine( [NotNull] this IChangingData source )
		{
			return string.Format( CultureInfo.CurrentCulture, Properties.Resources.SettingUp_X, source.Description );
		}

		public static string DownloadingLine( [NotNull] this IChangingData source )
		{
			return string.Format( CultureInfo.CurrentCulture, Properties.Resources.Header_Downloading_XYZ, source.Description );
		}

		public static string UploadingLine( [NotNull] this IChangingData source )
		{
			return string.Format( CultureInfo.CurrentCulture, Properties.Resources.Header_Uploading_XYZ, source.Description );
		}

		public static string WriteValueLine<T>( [NotNull] this IChangingData<T> source, T value )
		{
			return WriteValueLine( source, source.GetData( value, DateTime.MinValue ) );
		}

		public static string WriteValueLine<T>( [NotNull] this IChangingData<T> source, Datum<T> data )
		{
			return string.Format( CultureInfo.CurrentCulture, Properties.Resources.WriteValueToElement, source.Description, data.String );
		}

		public static Datum<TData> OpeningRead<TData>( [NotNull] this IChangingData<TData> changing, [NotNull] TaskToken token ) 
		{
			Datum<TData> data = changing.Data;
			var readable = changing.ReadSource;

			// Return immediately if we have valid data or are offline without a read source.
			if ( data.UtcTimeStamp != DateTime.MinValue || ( changing.Manager.Connection.IsOffline() && readable.IsNull() ) ) {
				return data;
			}

			// This blocks the calling thread until the read callback fires.
			var result = SynchronousRead( changing );
			token.ThrowIfEnding( result.Result );
			return result.Data;
		}

		private static void PartialBeginRead( [NotNull] IChangingData changing, [NotNull] UpdatedDataSet updater, object userToken, [CanBeNull] Action<Response<UpdatedDataSet>> callback )
		{
			var result = Result.GetSuccessResult();

			try {
				if ( !changing.IsSupported ) {
					result = new Result( "IChangingData cannot be read - it is not supported: " + changing.PathId, string.Format( CultureInfo.CurrentCulture, Properties.Resources.CantReadChangingData_Header, changing.Description ), string.Format( CultureInfo.CurrentCulture, Properties.Resources.CantReadChangingData_Message, changing.Description ) );
					return;
				}

				var readSource = changing.ReadSource;

				// Data with no read source is refreshed by stamping it with the current time. This
				// counts as a successful read with no device traffic.
				if ( readSource.IsNull() ) {
					// Take real time
					UpdateDataTimeStamp( changing, DateTime.UtcNow, updater );
					return;
				}

				// Start the read.
				readSource.BeginRead( updater, userToken, callback );
				// Ownership of the callback has passed to the read source. Clearing it stops the
				// finally block from invoking it a second time, so the callback runs exactly once
				// on every path.
				callback = null;
				return;
			}
			catch ( Exception ex ) {
				result = ex.GetAsResult();
			}
			finally {
				// If we never started the task...
				if ( callback.IsNotNull() ) {
					ThreadInvoker.BeginInvoke( callback, new Response<UpdatedDataSet>( userToken, result, updater, DateTime.UtcNow ) );
				}
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void BeginRead<TData>( [NotNull] IChangingData<TData> changing, [CanBeNull] object userToken, [NotNull] Action<Response<Datum<TData>>> callback )
		{
			changing.ArgumentNotNull( nameof( changing ) );
			callback.ArgumentNotNull( nameof( callback ) );

			// Build an updater for this read (only record the updates for this particular read)
			var updateSet = new UpdatedDataSet( changing.Manager.Node );

			// Capture the callback information in a tuple.
			var handle = Tuple.Create( (IChangingData)changing, userToken, callback );

			// Read the data - use generic read method
			PartialBeginRead( changing, updateSet, handle, r => {
				// Get back generic data from the previous callback's token
				var info = (Tuple<IChangingData, object, Action<Response<Datum<TData>>>>)r.UserToken;
				Datum<TData> datum = null;

				// Update the result if we have a successful response
				var result = r.Result;

				// We don't need the updateSet anymore
				r.Data.Dispose();

				// The datum is taken only on success. On failure the callback still fires, with a
				// null datum and the failing result.
				if ( result.IsSuccess() ) {
					result = TryGetDatumFromUpdateSet( r.Data, info.Item1, out datum );
				}

				// Invoke the callback with a response for this particular type.
				info.Item3( new Response<Datum<TData>>( info.Item2, result, datum, r.ReceiveTimeStamp ) );
			} );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void TrendBeginRead( [NotNull] ITrendData changing, [CanBeNull] object userToken, [NotNull] Action<Response<Datum>> callback )
		{
			changing.ArgumentNotNull( nameof( changing ) );
			callback.ArgumentNotNull( nameof( callback ) );

			// Build an updater for this read (only record the updates for this particular read)
			var updateSet = new UpdatedDataSet( changing.Manager.Node );

			// Capture the callback information in a tuple.
			var handle = Tuple.Create( (IChangingData)changing, userToken, callback );

			// Read the data - use generic read method
			PartialBeginRead( changing, updateSet, handle, r => {
				// Get back generic data from the previous callback's token
				var info = (Tuple<IChangingData, object, Action<Response<Datum>>>)r.UserToken;
				Datum datum = null;

				// Update the result if we have a successful response
				var result = r.Result;

				// We don't need the updateSet anymore
				r.Data.Dispose();

				if ( result.IsSuccess() ) {
					result = TryGetDatumFromUpdateSet( r.Data, info.Item1, out datum );
				}

				// Invoke the callback with a response for this particular type.
				info.Item3( new Response<Datum>( info.Item2, result, datum, r.ReceiveTimeStamp ) );
			} );
		}

		public static void PartialSyncReadReport( [NotNull] this IReadable readable, [NotNull] TaskToken token, [NotNull] UpdatedDataSet updater )
		{
			readable.ArgumentNotNull( nameof( readable ) );
			token.ArgumentNotNull( nameof( token ) );
			updater.ArgumentNotNull( nameof( updater ) );

			// For longs, we can use the synchronous code directly - they are already tightly coupled to threads
			var longReadable = readable as ILongReadable;
			if ( longReadable.IsNotNull() ) {
				longReadable.Read( token, updater );
				return;
			}

			// The event turns the callback-based BeginRead into a blocking call. Wait has no
			// timeout, so this relies on the read source always invoking its callback.
			using ( ManualResetEventSlim handle = new ManualResetEventSlim() ) {
				// Capture the callback information in a tuple.
				var tuple = new EditableTuple<ManualResetEventSlim, Response> {
					Item1 = handle
				};

				// The callback stores the response before setting the event. The waiting thread
				// therefore always sees Item2 filled in.
				readable.BeginRead( updater, tuple, resp => {
					// Get back generic data from the previous callback's token
					var info = (EditableTuple<ManualResetEventSlim, Response>)resp.UserToken;
					info.Item2 = resp;
					// Tell the caller we are done.
					info.Item1.Set();
				} );

				// Block until we are done
				handle.Wait();

				// Check results
				token.ThrowIfEnding( tuple.Item2.Result );

				// Report that we are done
				token.Progress.Report( 1 );
			}
		}

		private static Datum<TData> SynchronousReadWithProgress<TData>( [NotNull] IChangingData<TData> changing, [NotNull] TaskToken token )
		{
			changing.ArgumentNotNull( nameof( changing ) );
			token.ArgumentNotNull( nameof( token ) );

			// For longs, we can use the synchronous code directly - they are already tightly coupled to threads
			var longReadable = changing.ReadSource as ILongReadable;
			if ( longReadable.IsNull() ) {
				var result1 = SynchronousRead( changing );
				result1.Result.ThrowIfEnding( token );

				// Report that we are done
				token.Progress.Report( 1 );
				return result1.Data;
			}

			// Build an updater for this read (only record the updates for this particular read)
			var updateSet = new UpdatedDataSet( changing.Manager.Node );

			using ( updateSet ) {
				longReadable.Read( token, updateSet );
			}

			Datum<TData> datum;
			// Check results
			TryGetDatumFromUpdateSet( updateSet, changing, out datum ).ThrowIfNotSuccess();

			return datum;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static Response<Datum<TData>> SynchronousRead<TData>( [NotNull] this IChangingData<TData> changing )
		{
			// This is the blocking wrapper used by the retry helpers. It returns whatever response
			// the callback produced, including failures; it does not throw.
			using ( ManualResetEventSlim handle = new ManualResetEventSlim() ) {
				// Capture the callback information in a tuple.
				var tuple = new EditableTuple<ManualResetEventSlim, Response<Datum<TData>>> {
					Item1 = handle
				};

				// Start the read
				BeginRead( changing, tuple, resp => {
					// Get back generic data from the previous callback's token
					var info = (EditableTuple<ManualResetEventSlim, Response<Datum<TData>>>)resp.UserToken;
					// Clearing the user token drops the response's reference to the tuple and its
					// event. This matters because the event is disposed when the using block ends.
					resp.UserToken = null;
					info.Item2 = resp;
					// Tell the caller we are done.
					info.Item1.Set();
				} );

				// Block until we are done
				handle.Wait();

				return tuple.Item2;
			}
		}


		[EditorBrowsable( EditorBrowsableState.Never )]
		public static Response<Datum> TrendSyncronousRead( [NotNull] ITrendData trendable )
		{
			using ( ManualResetEventSlim handle = new ManualResetEventSlim() ) {
				// Capture the callback information in a tuple.
				var tuple = new EditableTuple<ManualResetEventSlim, Response<Datum>> {
					Item1 = handle
				};

				// Start the read
				TrendBeginRead( trendable, tuple, resp => {
					// Get back generic data from the previous callback's token
					var info = (EditableTuple<ManualResetEventSlim, Response<Datum>>)resp.UserToken;
					// Clearing the user token releases the tuple and its event, which is disposed
					// when the using block ends.
					resp.UserToken = null;
					info.Item2 = resp;
					// Tell the caller we are done.
					info.Item1.Set();
				} );

				// Block until we are done
				handle.Wait();

				return tuple.Item2;
			}
		}

		public static Task<Response<Datum<TData>>> ReadAsync<TData>( [NotNull] IChangingData<TData> changing )
		{
			var tcs = new TaskCompletionSource<Response<Datum<TData>>>();
			BeginRead( changing, tcs, r => {
				// The completion source travels as the user token, so the lambda captures nothing.
				// TrySetResult ignores a second completion instead of throwing.
				var tcs1 = ( (TaskCompletionSource<Response<Datum<TData>>>)r.UserToken );
				r.UserToken = null;
				tcs1.TrySetResult( r );
			} );
			return tcs.Task;
		}

		/// <summary>
		/// Read and return data from an enumerable collection of readable data - retry if it fails.
		/// </summary>
		/// <typeparam name="TData">Type of data to read.</typeparam>
		/// <param name="changing">description of data to read</param>
		/// <param name="token">Asynchronous task running this method</param>
		/// <param name="reportProgress">True if we are reporting progress</param>
		/// <returns>Data read from changing</returns>
		[DebuggerStepThrough]
		public static Datum<TData> ReadRetry<TData>( [NotNull] this IChangingData<TData> changing, [NotNull] TaskToken token, bool reportProgress )
		{
			return ReadRetry( changing, token, reportProgress, token.MessageButtonOptions );
		}

		/// <summary>
		/// Read and return an enumerable collection of readable data - retry if it fails.
		/// </summary>
		/// <typeparam name="TData">Type of data to read.</typeparam>
		/// <param name="changing">description of data to read</param>
		/// <param name="token">Asynchronous task running this method</param>
		/// <param name="reportProgress">True if we are reporting progress</param>
		/// <returns>Data read from changing</returns>
		public static Datum<TData> ReadRetry<TData>( [NotNull] this IChangingData<TData> changing, [NotNull] TaskToken token, bool reportProgress, IEnumerable< MessageInputButtonData > buttons )
		{
			// With progress reporting the element may read as a long readable. Either way
			// token.TryFunc / TryResponse handle retries using the given buttons.
			if ( reportProgress ) {
				return token.TryFunc( SynchronousReadWithProgress, changing, token, buttons );
			}

			return token.TryResponse( SynchronousRead, changing, buttons );
		}

		/// <summary>
		/// Read and return an enumerable collection of readable data - retry if it fails.
		/// </summary>
		/// <param name="changing">enumerable to set of data to read</param>
		/// <param name="token">Asynchronous task running this method</param>
		/// <returns>Data read from change (in the order the changing instances came in)</returns>
		public static List<Datum> ReadAllRetry( [NotNull] [ItemCanBeNull] this IEnumerable<IChangingData> changing, [NotNull] TaskToken token )
		{
			return ReadAllRetry( changing, token, token.MessageButtonOptions );
		}

		/// <summary>
		/// Read and return an enumerable collection of readable data - retry if it fails.
		/// </summary>
		/// <param name="changing">enumerable to set of data to read</param>
		/// <param name="token">Asynchronous task running this method</param>
		/// <param name="buttons">do we ask them to retry on failure?</param>
		/// <returns>Data read from change (in the order the changing instances came in)</returns>
		public static List<Datum> ReadAllRetry( [NotNull] [ItemCanBeNull] IEnumerable<IChangingData> changing, [NotNull] TaskToken token, [NotNull] IEnumerable<MessageInputButtonData> buttons )
		{
			changing.ArgumentNotNull( nameof( changing ) );
			token.ArgumentNotNull( nameof( token ) );
			buttons.ArgumentNotNull( nameof( buttons ) );

			// Node that the reading should hold onto
			INode node = null;

			// Connection for the read
			IConnection connection = null;

			// List of data values returned
			var datums = new List<Datum>();

			var tasks = new List<Action<UpdatedDataSet, object, Action<Response<UpdatedDataSet>>>>();

			var readSets = new List<UpdatedDataSet>();
			var messageRatios = new List<Tuple<string, uint>>();

			// Every item must be non-null. A null item fails the whole call before any read
			// starts.
			foreach ( var item in changing ) {
				if ( item.IsNull() ) {
					throw new ArgumentNullException( nameof( changing ), "item in set of data to read is null" );
				}

				// Initialize the node and connection properties
				if ( connection.IsNull() ) {
					connection = item.Manager.Connection;
					node = item.Manager.Node;
				}

				// foreach gives each iteration its own item, so every queued read targets its own
				// element.
				tasks.Add( ( set, o, act ) => PartialBeginRead( item, set, o, act ) );
				// The message ratio weights this read within the overall progress. Plain reads
				// count as 1; long readables supply their own ratio.
				uint ratio = 1;
				var longReadable = item.ReadSource as ILongReadable;
				if ( longReadable.IsNotNull() ) {
					ratio = longReadable.MessageRatio;
				}

				messageRatios.Add( new Tuple<string, uint>( ReadingLine( item ), ratio ));
			}

			// Can't read what isn't there
			if ( tasks.Count == 0 ) {
				token.Progress.Report( 1.0 );
				return datums;
			}

			// All reads record into the same updater
			var updater = new UpdatedDataSet( node );

			// We need to record somewhere in the structure
			for ( int i = 0; i < tasks.Count; i++ ) {
				readSets.Add( updater );
			}

			// Do the reads
			using ( updater ) {
				// Concurrency is the connection's outstanding-message limit plus 2. With a limit
				// of 4, up to 6 reads run at once.
				token.TryResponseMulti( tasks, readSets, messageRatios, TimeSpan.FromSeconds( 23.0 ), connection.MaximumOutstandingMessages + 2, buttons );
			}

			// Record the getting data from the read
			foreach ( var item in changing ) {
				UpdateInfo value;
				// A missing entry means a read finished without recording its element. This is
				// treated as a hard failure, not a retry case.
				if ( !updater.TryGetValue( item, out value ) ) {
					throw new Exception( "Read did not update given IChangingData: " + item.PathId );
				}
				datums.Add( value.Data );
			}

			return datums;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void PartialReadAllRetry( [NotNull] [ItemCanBeNull] this IEnumerable<IReadable> readable, [NotNull] TaskToken token, [NotNull] IConnection connection, [NotNull] UpdatedDataSet updater )
		{
			PartialReadAllRetry( readable, token, connection, updater, token.MessageButtonOptions );
		}

		// Do not clean up!  Two implementations required because IReadable is implemented by writable classes, and we may have enums as the T (1 vs 0 args)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void PartialReadAllRetry( [NotNull] [ItemCanBeNull] this IEnumerable<Tuple<IReadable, string>> readable, [NotNull] TaskToken token, [NotNull] IConnection connection, [NotNull] UpdatedDataSet updater )
		{
			PartialReadAllRetry( readable, token, connection, updater, token.MessageButtonOptions );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void PartialReadAllRetry( [NotNull] [ItemCanBeNull] this IEnumerable<IReadable> readable, [NotNull] TaskToken token, [NotNull] IConnection connection, [NotNull] UpdatedDataSet updater, [NotNull] IEnumerable<MessageInputButtonData> buttons )
		{
			// Plain readables get an empty description for their progress line.
			PartialReadAllRetry( readable.Select( a => new Tuple<IReadable, string>( a, string.Empty ) ), token, connection, updater, buttons );
		}

		/// <summary>
		/// Do a read of all readables in the enumerable using a special synchronous method.
		/// Use this method, not the advanced extension class method.
		/// </summary>
		/// <param name="readable">enumeration of Tuples containing readable and corresponding descriptor</param>
		/// <param name="token">Task associated with this read</param>
		/// <param name="updater">UpdatedDataSet where the data from the read will start</param>
		/// <exception cref="ArgumentNullException">If item in readable is null</exception>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void PartialReadAllRetry( [NotNull] [ItemCanBeNull] this IEnumerable<Tuple<IReadable, string>> readable, [NotNull] TaskToken token, [NotNull] IConnection connection, [NotNull] UpdatedDataSet updater, [NotNull] IEnumerable<MessageInputButtonData> buttons )
		{
			readable.ArgumentNotNull( nameof( readable ) );
			token.ArgumentNotNull( nameof( token ) );
			buttons.ArgumentNotNull( nameof( buttons ) );

			var tasks = new List<Action<UpdatedDataSet, object, Action<Response<UpdatedDataSet>>>>();
			var readSets = new List<UpdatedDataSet>();
			var messageRatios = new List<Tuple<string, uint>>();

			foreach ( var item in readable ) {
				// The item, its readable and its description are all required. Any null aborts the
				// call before reads are queued.
				if ( item.IsNull() ) {
					throw new ArgumentNullException( "changing", "item in set of data to read is null" );
				}
				if ( item.Item1.IsNull() ) {
					throw new ArgumentNullException( "changing", "item in set of data to read is null" );
				}
				if ( item.Item2.IsNull() ) {
					throw new ArgumentNullException( "changing", "description string in set of data to read is null" );
				}
				tasks.Add( ( set, o, act ) => item.Item1.BeginRead( set, o, act ) );
				readSets.Add( updater );
				uint ratio = 1;
				var longReadable = item.Item1 as ILongReadable;
				if ( longReadable.IsNotNull() ) {
					ratio = longReadable.MessageRatio;
				}
				messageRatios.Add( new Tuple<string, uint>( item.Item2, ratio ) );
			}

			// All reads record into the caller's updater, which this method neither creates nor
			// disposes.
			token.TryResponseMulti( tasks, readSets, messageRatios, TimeSpan.FromSeconds( 23.0 ), connection.MaximumOutstandingMessages + 2, buttons );
		}

		/// <summary>
		/// Commits pending datum to writable and returns datum asynchronously if writing was successful
		/// </summary>
		[NotNull]
		public static Task<ValidatedWriteResults> TryCommitPending<TData>( [NotNull] IWritableData<TData> writable )
		{
			string pendingText;
			// Pending text wins over a pending value. The two are kept mutually exclusive by the
			// setters below, so at most one should exist.
			if ( TryGetPendingCommitText( writable, out pendingText ) ) {
				return TryWrite( writable, pendingText, false );
			}

			TData pendingData;
			if ( TryGetPendingCommitValue( writable, out pendingData ) ) {
				return TryWrite( writable, pendingData, false );
			}

			// Nothing pending gives an empty, already-completed result.
			return Task.FromResult( new ValidatedWriteResults() );
		}

		/// <summary>
		/// Writes the value string if validation passes, or stores the text into the
		/// attached dictionary if the gui element has focus, and records the validation
		/// error, to be used when writing the data in <see cref="TryCommitPending"/>
		/// </summary>
		/// <typeparam name="TData">type of the value being written</typeparam>
		/// <param name="writable">writable device element with data</param>
		/// <param name="valueString">text to be validated</param>
		/// <remarks> Try to avoid using this method from the UI thread, prefer the Task version</remarks>
		[NotNull]
		public static ValidatedWriteResults WriteToPending<TData>( [CanBeNull] IWritableData<TData> writable, string valueString )
		{
			// This blocks on the task. It is quick here because focus is true, so no device write
			// is started.
			return TryWrite( writable, valueString, true ).Result;
		}

		/// <summary>
		/// Writes the value string if validation passes, or stores the text into the attached
		/// dictionary if the gui element has focus, and records the validation error, to be
		/// used when writing the data in <see cref="TryCommitPending"/>
		/// </summary>
		/// <typeparam name="TData">type of the value being written</typeparam>
		/// <param name="writable">writable device element with data</param>
		/// <param name="valueString">text to be validated</param>
		/// <param name="guiElementHasFocus">Indicate that the UI element has focus, so it needs to be saved for later &amp; can't force validation into the UI yet</param>
		/// <remarks> Try to avoid using this method from the UI thread, prefer the Task version</remarks>
		[NotNull]
		public static Task<ValidatedWriteResults> TryWrite<TData>( [CanBeNull] IWritableData<TData> writable, string valueString, bool guiElementHasFocus = false )
		{
			ValidateResponse<TData> validResponse;
			try {
				// A conversion exception becomes a failed validation result instead of escaping.
				validResponse = writable.TryGetValue( valueString );
			}
			catch ( Exception ex ) {
				validResponse = new ValidateResponse<TData>( default(TData), ex.GetAsResult() );
			}

			// While the field has focus the raw text is kept for later. The pending value is
			// cleared so only one pending form exists. Only re-modable errors are reported, and no
			// write happens.
			if ( guiElementHasFocus ) {
				SetPendingCommitText( writable, valueString );
				ClearPendingCommitValue( writable );
				return Task.FromResult(
					new ValidatedWriteResults {
						ValidateResult = validResponse.GetResult( ValidationErrorType.ReModableValidationOrConversion ),
						WriteResult = Result.GetSuccessResult(),
					} );
			}

			// A blocking validation failure keeps the text pending for correction. WriteResult
			// stays a success because no write was attempted.
			if ( !validResponse.GetResult( ValidationErrorType.BlockingValidation ).IsSuccess() ) {
				SetPendingCommitText( writable, valueString );
				ClearPendingCommitValue( writable );
				return Task.FromResult(
					new ValidatedWriteResults {
						ValidateResult = validResponse.GetResult( ValidationErrorType.BlockingValidation ),
						WriteResult = Result.GetSuccessResult(),
					} );
			}

			// The converted value goes through the value overload with focus false here, so
			// validation runs again there before writing.
			return TryWrite( writable, validResponse.Data, guiElementHasFocus );
		}

		/// <summary>
		/// Writes the value if validation passes, or stores the value into the
		/// attached dictionary if the gui element has focus, and records the validation
		/// error, to be used when writing the data in <see cref="TryCommitPending"/>
		/// </summary>
		/// <typeparam name="TData">type of the value being written</typeparam>
		/// <param name="writable">writable device element with data</param>
		/// <param name="value">value to be validated</param>
		/// <remarks> Try to avoid using this method from the UI thread, prefer the Task version</remarks>
		[NotNull]
		public static ValidatedWriteResults WriteToPending<TData>( [CanBeNull] IWritableData<TData> writable, TData value )
		{
			// This blocks on the task. With focus true it returns before any device write.
			return TryWrite( writable, value, true ).Result;
		}

		/// <summary>
		/// Writes the value if validation passes, or stores the value into the attached dictionary
		/// if the gui element has focus, and records the validation error, to be used when
		/// writing the data in <see cref="TryCommitPending"/>
		/// </summary>
		/// <typeparam name="TData">type of the value being written</typeparam>
		/// <param name="writable">writable device element with data</param>
		/// <param name="value">value to be validated</param>
		/// <param name="guiElementHasFocus">Indicate that the UI element has focus, so it needs to be saved for later &amp; can't force validation into the UI yet</param>
		/// <remarks> Try to avoid using this method from the UI thread, prefer the Task version</remarks>
		[NotNull]
		public static async Task<ValidatedWriteResults> TryWrite<TData>( [CanBeNull] IWritableData<TData> writable, TData value, bool guiElementHasFocus = false )
		{
			Result result;
			try {
				// CanWrite is checked first. If it fails, both pending entries are discarded,
				// because the edit can never be committed.
				result = writable.CanWrite;
			}
			catch ( Exception ex ) {
				result = ex.GetAsResult();
			}

			if ( !result.IsSuccess() ) {
				ClearPendingCommitValue( writable );
				ClearPendingCommitText( writable );
				return new ValidatedWriteResults { WriteResult = result };
			}

			ValidateResponse<TData> validResponse;
			try {
				validResponse = writable.Validate( value );
			}
			catch ( Exception ex ) {
				validResponse = new ValidateResponse<TData>( default(TData), ex.GetAsResult() );
			}

			// The value is kept pending and the text cleared, mirroring the string overload.
			if ( guiElementHasFocus ) {
				SetPendingCommitValue( writable, value );
				ClearPendingCommitText( writable );
				return new ValidatedWriteResults {
					ValidateResult = validResponse.GetResult( ValidationErrorType.ReModableValidationOrConversion ),
				};
			}

			if ( !validResponse.GetResult( ValidationErrorType.BlockingValidation ).IsSuccess() ) {
				SetPendingCommitValue( writable, value );
				ClearPendingCommitText( writable );
				return new ValidatedWriteResults {
					ValidateResult = validResponse.GetResult( ValidationErrorType.BlockingValidation ),
				};
			}

			// The validated value is written, which may differ from what was passed in.
			value = validResponse.Data;

			var tcs = new TaskCompletionSource<Result>();
			BeginWriteWithoutValidation( writable, value, tcs, r => ( (TaskCompletionSource<Result>)r.UserToken ).TrySetResult( r.Result ) );
			result = await tcs.Task.ConfigureAwait( false );

			// Pending entries are cleared whether the write succeeded or failed. A failed write is
			// reported, not kept for a retry commit.
			ClearPendingCommitValue( writable );
			ClearPendingCommitText( writable );

			// The user is shown the write error. Any failure of the dialog itself is ignored so
			// the write result is still returned.
			if ( !result.IsSuccess() ) {
				try {
					var errorMessage = new ErrorMessage( result );
					await writable.Manager.Node.UserConfirmation.RequestInputTask( errorMessage ).ConfigureAwait( false );
				}
				catch {
					// There is no real way to handle this exception - carry on
				}
			}

			return new ValidatedWriteResults { WriteResult = result };
		}

		private static void BeginWrite<TData>( [CanBeNull] IWritableData<TData> writable, TData value, [CanBeNull] object userToken, [NotNull] Action<Response> callback )
		{
			callback.ArgumentNotNull( nameof( callback ) );

			var result = Result.GetSuccessResult();

			// Checks run in this order: CanWrite, then blocking validation, then the write. The
			// first failure is reported through the callback.
			try {
				result = writable.CanWrite;
				if ( !result.IsSuccess() ) {
					return;
				}

				var validResponse = writable.Validate( value );
				result = validResponse.GetResult( ValidationErrorType.BlockingValidation );
				if ( !result.IsSuccess() ) {
					return;
				}

				value = validResponse.Data;
				BeginWriteWithoutValidation( writable, value, userToken, callback );
				callback = null;
				return;
			}
			catch ( Exception ex ) {
				result = ex.GetAsResult();
			}
			finally {
				// If we never started the task...
				if ( callback.IsNotNull() ) {
					ThreadInvoker.BeginInvoke( callback, new Response( userToken, result, DateTime.UtcNow ) );
				}
			}
		}

		private static void BeginWriteWithoutValidation<TData>( [NotNull] IWritableData<TData> writable, TData value, [CanBeNull] object userToken, [NotNull] Action<Response> callback )
		{
			var result = Result.GetSuccessResult();

			try {
				var interfaceObject = writable.WriteSource;

				// The box is shared with the write callback. When a failed write has already reset
				// the data, the optimistic update below must not overwrite it.
				var skip = new Box<bool>( false );

				// Start the write.
				if ( interfaceObject.IsNotNull() ) {
					var token = new Tuple<object, Box<bool>, Action<Response>>( userToken, skip, callback );
					Action<Response> internalCallback = r => {
						var info = (Tuple<object, Box<bool>, Action<Response>>)r.UserToken;
						if ( !r.Result.IsSuccess() ) {
							// Nuke the timestamp, so that we re-read from the source when the user interacts.
							using ( var updateSet = new UpdatedDataSet( writable.Manager.Node ) ) {
								// The flag and the reset are done under SyncRoot. The check below
								// uses the same lock, so the two cannot interleave.
								lock ( writable.SyncRoot ) {
									token.Item2.Data = true;
									writable.SetData( writable.Default.ChangeTime( DateTime.MinValue ), updateSet );
								}
							}
							r.Result.Message += Environment.NewLine + Properties.Resources.ErrorWriting_Append;
						}

						// Reset the user token to the intended one
						r.UserToken = info.Item1;
						info.Item3( r );
					};
					interfaceObject.BeginWrite( value, token, internalCallback );
					// The write source now owns the callback. Clearing it prevents the finally
					// block from invoking it again.
					callback = null;
				}

				// This runs right after starting the write, possibly before it completes. The
				// local data is updated optimistically unless a failure already reset it.
				using ( var updateSet = new UpdatedDataSet( writable.Manager.Node ) ) {
					// if we didn't already set the data using the write source
					lock ( writable.SyncRoot ) {
						if ( !skip.Data ) {
							// EpsilonDateTime stamps the written value, so it differs from the
							// MinValue "never read" marker.
							writable.SetData( writable.GetData( value, Datum.EpsilonDateTime ), updateSet );
						}
					}

					// Without a write source the local data is still set and marked as written,
					// and the callback fires from the finally block with success.
					updateSet.SetAsWrite( writable );
					// At this point we don't need to save pending data anymore
					ClearPendingCommitText( writable );
					ClearPendingCommitValue( writable );
				}
				return;
			}
			catch ( Exception ex ) {
				result = ex.GetAsResult();
			}
			finally {
				// If we never started the task...
				if ( callback.IsNotNull() ) {
					ThreadInvoker.BeginInvoke( callback, new Response( userToken, result, DateTime.UtcNow ) );
				}
			}
		}

		/// <summary>
		/// Write to a writable thing from a string.
		/// </summary>
		/// <param name="writable">Thing to write to</param>
		/// <param name="token">Task associated with this read</param>
		/// <param name="valueString">String describing the value to write</param>
		/// <param name="reportProgress">True if we are reporting progress</param>
		[DebuggerStepThrough]
		public static void WriteRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, [NotNull] string valueString, bool reportProgress )
		{
			WriteRetry( writable, token, valueString, reportProgress, token.MessageButtonOptions );
		}

		/// <summary>
		/// Write to a writable thing.
		/// </summary>
		/// <param name="writable">Thing to write to</param>
		/// <param name="token">Task associated with this read</param>
		/// <param name="value">Value to write</param>
		/// <param name="reportProgress">True if we are reporting progress</param>
		[DebuggerStepThrough]
		public static void WriteRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, TData value, bool reportProgress )
		{
			WriteRetry( writable, token, value, reportProgress, token.MessageButtonOptions );
		}

		/// <summary>
		/// Write a string to a writable thing.
		/// </summary>
		/// <param name="writable">Thing to write to</param>
		/// <param name="token">Task associated with this read</param>
		/// <param name="valueString">String describing the value to write</param>
		/// <param name="reportProgress">True if we are reporting progress</param>
		public static void WriteRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, [NotNull] string valueString, bool reportProgress, IEnumerable< MessageInputButtonData > buttons )
		{
			Datum<TData> data;
			// Conversion failure ends the task through ThrowIfEnding before any write is tried.
			var result = TryGetData( writable, valueString, DateTime.MinValue, out data );

			token.ThrowIfEnding( result );
			WriteRetry( writable, token, data.Value, reportProgress, buttons );
		}

		/// <summary>
		/// Write a value to a writable thing.
		/// </summary>
		/// <param name="writable">Thing to write to</param>
		/// <param name="token">Task associated with this read</param>
		/// <param name="value">Value to write</param>
		/// <param name="reportProgress">True if we are reporting progress</param>
		public static void WriteRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, TData value, bool reportProgress, IEnumerable< MessageInputButtonData > buttons )
		{
			if ( reportProgress ) {
				// Retries and the button prompts on failure are handled by the token helpers.
				token.TryAction( SynchronousWriteWithProgress, writable, token, value, buttons );
				return;
			}

			token.TryResult( SynchronousWrite, writable, value, buttons );
		}

		/// <summary>
		/// Writes the value without reporting progress, retrying with the token's buttons on failure.
		/// </summary>
		public static void WriteRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, TData value )
		{
			WriteRetry( writable, token, value, false, token.MessageButtonOptions );
		}

		/// <summary>
		/// Writes the value straight through a write source without reporting progress, retrying
		/// with the token's buttons on failure.
		/// </summary>
		public static void WriteRetry<TData>( [NotNull] this IWritable<TData> writeSource, [NotNull] TaskToken token, TData value )
		{
			WriteRetry( writeSource, token, value, false, token.MessageButtonOptions );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static Result SynchronousWrite<TData>( [NotNull] this IWritableData<TData> writeable, TData value )
		{
			// This blocks until BeginWrite's callback. BeginWrite always invokes the callback,
			// even on early failure.
			using ( ManualResetEventSlim handle = new ManualResetEventSlim() ) {
				// Capture the callback information in a tuple.
				var tuple = new EditableTuple<ManualResetEventSlim, Result> {
					Item1 = handle
				};

				// Start the write
				BeginWrite( writeable, value, tuple, resp => {
					// Get back generic data from the previous callback's token
					var info = (EditableTuple<ManualResetEventSlim, Result>)resp.UserToken;
					info.Item2 = resp.Result;
					// Tell the caller we are done.
					info.Item1.Set();
				} );

				// Block until we are done
				handle.Wait();

				return tuple.Item2;
			}
		}

		private static void SynchronousWriteWithProgress<TData>( [NotNull] IWritableData<TData> writable, [NotNull] TaskToken token, TData value )
		{
			writable.ArgumentNotNull( nameof( writable ) );
			token.ArgumentNotNull( nameof( token ) );

			// For longs, we can use the synchronous code directly - they are already tightly coupled to threads
			var longWritable = writable.WriteSource as ILongWritable<TData>;
			if ( longWritable.IsNull() ) {
				SynchronousWrite( writable, value ).ThrowIfEnding( token );
				// Report that we are done
				token.Progress.Report( 1 );
				return;
			}

			// Long writes skip BeginWrite, so validation is done here. The coerced value is then
			// used for both the local data and the device.
			var result = writable.Validate( value );
			token.ThrowIfEnding( result.Result );

			value = result.Data;

			// The local data is set and marked as written before CanWrite is checked and before
			// the long write runs.
			using ( var updateSet = new UpdatedDataSet( writable.Manager.Node ) ) {
				writable.SetData( writable.GetData( value, Datum.EpsilonDateTime ), updateSet );
				updateSet.SetAsWrite( writable );
			}

			// Now we can write it
			token.ThrowIfEnding( writable.CanWrite );

			longWritable.Write( token, value );
		}

		/// <summary>
		/// Download the current source value into the element's current value
		/// </summary>
		public static void DownloadCurrentRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, bool reportProgress )
		{
			writable.ArgumentNotNull( nameof( writable ) );
			// A write source is required because the element's current value is pushed straight to
			// it.
			writable.WriteSource.ArgumentNotNull( "writable.WriteSource" );

			// This writes to the write source itself, bypassing the element's validation and
			// pending-edit handling.
			WriteRetry( writable.WriteSource, token, writable.Data.Value, reportProgress, token.MessageButtonOptions );
		}

		/// <summary>
		/// Download the current source value into the element's current value
		/// </summary>
		public static void DownloadCurrentRetry<TData>( [NotNull] this IWritableData<TData> writable, [NotNull] TaskToken token, bool reportProgress, IEnumerable< MessageInputButtonData > buttons )
		{
			writable.ArgumentNotNull( nameof( writable ) );
			writable.WriteSource.ArgumentNotNull( "writable.WriteSource" );

			WriteRetry( writable.WriteSource, token, writable.Data.Value, reportProgress, buttons );
		}

		public static void WriteRetry<TData>( [NotNull] this IWritable<TData> writable, [NotNull] TaskToken token, TData value, bool reportProgress )
		{
			WriteRetry( writable, token, value, reportProgress, token.MessageButtonOptions );
		}

		public static void WriteRetry<TData>( [NotNull] this IWritable<TData> writable, [NotNull] TaskToken token, TData value, bool reportProgress, IEnumerable< MessageInputButtonData > buttons )
		{
			if ( reportProgress ) {
				token.TryAction( SynchronousWriteWithProgress, writable, token, value, buttons );
				return;
			}

			token.TryResult( SynchronousWrite, writable, value, buttons );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static Result SynchronousWrite<TData>( [NotNull] this IWritable<TData> writeSource, TData value )
		{
			using ( ManualResetEventSlim handle = new ManualResetEventSlim() ) {
				// Capture the callback information in a tuple.
				var tuple = new EditableTuple<ManualResetEventSlim, Result> {
					Item1 = handle
				};

				// Start the write
				writeSource.BeginWrite( value, tuple, resp => {
					// Get back generic data from the previous callback's token
					var info = (EditableTuple<ManualResetEventSlim, Result>)resp.UserToken;
					info.Item2 = resp.Result;
					// Tell the caller we are done.
					info.Item1.Set();
				} );

				// Block until we are done
				handle.Wait();

				return tuple.Item2;
			}
		}

		private static void SynchronousWriteWithProgress<TData>( [NotNull] IWritable<TData> writeSource, [NotNull] TaskToken token, TData value )
		{
			// Long write sources report their own progress. Others get a single Report(1) after
			// the blocking write.
			var longWritable = writeSource as ILongWritable<TData>;
			if ( longWritable.IsNull() ) {
				SynchronousWrite( writeSource, value ).ThrowIfEnding( token );
				// Report that we are done
				token.Progress.Report( 1 );
				return;
			}

			longWritable.Write( token, value );
		}

		/// <summary>
		/// Write and return data from an changing collection of writable datum asynchronously
		/// </summary>
		/// <typeparam name="TData">changing to data in the changing</typeparam>
		/// <param name="writable">where to write</param>
		/// <param name="valueString">string value description of what to write</param>
		/// <returns>Task containing a <see cref="Result"/> </returns>
		public static Task<Result> WriteAsync<TData>( [NotNull] IWritableData<TData> writable, [NotNull] string valueString )
		{
			Datum<TData> datum;
			// A conversion failure returns a completed task holding that result.
			var result = TryGetData( writable, valueString, DateTime.MinValue, out datum );
			if ( result.IsSuccess() ) {
				return WriteAsync( writable, datum.Value );
			}
			return Task.FromResult( result );
		}

		/// <summary>
		/// Write and return data from an changing collection of writable datum asynchronously
		/// </summary>
		/// <typeparam name="TData">changing to data in the changing</typeparam>
		/// <param name="writable">changing to write to</param>
		/// <param name="value">data to write to the devices ione at a time in order</param>
		/// <returns>Task containing a <see cref="Result"/> </returns>
		public static Task<Result> WriteAsync<TData>( [NotNull] IWritableData<TData> writable, TData value )
		{
			var tcs = new TaskCompletionSource<Result>();
			// BeginWrite always calls back, so the task always completes.
			BeginWrite( writable, value, tcs, r => ( (TaskCompletionSource<Result>)r.UserToken ).TrySetResult( r.Result ) );
			return tcs.Task;
		}

		/// <summary>
		/// Looks for a Changingdata with the same pathId as the given Changingdata reached using
		/// the provided counterpartNode, and ensures the two returned types are the same.  Could
		/// return null if nothing found.
		/// </summary>
		/// <param name="changing">Reference point to find the counterpart to</param>
		/// <param name="counterpartNode">Node to grab the counterpart from</param>
		/// <returns>counterpart IChangingData of the given node, if it exists</returns>
		public static IChangingData TryGetCounterpart( [NotNull] IChangingData changing, [NotNull] INode counterpartNode )
		{
			changing.ArgumentNotNull( nameof( changing ) );
			counterpartNode.ArgumentNotNull( nameof( counterpartNode ) );

			IChangingData counterpartChangingData;
			// The lookup uses the element's path relative to its node, so it works against a
			// different node.
			if ( !counterpartNode.TryGetChangingData( changing.PathIdToNode(), out counterpartChangingData ) ) {
				return null;
			}

			// The counterpart's Datum runtime type must match exactly, or it is treated as not
			// found.
			if ( !counterpartChangingData.Data.GetType().Equals( changing.Data.GetType() ) ) {
				return null;
			}

			return counterpartChangingData;
		}

		/// <summary>
		/// Looks for a changing that shares the same pathid (as the given changing) on the
		/// given counterpart node, retrieves it, and calls SetData on it using provided
		/// parameters.  Does nothing if no such counterpart changing is found.
		/// Prmarily used by profile writing code as a safety measure for when the counterpart
		/// changing doesn't exist on the device.
		/// </summary>
		/// <param name="changing">Source of the path to find the counterpart</param>
		/// <param name="data">data to set, if the changing is found</param>
		/// <param name="counterpartNode">node which might contain the counterpart to this changing</param>
		/// <param name="updater">supportive object</param>
		/// <returns>true if the data was set</returns>
		public static bool TryPushToNode( [NotNull] IChangingData changing, [NotNull] Datum data, [NotNull] INode counterpartNode, [NotNull] UpdatedDataSet updater )
		{
			// Returns false without side effects when no matching counterpart exists.
			var counterpartChangingData = TryGetCounterpart( changing, counterpartNode );
			if ( counterpartChangingData.IsNull() ) {
				return false;
			}
			counterpartChangingData.SetData( data, updater );
			return true;
		}

		/// <summary>
		/// Create a copy of data originating from the device on a different utc timestamp.
		/// </summary>
		/// <param name="changing">IChangingData element to download data</param>
		/// <param name="utcTimeStamp">Timestamp to record/overwrite in the data</param>
		/// <param name="updater">UpdatedDataSet to record the data is null</param>
		/// <returns>Downloaded data with timestamp of utcTimeStamp</returns>
		public static Datum UpdateDataTimeStamp( [NotNull] IChangingData changing, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater )
		{
			// The read and the write are done under SyncRoot so a concurrent update cannot slip
			// between them.
			lock ( changing.SyncRoot ) {
				var result = changing.Data.ChangeTime( utcTimeStamp );
				changing.SetData( result, updater );
				return result;
			}
		}

		/// <summary>
		/// Create a copy of data originating from the device on a different utc timestamp.
		/// </summary>
		/// <param name="changing">IChangingData element to download data</param>
		/// <param name="utcTimeStamp">Timestamp to record/overwrite in the data</param>
		/// <param name="updater">UpdatedDataSet to record the data is null</param>
		/// <returns>Downloaded data with timestamp of utcTimeStamp</returns>
		public static Datum<TData> UpdateDataTimeStamp<TData>( [NotNull] IChangingData<TData> changing, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater )
		{
			lock ( changing.SyncRoot ) {
				var result = changing.Data.ChangeTime( utcTimeStamp );
				changing.SetData( result, updater );
				return result;
			}
		}

		/// <summary>
		/// Will validate a string directly into a value and return the response with the data and result of the validation
		/// </summary>
		/// <param name="writable">reference to the writable item storing the default and min/max values</param>
		/// <param name="valueString">text to convert</param>
		/// <param name="guiElementHasFocus">Indicate that the UI element has focus, so it needs to be saved for later &amp; can't force validation into the UI yet</param>
		/// <returns>Response containing the data and result of the validation</returns>
		public static Response<TData> Validate<TData>( [CanBeNull] IWritableData<TData> writable, string valueString, bool guiElementHasFocus = false )
		{
			// A conversion failure is returned before range validation. While focused it is
			// reported as re-modable, otherwise as modable.
			var attempted = writable.TryGetValue( valueString );
			if ( !attempted.Result.IsSuccess() ) {
				if ( guiElementHasFocus ) {
					return new Response<TData>( attempted.Data, attempted.GetResult( ValidationErrorType.ReModableValidationOrConversion ) );
				}
				return new Response<TData>( attempted.Data, attempted.GetResult( ValidationErrorType.ModableValidation ) );
			}
			return Validate( writable, attempted.Data, guiElementHasFocus );
		}

		/// <summary>
		/// Will validate a string into a value or result but ignore
		/// whether or not the result is a success when returning.
		/// </summary>
		/// <param name="writable">reference to the writable item storing the default and min/max values</param>
		/// <param name="valueString">text to convert</param>
		/// <returns>ValidateResponse containing the result and optional data (only if result is success)</returns>
		[NotNull]
		public static ValidateResponse<TData> Validate<TData>( [CanBeNull] IWritableData<TData> writable, string valueString )
		{
			var attempted = writable.TryGetValue( valueString );
			// When conversion fails the conversion response itself is returned, and range
			// validation is skipped.
			if ( !attempted.Result.IsSuccess() ) {
				return attempted;
			}
			return writable.Validate( attempted.Data );
		}

		/// <summary>
		/// Validate the given value against max value and min value.
		/// Return a result that has a success based on the two values,
		/// and an out parameter for the validated data (or null if the
		/// value failed validation).
		/// If the value fails validation, this call changes no variables - no pointers swap
		/// data, no timestamps are changed.
		/// </summary>
		/// <typeparam name="TData">type of data to validate</typeparam>
		/// <param name="writable">reference to the writable item storing the default and min/max values</param>
		/// <param name="value">value to validate</param>
		/// <param name="guiElementHasFocus">Indicate that the UI element has focus</param>
		/// <returns>ValidateResponse containing the data and result of the validation</returns>
		public static Response<TData> Validate<TData>( [CanBeNull] IWritableData<TData> writable, TData value, bool guiElementHasFocus = false )
		{
			// Validation errors are downgraded by focus: re-modable while editing, modable
			// otherwise.
			var res = writable.Validate( value );
			if ( guiElementHasFocus ) {
				return new Response<TData>( res.Data, res.GetResult( ValidationErrorType.ReModableValidationOrConversion ) );
			}
			return new Response<TData>( res.Data, res.GetResult( ValidationErrorType.ModableValidation ) );
		}

	   
		/// <summary>
		/// Custom overload of SetData using just the source component of the Datum - initializing it
		/// using the changing type.
		/// </summary>
		/// <typeparam name="TData">type of data in the Datum of the IChangingData</typeparam>
		/// <param name="changing">IChangingData whos GetData method should be used to create the Datum, and SetData from.</param>
		/// <param name="value">value to set, and then compare againts the default</param>
		/// <param name="utcTimeStamp">timestamp of the datum to be created using changing's GetData method</param>
		/// <param name="updater">UpdatedDataSet this data will add itself to with updates</param>
		/// <returns>True if the data was different from the previous value SetData was called with</returns>
		public static bool SetData<TData>( [NotNull] this IChangingData<TData> changing, TData value, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater )
		{
			return changing.SetData( changing.GetData( value, utcTimeStamp ), updater );
		}

		/// <summary>
		/// Conditional overload of SetData using a TData where TData is a class.
		/// SetData will be called using the default if value matches the SetLiveDataOptions settings
		/// of SkipMissingData.  If the Default is missing, or SkipMissingData is not set as an option,
		/// SetData will be called with the value.
		/// </summary>
		/// <typeparam name="TData">type of data in the Datum of the IChangingData</typeparam>
		/// <param name="changing">IChangingData whos GetData method should be used to create the Datum, and SetData from.</param>
		/// <param name="value">value to set, and then compare againts the default</param>
		/// <param name="options">What settings do we want to follow when updating, skip missing values, set default</param>
		/// <param name="utcTimeStamp">timestamp of the datum to be created using changing's GetData method</param>
		/// <param name="updater">UpdatedDataSet this data will add itself to with updates</param>
		public static void SetDataOrDefault<TData>( [NotNull] this IChangingData<TData> changing, [CanBeNull] TData value, SetLiveDataOptions options, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater ) where TData : class
		{
			// Missing data is skipped when SkipMissingData is set; otherwise the element is reset
			// to its default.
			if ( value.IsNull() ) {
				if ( options.HasAnyFlag( SetLiveDataOptions.SkipMissingData ) ) {
					return;
				}
				ResetToDefault( changing, utcTimeStamp, updater );
				return;
			}
			// If we aren't skipping missing values or resetting to defaults, just overload.
			changing.SetData( changing.GetData( value, utcTimeStamp ), updater );
		}

		/// <summary>
		/// Conditional overload of SetData using a Nullable&lt;TData&gt; where TData is a struct.
		/// SetData will be called using the default if value matches the SetLiveDataOptions settings
		/// of SkipMissingData.  If the Default is missing, or SkipMissingData is not set as an option,
		/// SetData will be called with the value.
		/// </summary>
		/// <typeparam name="TData">type of data in the Datum of the IChangingData</typeparam>
		/// <param name="changing">IChangingData whos GetData method should be used to create the Datum, and SetData from.</param>
		/// <param name="value">value to set, and then compare againts the default</param>
		/// <param name="options">What settings do we want to follow when updating, skip missing values, set default</param>
		/// <param name="utcTimeStamp">timestamp of the datum to be created using changing's GetData method</param>
		/// <param name="updater">UpdatedDataSet this data will add itself to with updates</param>
		public static void SetDataOrDefault<TData>( [NotNull] this IChangingData<TData> changing, Nullable<TData> value, SetLiveDataOptions options, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater ) where TData : struct
		{
			if ( !value.HasValue ) {
				if ( options.HasAnyFlag( SetLiveDataOptions.SkipMissingData ) ) {
					return;
				}
				ResetToDefault( changing, utcTimeStamp, updater );
				return;
			}

			// If we aren't skipping missing values or resetting to defaults, just overload.
			changing.SetData( changing.GetData( value.Value, utcTimeStamp ), updater );
		}
		

		/// <summary>
		/// returns the data or null if data == changing.Default
		/// </summary>
		/// <typeparam name="TData">Class type on which to operate</typeparam>
		/// <param name="changing">Data to read from</param>
		/// <param name="options">Do we want to include defaults or not?</param>
		/// <returns>data from the changing, or null if the data was equal to the default</returns>
		public static TData GetDataOrNullIfDefaultClass<TData>( [NotNull] this IChangingData<TData> changing, GetLiveDataOptions options ) where TData : class
		{
			TData data = changing.Data.Value;
			// Static Equals handles a null value or null default. With SaveDefaultDataAlso the
			// data is always returned.
			if ( options.HasAnyFlag( GetLiveDataOptions.SaveDefaultDataAlso ) || !Equals( data, changing.Default.Value ) ) {
				return data;
			}
			return null;
		}

		/// <summary>
		/// Returns the data or null if data == changing.Default
		/// </summary>
		/// <typeparam name="TData">Struct type on which to operate</typeparam>
		/// <param name="changing">Data to read from</param>
		/// <param name="options">Do we want to include defaults or not?</param>
		/// <returns>data from the changing, or null if the data was equal to the default</returns>
		public static Nullable<TData> GetDataOrNullIfDefaultStruct<TData>( [NotNull] this IChangingData<TData> changing, GetLiveDataOptions options ) where TData : struct
		{
			TData data = changing.Data.Value;
			if ( options.HasAnyFlag( GetLiveDataOptions.SaveDefaultDataAlso ) || !data.Equals( changing.Default.Value ) ) {
				return data;
			}
			return null;
		}

		/// <summary>
		/// Update the Data to the Default
		/// This method exists for the Webtool.
		/// </summary>
		/// <param name="changing">to manipulate</param>
		/// <param name="utcTimeStamp">time to set as the timestamp for the default value</param>
		/// <param name="updater">notification object for the update</param>
		public static void ResetToDefault<TData>( [NotNull] this IChangingData<TData> changing, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater )
		{
			changing.SetData( changing.Default.ChangeTime( utcTimeStamp ), updater );
		}

		/// <summary>
		/// Update the Data to the Default
		/// This method exists for the Webtool.
		/// </summary>
		/// <param name="changing">to manipulate</param>
		/// <param name="utcTimeStamp">time to set as the timestamp for the default value</param>
		/// <param name="updater">notification object for the update</param>
		public static void ResetToDefault( [NotNull] this IChangingData changing, DateTime utcTimeStamp, [NotNull] UpdatedDataSet updater )
		{
			// The default is fetched through reflection on IChangingData`1, so the element must
			// implement that generic interface.
			var defaultData = (Datum)changing.GetType().GetInterface( "IChangingData`1" ).GetProperty( "Default" ).GetValue( changing );
			changing.SetData( defaultData.ChangeTime( utcTimeStamp ), updater );
		}

		/// <summary>
		/// Get the pending value the user attempted to write, or the default value.
		/// </summary>
		[CanBeNull]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static T GetPendingCommitValue<T>( [CanBeNull] IChangingData<T> changing )
		{
			// Values are stored as object. A stored value of another type throws on the cast.
			object value = changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitValueKey );
			if ( value.IsNull() ) {
				return default(T);
			}
			return ( (T)value );
		}

		/// <summary>
		/// Stores the pending value the user attempted to write.
		/// </summary>
		/// <param name="changing">source to attach the pending value to</param>
		/// <param name="pendingCommitValue">pending value to store</param>
		[NotNull]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void SetPendingCommitValue<T>( [CanBeNull] IChangingData<T> changing, T pendingCommitValue )
		{
			// Pending entries live in the node's attached properties, keyed by element and key,
			// not on the element itself.
			changing.Manager.Node.AttachedNodeProperties.SetProperty( changing, s_PendingCommitValueKey, pendingCommitValue );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void ClearPendingCommitValue<T>( [CanBeNull] IChangingData<T> changing )
		{
			changing.Manager.Node.AttachedNodeProperties.RemoveProperty( changing, s_PendingCommitValueKey );
		}

		/// <summary>
		/// Get the pending text the user attempted to write.
		/// </summary>
		/// <param name="changing">source to get data from</param>
		/// <returns>existing pending text from a user, or null</returns>
		[CanBeNull]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static string GetPendingCommitText( [NotNull] IChangingData changing )
		{
			return (string)changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitTextKey );
		}

		/// <summary>
		/// Gets the pending value the user attempted to write, or the current value.
		/// If successful, caller doesn't need the actual pending data, they just need
		/// some indication that it exists.
		/// </summary>
		/// <param name="changing">source to get data from</param>
		/// <param name="value">output converted value.</param>
		/// <returns>true if the pending data exists, false otherwise</returns>
		[NotNull]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static bool TryGetPendingCommitText( [NotNull] this IChangingData changing, [CanBeNull] out string value )
		{
			object storedValue;
			var result = changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitTextKey, out storedValue );
			// The out value is null when nothing is stored. The return value, not the text, tells
			// whether an entry exists.
			value = (string)storedValue;
			return result;
		}

		[NotNull]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void SetPendingCommitText( [NotNull] IChangingData changing, [CanBeNull] string pendingCommitText )
		{
			changing.Manager.Node.AttachedNodeProperties.SetProperty( changing, s_PendingCommitTextKey, pendingCommitText );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void ClearPendingCommitText( [NotNull] IChangingData changing )
		{
			changing.Manager.Node.AttachedNodeProperties.RemoveProperty( changing, s_PendingCommitTextKey );
		}


		/// <summary>
		/// Get the pending value the user attempted to write, or the current value.
		/// </summary>
		/// <param name="changing">source to get data from</param>
		/// <returns>existing pending data from a user, or the Data's ValueString</returns>
		[NotNull]
		public static string GetDataOrPendingText<T>( [CanBeNull] IChangingData<T> changing )
		{
			string pendingCommittext = GetPendingCommitText( changing );
			// Empty pending text is ignored and falls through to the pending value.
			if ( pendingCommittext.HasContent() ) {
				return pendingCommittext;
			}

			object pendingData = changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitValueKey );
			if ( pendingData.IsNotNull() ) {
				// A pending value is formatted through GetData so it reads the same as live data.
				return changing.GetData( (T)pendingData, DateTime.MinValue ).String;
			}

			return changing.Data.String;
		}

		/// <summary>
		/// Get the pending value the user attempted to write, or the current value.
		/// </summary>
		[NotNull]
		public static T GetDataOrPendingValue<T>( [CanBeNull] IChangingData<T> changing )
		{
			object pendingData = changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitValueKey );
			if ( pendingData.IsNotNull() ) {
				return (T)pendingData;
			}
			return changing.Data.Value;
		}

		/// <summary>
		/// Gets the data or the pending data, if any exists on the changing variable's attached properties.
		/// If the pending data exists, constructs a Datum with the current time stamp and the pending data,
		/// but doesn't update the data, because it could be invalid, potentially unconvertible to a number,
		/// depending on the input.
		/// </summary>
		/// <typeparam name="T">type to extract from the Datum</typeparam>
		/// <param name="changing">source of changing information</param>
		/// <returns>Either a new Datum with the current utc timestamp and the Value of the pending changing, otherwise the current Data object</returns>
		[NotNull]
		public static Datum<T> GetDataOrPendingData<T>( [CanBeNull] IChangingData<T> changing )
		{
			object pendingData = changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitValueKey );
			if ( pendingData.IsNotNull() ) {
				// The pending value is wrapped with the current time, but the element's data is
				// left unchanged.
				return changing.GetData( (T)pendingData, DateTime.UtcNow );
			}
			return changing.Data;
		}

		/// <summary>
		/// Gets the pending value the user attempted to write, or the current value.
		/// If successful, caller doesn't need the actual pending data, they just need
		/// some indication that it exists.
		/// </summary>
		/// <param name="changing">source to get data from</param>
		/// <param name="value">output converted value.</param>
		/// <returns>true if the pending data exists, false otherwise</returns>
		[NotNull]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static bool TryGetPendingCommitValue<T>( [NotNull] this IChangingData<T> changing, [CanBeNull] out T value )
		{
			value = default(T);
			object storedValue;
			var result = changing.Manager.Node.AttachedNodeProperties.TryGetProperty( changing, s_PendingCommitValueKey, out storedValue );
			// value stays default(T) when nothing is stored.
			if ( result ) {
				value = (T)storedValue;
			}
			return result;
		}

		[NotNull]
		private static Result TryGetDatumFromUpdateSet<TData>( [NotNull] UpdatedDataSet updater, [CanBeNull] IChangingData item, [CanBeNull] out Datum<TData> datum )
		{
			datum = null;
			var result = Result.GetSuccessResult();

			UpdateInfo info;
			if ( !updater.TryGetValue( item, out info ) ) {
				// The reading failed because we didn't update this info
				result = new Result( "read didn't update the expected IChangingData: " + item.PathId, string.Format( CultureInfo.CurrentCulture, Properties.Resources.CantReadChangingData_Header, item.Description ), Properties.Resources.ReadMissingUpdate_Message );
				return result;
			}

			// A datum of a different generic type counts as a failure, and datum is left null.
			datum = info.Data as Datum<TData>;
			if ( datum.IsNull() ) {
				// Data in the updater isn't the type we are expecting
				result = new Result( "read set data in updater incorrectly: " + item.PathId, string.Format( CultureInfo.CurrentCulture, Properties.Resources.CantReadChangingData_Header, item.Description ), Properties.Resources.ReadMissingUpdate_Message );
				return result;
			}
			return result;
		}

		[NotNull]
		private static Result TryGetDatumFromUpdateSet( [NotNull] UpdatedDataSet updater, [CanBeNull] IChangingData item, [CanBeNull] out Datum datum )
		{
			datum = null;
			var result = Result.GetSuccessResult();

			UpdateInfo info;
			if ( !updater.TryGetValue( item, out info ) ) {
				// The reading failed because we didn't update this info
				result = new Result( "read didn't update the expected IChangingData: " + item.PathId, string.Format( CultureInfo.CurrentCulture, Properties.Resources.CantReadChangingData_Header, item.Description ), Properties.Resources.ReadMissingUpdate_Message );
			}
			datum = info.Data;
			return result;
		}

		/// <summary>
		/// Merge two values and an importing value into a final merged value.
		/// </summary>
		/// <typeparam name="T">type of data to compare and assign</typeparam>
		/// <param name="originalValue">original value</param>
		/// <param name="modifiedValue">value from (writable) device, possibly modified by the user - used as preferred value</param>
		/// <param name="importingValue">imported/importing value - used when modifiedValue == originalValue</param>
		/// <returns>T</returns>
		[Pure]
		public static Nullable<T> MergeDataStruct<T>( this Nullable<T> originalValue, Nullable<T> modifiedValue, Nullable<T> importingValue ) where T : struct, IEquatable<T>
		{
			// If exactly one of original and modified has a value, the user added or cleared it,
			// so the modified value wins. For example, original null and modified 4 gives 4,
			// whatever the import holds.
			if ( originalValue.HasValue != modifiedValue.HasValue ) {
				return modifiedValue;
			}

			// When both are null they count as equal, and the imported value is used.
			if ( originalValue.HasValue ) {
				// Original 5, modified 6 and importing 7 gives 6, because the user's edit beats
				// the import. Original 5, modified 5 and importing 7 gives 7.
				if ( !originalValue.Value.Equals( modifiedValue.Value ) ) {
					return modifiedValue;
				}
			}

			return importingValue;
		}

		/// <summary>
		/// Merge two values and an importing value into a final merged value.
		/// </summary>
		/// <typeparam name="T">type of data to compare and assign</typeparam>
		/// <param name="originalValue">original value</param>
		/// <param name="modifiedValue">value from (writable) device, possibly modified by the user - used as preferred value</param>
		/// <param name="importingValue">imported/importing value - used when modifiedValue == originalValue</param>
		/// <returns>T</returns>
		[Pure]
		public static T MergeDataStruct<T>( this T originalValue, T modifiedValue, T importingValue ) where T : struct, IEquatable<T>
		{
			// Original 5, modified 5 and importing 9 gives 9. Original 5, modified 3 and importing
			// 9 gives 3.
			if ( !originalValue.Equals( modifiedValue ) ) {
				return modifiedValue;
			}

			return importingValue;
		}

		/// <summary>
		/// Merge two values and an importing value into a final merged value.
		/// </summary>
		/// <typeparam name="T">type of data to compare and assign</typeparam>
		/// <param name="originalValue">original value</param>
		/// <param name="modifiedValue">value from (writable) device, possibly modified by the user - used as preferred value</param>
		/// <param name="importingValue">imported/importing value - used when modifiedValue == originalValue</param>
		/// <returns>T</returns>
		[Pure]
		[CanBeNull]
		public static T MergeDataClass<T>( [CanBeNull] this T originalValue, [CanBeNull] T modifiedValue, [CanBeNull] T importingValue ) where T : class
		{
			// Static Equals treats two nulls as equal, so an untouched null original lets the
			// imported value through.
			if ( !Equals( originalValue, modifiedValue ) ) {
				return modifiedValue;
			}

			return importingValue;
		}

		/// <summary>
		/// Merge two values and an importing value into a final merged value.
		/// </summary>
		/// <typeparam name="T">type of data to compare and assign</typeparam>
		/// <param name="originalValue">original value</param>
		/// <param name="modifiedValue">value from (writable) device, possibly modified by the user - used as preferred value</param>
		/// <param name="importingValue">imported/importing value - used when modifiedValue == originalValue</param>
		/// <returns>T</returns>
		public static T MergeDataEnum<T>( T originalValue, T modifiedValue, T importingValue ) where T : struct, IComparable
		{
			// Enums are compared with CompareTo because the constraint gives no IEquatable. A
			// result of zero means the user left the value unchanged, so the import is used.
			if ( originalValue.CompareTo( modifiedValue ) != 0 ) {
				return modifiedValue;
			}

			return importingValue;
		}

		[NotNull]
		public static Result TryGetData<TData>( [NotNull] IWritableData<TData> writableData, [NotNull] string valueString, DateTime utcTimeStamp, [CanBeNull] out Datum<TData> data )
		{
			data = null;
			var result = writableData.TryGetValue( valueString );
			if ( !result.Result.IsSuccess() ) {
				return result.Result;
			}
			// The converted value is not range-validated here; only conversion can fail.
			data = writableData.GetData( result.Data, utcTimeStamp );
			return Result.GetSuccessResult();
		}
	}

	
}
