using System;

namespace ZalveLia.Workbench.Internal.Core
{
  /// <summary>
  /// Workbench用のプログレスダイアログを表示、更新するインターフェースを表します。動作のキャンセルイベントを提供します。
  /// </summary>
  public interface IWbProgressDialog
  {
    /// <summary>
    /// 操作、総手順、キャンセル能力、ダイアログのキャプションをセットアップしダイアログを表示します。
    /// </summary>
    /// <param name="operation">起動した操作の種類。</param>
    /// <param name="totalSteps">コマンド、プロンプトに表示される段数。</param>
    /// <param name="isCancelable">コマンドがキャンセル可能ならば<see langword="true"/>、キャンセル不可ならば<see langword="false"/>。</param>
    /// <param name="dialogCaption">ダイアログボックスのキャプション。</param>
    void InitProgress(string operation, int totalSteps, bool isCancelable, string dialogCaption);

    /// <summary>
    /// 現段階値、ステータスメッセージを受け取り、段階値に1を加え、現段階値と段階表示コントロールを更新。
    /// </summary>
    /// <param name="elementStep">増加更新段階。</param>
    /// <param name="progressValue">表示更新されたメッセージ。</param>
    void UpdateProgress(int elementStep, string progressValue);

    /// <summary>
    /// プログレスバーコントロールに伴った内部変数をリセットします。
    /// </summary>
    void ResetProgress();

    /// <summary>
    /// コマンドがキャンセルされました。
    /// </summary>
    event EventHandler<CancelableOperationEventArgs> OperationCanceledEvent;
  }
}
