using System.Runtime.InteropServices;

namespace ZalveLia.Workbench.Internal.Refactoring
{
  /// <summary>
  /// Workbench用のリファクタリングサービスを表します。
  /// </summary>
  [ComVisible(true)]
  [Guid("70F0474E-27F0-45C7-87B7-77A4A7760934")]
  public interface IWbRefactoringService
  {
    #region メソッド
    /// <summary>
    /// リファクタリング操作に対する影響のための選択肢ダイアログを表示します。
    /// </summary>
    /// <param name="refactoringCommand">コマンド。</param>
    /// <returns>操作の結果影響を受ける要素をユーザーが選択するとtrue、それ以外はfalse。</returns>
    bool ShowSelectionDialog(IRefactoringCommand refactoringCommand);
    #endregion
  }
}
