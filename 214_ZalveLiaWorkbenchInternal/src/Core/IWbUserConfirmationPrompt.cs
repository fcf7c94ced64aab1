using System;
using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.Core
{
  /// <summary>
  /// ユーザーにダイアログを表示し、ユーザーの選択（確認するかしないか）を確認して記録するインターフェースを表します。
  /// </summary>
  public interface IWbUserConfirmationPrompt
  {
    /// <summary>
    /// Shows the dialog described by parameters and returns the user's choice together with the "do
    /// not prompt again" flag. The service provider is passed per call rather than held by the
    /// prompt. The result's choice is one of UserConfirmationChoice, which includes Cancel, so
    /// callers must handle cancellation as well as yes and no, and the all-variants when several
    /// items are confirmed in a row.
    /// </summary>
    IWbUserConfirmationPromptResult ConfirmAction(IServiceProvider serviceProvider, IWbUserConfirmationPromptParameters parameters);
  }

  /// <summary>
  /// ダイアログボックスのパラメータを表します。
  /// </summary>
  public interface IWbUserConfirmationPromptParameters
  {
    /// <summary>
    /// ユーザーに対して表示されるメッセージを取得します。
    /// </summary>
    string Message { get; }

    /// <summary>
    /// ユーザーがヘルプを要求したときに表示されるヘルプ トピックを指定する文字列を取得します。
    /// </summary>
    string HelpTopic { get; }

    /// <summary>
    /// ユーザーに表示されるすべての選択肢を取得します。
    /// </summary>
    IEnumerable<UserConfirmationChoice> AvailableChoices { get; }

    /// <summary>
    /// “今後再度確認しない”オプションを表示する必要があるかどうかを示す値を取得します。
    /// </summary>
    bool IncludeDoNotPromptAgain { get; }

    /// <summary>
    /// ユーザー選択のデフォルトの選択肢を取得します。
    /// </summary>
    UserConfirmationChoice DefaultConfirmationChoice { get; }
  }

  /// <summary>
  /// <see cref="IWbUserConfirmationPrompt"/>サービス操作の結果を表します。
  /// </summary>
  public interface IWbUserConfirmationPromptResult
  {
    /// <summary>
    /// ダイアログ結果を取得します。
    /// </summary>
    UserConfirmationChoice ConfirmationChoice { get; }

    /// <summary>
    /// ダイアログを次回表示しないかどうかを示す値を取得します。
    /// </summary>
    bool DoNotPromptAgain { get; }
  }

  /// <summary>
  /// ユーザー確認の選択肢を表します。
  /// </summary>
  public enum UserConfirmationChoice
  {
    /// <summary>
    /// はい
    /// </summary>
    Yes,
    /// <summary>
    /// すべてにはい
    /// </summary>
    YesToAll,
    /// <summary>
    /// いいえ
    /// </summary>
    No,
    /// <summary>
    /// すべてにいいえ
    /// </summary>
    NoToAll,
    /// <summary>
    /// キャンセル
    /// </summary>
    Cancel
  };
}
