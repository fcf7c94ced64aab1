using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Bindings for the ResultInfo class, provides extension methods for generating
    /// errorInfos from outside the ResultInfo class that are otherwise assymetric with
    /// ResultInfo's static interface
    /// </summary>
    public static class ResultExtensions
    {
        /// <summary>
        /// Flags are attached per Result instance rather than stored as fields, so any Result
        /// subtype can carry them.
        /// </summary>
        private static AttachedProperties<Result, bool>
            s_attachedResultInfo = new AttachedProperties<Result, bool>();
        private static string
            s_userInformedOfErrorKey = "UserInformedOfError",
            s_showSaveLogKey = "ShowSaveLog",
            s_isUnrecoverableKey = "IsUnrecoverable";

        /// <summary>
        /// Convert an exception type to a resultInfo type
        /// </summary>
        public static Result GetAsResult(this Exception exception, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
        {
            if (exception.IsNull())
            {
                // A null exception means nothing failed, so it maps to success (null).
                return Result.GetSuccessResult();
            }

            UdcException oasisException = exception as UdcException;
            if (oasisException.IsNotNull())
            {
                // Unwraps the Result that ThrowException wrapped, returning the original instance.
                return oasisException.Result;
            }

            if (exception is OperationCanceledException)
            {
                // Any OperationCanceledException, including task cancellation, becomes a cancel
                // rather than an error.
                return Result.GetCancelResult();
            }

            if (exception is AggregateException)
            {
                Result info = Result.GetSuccessResult();

                // Only the first inner exception is converted; any others are dropped. Nested
                // aggregates recurse.
                Exception innerException = ((AggregateException)exception).InnerExceptions.FirstOrDefault();
                if (innerException.IsNotNull())
                {
                    // The recursive call does not forward the caller info, so the location
                    // recorded is this method's own.
                    info = innerException.GetAsResult();
                }
                else
                {
                    info = new ExceptionResult(exception, sourceLineNumber, sourceFilePath, memberName);
                }

                return info;
            }
            return new ExceptionResult(exception, sourceLineNumber, sourceFilePath, memberName);
        }

        /// <summary>
        /// Gets this HRESULT as an error info subclass
        /// </summary>
        public static Result GetAsResult(this LORLEVEX.Utilities.ComMfc.HResult result)
        {
            // Success codes yield a null exception from the framework, which maps to success.
            Exception exception = Marshal.GetExceptionForHR((int)result);
            if (exception.IsNull())
            {
                return Result.GetSuccessResult();
            }
            else if (string.IsNullOrEmpty(exception.Message) == false)
            {
                // X8 formats the code as eight hex digits, e.g. 5 becomes "0x00000005". The header
                // is left empty.
                return new Result("Result from HResult: 0x" + ((UInt32)result).ToString("X8", CultureInfo.InvariantCulture), string.Empty, exception.Message);
            }
            else
            {
                return exception.GetAsResult();
            }
        }

        /// <summary>
        /// Is this a success, meaning no result info at all?
        /// </summary>
        /// <param name="info"></param>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        [DebuggerStepThrough]
        public static bool IsSuccess(this Result info)
        {
            Result errorInfo = info;
            return errorInfo == null;
        }

        /// <summary>
        /// Is this an udc cancel exception?
        /// </summary>
        [DebuggerStepThrough]
        public static bool IsCancel(this Result info)
        {
            // Clever, right?
            return info is CancelResult;
        }

        /// <summary>
        /// Is this a standard exception?
        /// </summary>
        [DebuggerStepThrough]
        public static bool IsError(this Result info)
        {
            // Null (success) and cancel are both excluded, so exactly one of IsSuccess, IsCancel
            // and IsError holds.
            return info.IsNotNull() && info is CancelResult == false;
        }

        public static Result Aggregate(this IEnumerable<Result> infoList)
        {
            // An empty list aggregates to success. Otherwise the result follows the | operator
            // rules, left to right.
            Result info = Result.GetSuccessResult();
            foreach (var innerInfo in infoList)
            {
                info |= innerInfo;
            }
            return info;
        }

        /// <summary>
        /// Throws an exception derived from IUdcException if this is not a success.
        /// </summary>
        /// <param name="result"></param>
        [DebuggerStepThrough]
        public static void ThrowIfNotSuccess(this Result result)
        {
            if (result.IsSuccess())
            {
                return;
            }
            // Dispatches to the subtype: ExceptionResult rethrows its original exception, the base
            // type throws UdcException.
            result.ThrowException();
        }

        /// <summary>
        /// Throws an exception derived from IUdcException if this is a cancel.
        /// </summary>
        [DebuggerStepThrough]
        public static void ThrowIfEnding(this Result result, TaskToken token)
        {
            // Precondition: token must not be null, or this throws NullReferenceException before
            // result is looked at.
            token.ThrowIfEnding(result);
        }

        /// <summary>
        /// Throws an exception derived from IUdcException if this is not a success,
        /// or returns the Data ann the response if it is a success.
        /// </summary>
        [DebuggerStepThrough]
        public static TData GetIfValid<TData>(this Response<TData> response, TaskToken token)
        {
            token.ThrowIfEnding(response.Result);
            // Reached only when the token check did not throw; Data may still be the default
            // value.
            return response.Data;
        }

        /// <summary>
        /// Gets whether or not the user has been informed of the error
        /// </summary>
        public static bool UserInformedOfError(this Result result)
        {
            // Returns false when the flag was never set.
            return s_attachedResultInfo.TryGetProperty(result, s_userInformedOfErrorKey);
        }

        /// <summary>
        /// Sets whether or not the user has been informed of the error
        /// </summary>
        public static void UserInformedOfError(this Result result, bool userInformedOfError)
        {
            s_attachedResultInfo.SetProperty(result, s_userInformedOfErrorKey, userInformedOfError);
        }

        /// <summary>
        /// Gets whether or not the error message dialog, if it shows at all, should show
        /// with a suggestion to save the log.
        /// </summary>
        public static bool ShowSaveLog(this Result result)
        {
            return s_attachedResultInfo.TryGetProperty(result, s_showSaveLogKey);
        }

        /// <summary>
        /// Sets whether or not the error message dialog, if it shows at all, should show
        /// with a suggestion to save the log.
        /// </summary>
        public static void ShowSaveLog(this Result result, bool showSaveLog)
        {
            s_attachedResultInfo.SetProperty(result, s_showSaveLogKey, showSaveLog);
        }

        /// <summary>
        /// Gets whether or not the error is a fatal error for the UDC application.
        /// </summary>
        public static bool IsUnrecoverable(this Result result)
        {
            return s_attachedResultInfo.TryGetProperty(result, s_isUnrecoverableKey);
        }

        /// <summary>
        /// Sets whether or not the error is a fatal error for the UDC application.
        /// </summary>
        public static void IsUnrecoverable(this Result result, bool isUnrecoverable)
        {
            s_attachedResultInfo.SetProperty(result, s_isUnrecoverableKey, isUnrecoverable);
        }
    }
}
