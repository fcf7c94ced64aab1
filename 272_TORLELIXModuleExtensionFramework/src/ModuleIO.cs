using TORLELIX.ModuleExtensionInterface;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class ModuleIO.
    /// </summary>
    public class ModuleIO : IModuleIO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleIO"/> class.
        /// </summary>
        public ModuleIO() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleIO"/> class.
        /// </summary>
        /// <param name="src">The source.</param>
        public ModuleIO(IModuleIO src)
        {
            if (src != null)
            {
                if (src.UsableInputInfo != null)
                {
                    UsableInputInfo = new IOInfo(src.UsableInputInfo);
                }

                if (src.UsableOutputInfo != null)
                {
                    UsableOutputInfo = new IOInfo(src.UsableOutputInfo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the usable input.
        /// </summary>
        /// <value>The usable input.</value>
        public IIOInfo UsableInputInfo { get; set; }

        /// <summary>
        /// Gets or sets the usable output.
        /// </summary>
        /// <value>The usable output.</value>
        public IIOInfo UsableOutputInfo { get; set; }
    }
}
