using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.Core
{
  /// <summary>
  /// Confirm Changetextとして表示されるテキストに変更を加えることができるサービスを表します。
  /// </summary>
  public interface IWbConfirmChanges
  {
    /// <summary>
    /// 指定のタイトルメッセージを持ち、提案された変更されたテキストのリストを含むダイアログボックスを表示し、ユーザーの確認を求めます。
    /// </summary>
    /// <param name="title">ダイアログボックスのタイトル。</param>
    /// <param name="proposedChangedText">変更として提案されたテキストを含む文字列のリスト。</param>
    /// <param name="topMessage">表示を促すメッセージ（変更テキストの上部に表示される）。</param>
    /// <param name="bottomMessage">表示を促すメッセージ（変更テキストの下部に表示される）。</param>
    /// <param name="defaultResult">ダイアログボックスが表示される前に設定されるデフォルトの結果。</param>
    /// <param name="helpKeyword">ヘルプキーワード。</param>
    /// <returns>ユーザーが最終的に変更を承認するにはtrue、変更をキャンセルはfalse。</returns>
    bool ConfirmChanges(string title, IList<string> proposedChangedText, string topMessage, string bottomMessage, bool defaultResult, string helpKeyword);
    
    /// <summary>
    /// 指定のタイトルメッセージを持ち、提案された変更テキストを含むダイアログボックスを表示し、ユーザーの確認を求めます。
    /// </summary>
    /// <param name="title">ダイアログボックスのタイトル。</param>
    /// <param name="proposedChangedText">変更として提案されたテキスト。</param>
    /// <param name="topMessage">表示を促すメッセージ（変更テキストの上部に表示される）。</param>
    /// <param name="bottomMessage">表示を促すメッセージ（変更テキストの下部に表示される）。</param>
    /// <param name="defaultResult">ダイアログボックスが表示される前に設定されるデフォルトの結果。</param>
    /// <param name="helpKeyword">ヘルプキーワード。</param>
    /// <returns>ユーザーが最終的に変更を承認するにはtrue、変更をキャンセルはfalse。</returns>
    bool ConfirmChanges(string title, string proposedChangedText, string topMessage, string bottomMessage, bool defaultResult, string helpKeyword);
  }
}
