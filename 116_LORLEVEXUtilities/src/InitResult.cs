using System;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A result that delivers the information set upon the result of a object's initialization
    /// </summary>
    [DebuggerDisplay("{InitializedTo} - {InitAmount}")]
    public class InitResult
    {
        /// <summary>
        /// Simplifies the Or syntax to:
        /// <c>
        /// InitResult result = initResult1 | initResult2</c>.
        /// </summary>
        public static InitResult operator |(InitResult result1, InitResult result2)
        {
            // If either side is null the other is returned, so null | null is null.
            if (ReferenceEquals(result1, null))
                return result2;

            if (ReferenceEquals(result2, null))
                return result1;

            //first priority goes to what was canceled
            if (result1.Result.IsCancel())
                return result1;

            if (result2.Result.IsCancel())
                return result2;

            //then to errors
            if (!result1.Result.IsSuccess())
                return result1;

            if (!result2.Result.IsSuccess())
                return result2;

            // When one operand's InitAmount is the enum's zero value, the other operand is
            // returned unchanged.
            if (result1.InitAmount == default(InitializedAmount))
                return result2;
            if (result2.InitAmount == default(InitializedAmount))
                return result1;


            // The new result is always Succeeded with a success Result. Any InProgress or
            // Unstarted amount on the operands is not carried over.
            return new InitResult(Math2.Min(result1.InitializedTo, result2.InitializedTo)); // resulting object should have a version equal to the lowest one
        }

        public static InitResult GetCanceledResult()
        {
            // Through the Result constructor this is Failed, with Version0.
            return new InitResult(Result.GetCancelResult());
        }

        public static InitResult GetInProgressResult()
        {
            return new InitResult(Math2.Version0)
            {
                InitAmount = InitializedAmount.InProgress
            };
        }

        public static InitResult GetUnstartedResult()
        {
            return new InitResult(Math2.Version0)
            {
                InitAmount = InitializedAmount.Unstarted
            };
        }

        /// <summary>
        /// With no argument the version is Version0. Otherwise the argument's Result and version
        /// are kept, and only the amount changes to Disposed.
        /// </summary>
        public static InitResult GetDisposedResult(InitResult result = null)
        {
            if(result == null)
            {
                return new InitResult(Math2.Version0)
                {
                    InitAmount = InitializedAmount.Disposed
                };
            }

            return new InitResult(result.Result, result.InitializedTo)
            {
                InitAmount = InitializedAmount.Disposed
            };
        }

        /// <summary>
        /// If all the Initialization was complete
        /// </summary>
        public InitializedAmount InitAmount
        {
            get;
            private set;
        }

        /// <summary>
        /// This data is undefined until InitAmount is fully initailized or
        /// InitAmount is set to an error type
        /// </summary>
        public System.Version InitializedTo
        {
            get;
            private set;
        }

        public Result Result
        {
            get;
            private set;
        }

        /// <summary>
        /// An init result that specifies full success and the version, along with a default (success) result
        /// </summary>
        public InitResult(System.Version objectVersion)
        {
            this.InitAmount = InitializedAmount.Succeeded;
            this.InitializedTo = objectVersion;
            this.Result = Result.GetSuccessResult();
        }

        /// <summary>
        /// An init result that specifies full failure with a canceled result
        /// </summary>
        private InitResult()
        {
            this.InitAmount = InitializedAmount.Failed;
            this.InitializedTo = Math2.Version0;
            this.Result = Result.GetCancelResult();
        }

        /// <summary>
        /// An init result that specifies full failure and the result describing it.  A result that specifies
        /// such a failure has a held version of 0.0.0 - undefined.
        /// </summary>
        public InitResult(Result errorMessage)
        {
            this.InitAmount = InitializedAmount.Failed;
            this.InitializedTo = Math2.Version0;
            this.Result = errorMessage;
        }

        /// <summary>
        /// An init result result that specifies a more complicated result (i.e. success), in which case the partial where it was last seen must
        /// be specified.  This constructor automatically classifies the init state of the result by the given result.
        /// </summary>
        public InitResult(Result result, System.Version objectVersion)
        {
            // Success alone decides between Succeeded and Failed here.
            this.InitAmount = result.IsSuccess() ? InitializedAmount.Succeeded : InitializedAmount.Failed;
            this.Result = result;

            // A null version is logged and replaced rather than thrown on.
            if (objectVersion == null)
            {
                LORLEVEX.Utilities.Logging.Logger.Instance.Error("Version is null - passed into InitResult");
                objectVersion = Math2.Version0;
            }

            if (result.IsSuccess())
            {
                if (objectVersion == Math2.Version0)
                    this.InitAmount = InitializedAmount.Succeeded;

                this.InitializedTo = objectVersion;
                return;
            }

            // A failed result always holds Version0, whatever version was passed.
            this.InitializedTo = Math2.Version0;
        }
    }
}
