/*
 * Creates a safety editor view model by class name through ReflectionHelper, passing the editor
 * view along; NoInlining keeps the method from being inlined into its callers.
 */
using System.Runtime.CompilerServices;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    public static class SafetyEditorVmCreator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISafetyEditorVM CreateSafetyEditorViewModel(string viewModelClassName, ISafetyEditorView editorView)
        {
            var instance = ReflectionHelper.CreateInstance<ISafetyEditorVM>(viewModelClassName, editorView);
            return instance;
        }
    }
}
