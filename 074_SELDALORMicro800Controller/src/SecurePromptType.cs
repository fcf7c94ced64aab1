/*
 * Declares four prompt kinds; WinFormDesigner is first and therefore the default value.
 */
namespace SELDALOR.Micro800Controller
{
    public enum SecurePromptType
    {
      WinFormDesigner,
      Challenge,
      Change,
      ChallengeAndChange,
    }
}
