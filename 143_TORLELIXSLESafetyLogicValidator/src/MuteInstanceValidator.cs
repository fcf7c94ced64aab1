using System;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  /// <summary>
  /// The validator of the Muting FB of the application SMF.
  /// </summary>
  public class MuteInstanceValidator : SMFInstanceValidator
  {
    private static readonly int TwoMutingInputCount = 2;
    private static readonly int FourMutingInputCount = 4;

    /// <summary>
    /// Gets the input count of the L Type Muting and 2 Muting FB.
    /// </summary>
    /// <param name="type">The SMF type Id</param>
    /// <param name="instanceID">The instance ID</param>
    /// <returns>2 for 2-Muting and L-Type Muting</returns>
    protected override int GetInputCount(byte type, byte instanceID)
    {
      // L-Type muting shares the two-input count with 2-Muting; only 0x31-0x3A gets four inputs.
      if (IsTwoMuting(type) || IsLTypeMuting(type))
      {
        return TwoMutingInputCount;
      }
      else if (IsFourMuting(type))
      {
        return FourMutingInputCount;
      }
      else
      {
        // Any type outside 0x21-0x2A, 0x31-0x3A and 0x41 throws here instead of producing an error
        // entry, so callers must route only mute types to this validator.
        throw new ArgumentOutOfRangeException("type", type, "No such muting function exist.");
      }
    }

    /// <summary>
    /// Gets the output count of the Muting FBs.
    /// </summary>
    /// <param name="type">The SMF type Id</param>
    /// <param name="instanceID">The instance ID</param>
    /// <returns>1</returns>
    protected override int GetOutputCount(byte type, byte instanceID)
    {
      return 1;
    }

    /// <summary>
    /// Gets the function block name.
    /// </summary>
    /// <param name="type">The SMF type Id.</param>
    /// <param name="instanceID">The instance ID.</param>
    /// <returns>The function block name.</returns>
    protected override string GetFunctionBlockName(byte type, byte instanceID)
    {
      return SafetyLogicEditorViewRes.MutingCaption;
    }

    /// <summary>
    /// Gets the test source count.
    /// </summary>
    /// <param name="instanceID">The instance ID</param>
    /// <returns>0</returns>
    protected override int GetTestSourceCount(byte instanceID)
    {
      // Muting blocks report no test sources, so no test-source checks apply to them.
      return 0;
    }

    /// <summary>
    /// Determines whether the specified type is two muting.
    /// </summary>
    /// <param name="type">The SMF type Id.</param>
    /// <returns>true if the type is two muting type</returns>
    private static bool IsTwoMuting(byte type)
    {
      // 0x21-0x2A, 0x31-0x3A and 0x41 together make up the range that LogicValidator.IsMuteType
      // accepts; changing one range without the other desynchronises them.
      return (type >= 0x21) && (type <= 0x2A);
    }

    /// <summary>
    /// Determines whether the specified type is four muting.
    /// </summary>
    /// <param name="type">The SMF type Id.</param>
    /// <returns>true if the type is four muting type</returns>
    private static bool IsFourMuting(byte type)
    {
      return (type >= 0x31) && (type <= 0x3A);
    }

    /// <summary>
    /// Determines whether the specified type is L-Type muting.
    /// </summary>
    /// <param name="type">The SMF type Id.</param>
    /// <returns>true if the type is L-Type muting type</returns>
    private static bool IsLTypeMuting(byte type)
    {
      return type == 0x41;
    }
  }
}
