namespace LORLEVEX.Model.DPI.Node {
    using LORLEVEX.Utilities;

    /// <summary>
    /// The write enable parameter for starting DPI control.
    /// This class provides a definition of "on" for the write
    /// enable parameter and can be used with <see cref="LORLEVEX.Model.StdDrive.Node.IStdDriveNode.Control"/>.
    /// </summary>
    public class DpiWriteEnable {
        /// <summary>
        /// Gets a value indicating whether this instance can write.
        /// </summary>
        public bool CanWrite {
            get;
            private set;
        }
        /// <summary>
        /// Gets the write result.
        /// </summary>
        public Result WriteResult {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiWriteEnable"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        public DpiWriteEnable(Result result) {
            WriteResult = result;
            CanWrite = WriteResult.IsSuccess();
        }

        /// <summary>
        /// Hash and equality use only CanWrite, so two instances with different results but the
        /// same outcome compare equal.
        /// </summary>
        public override int GetHashCode() {
            return CanWrite.GetHashCode();
        }

        public override bool Equals(object obj) {
            DpiWriteEnable other = obj as DpiWriteEnable;
            // A null or non-matching type is never equal.
            return other.IsNotNull() && other.CanWrite == CanWrite;
        }

    }


}
