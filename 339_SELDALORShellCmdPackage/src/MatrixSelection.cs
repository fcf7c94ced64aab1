/*
 * Declares an internal three-state value: None, Disabled or Enabled.
 */
namespace SELDALOR.Shell.CmdPackage
{
    internal enum MatrixSelection { None, Disabled, Enabled }
}
