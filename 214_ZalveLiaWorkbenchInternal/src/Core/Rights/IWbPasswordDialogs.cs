using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.Internal.Core.Rights
{
  /// <summary>
  /// パスワードダイアログのサービスを表します。
  /// </summary>
  public interface IWbPasswordDialogs
  {
    /// <summary>
    /// 新しいパラメーター コンテナーを作成します。
    /// </summary>
    /// <returns>インスタンス化された<see cref="IWbPasswordDialogsArguments"/>。</returns>
    IWbPasswordDialogsArguments CreateArguments();

    /// <summary>
    /// パスワードを入力するためのダイアログ ボックスを表示します。
    /// </summary>
    /// <param name="arguments">引数。</param>
    /// <param name="password">ダイアログに入力パスワード。</param>
    /// <returns>確認時に<see langword="true"/>、キャンセル時に<see langword="false"/>。</returns>
    bool EnterPassword(IWbPasswordDialogsArguments arguments, out string password);

    /// <summary>
    /// パスワードを設定するためのダイアログ ボックスを表示します。
    /// </summary>
    /// <param name="arguments">引数。</param>
    /// <param name="password">ダイアログに登録したパスワード。</param>
    /// <returns>確認時に<see langword="true"/>、キャンセル時に<see langword="false"/>。</returns>
    bool SetPassword(IWbPasswordDialogsArguments arguments, out string password);

    /// <summary>
    /// パスワードを変更するためのダイアログ ボックスを表示します。
    /// </summary>
    /// <param name="arguments">引数。</param>
    /// <param name="password">ダイアログに変更元入力したパスワード。</param>
    /// <param name="newPassword">ダイアログで変更後に登録したパスワード。</param>
    /// <returns>確認時に<see langword="true"/>、キャンセル時に<see langword="false"/>。</returns>
    bool ChangePassword(IWbPasswordDialogsArguments arguments, out string password, out string newPassword);
  }

  /// <summary>
  /// パスワード入力ダイアログに関するデータを表します。
  /// </summary>
  public interface IWbPasswordDialogsArguments
  {
    /// <summary>
    /// ダイアログのタイトルを設定または取得します。
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// ダイアログのメッセージを設定または取得します。
    /// </summary>
    string Message { get; set; }

    /// <summary>
    /// ダイアログの誤入力メッセージを設定または取得します。
    /// </summary>
    string WrongPasswordMessage { get; set; }

    /// <summary>
    /// ダイアログのパスワードラベルを設定または取得します。
    /// </summary>
    string PasswordLabel { get; set; }

    /// <summary>
    /// ダイアログのヘルプに関連するオブジェクトを設定または取得します。
    /// </summary>
    IAcfHelpLinkedPart HelpLink { get; set; }

    /// <summary>
    /// パスワードで保護するオブジェクトを設定または取得します。
    /// </summary>
    object ProtectedObject { get; set; }
  }
}
