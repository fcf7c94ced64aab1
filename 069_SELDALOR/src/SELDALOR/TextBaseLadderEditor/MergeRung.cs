/*
 * Reconciles text edits of a ladder program with its graphical rungs and restores rung comments
 * and labels across undo and redo. A caller first records the pre-edit text and rung list with
 * SaveCurrentRungData. It then calls MergeAction with the new text, which runs a compound command
 * whose collect action invokes the virtual MergeRungList with the current and recorded rung lists.
 * Derived classes supply that merge, and the base version returns false, so nothing further
 * happens. Separately, SaveMergeRungStackData snapshots every rung's comment and label, with the
 * caret, onto parallel undo or redo stacks. After a successful merge during undo or redo, the
 * matching snapshot is popped and reapplied.
 */
using ActiproSoftware.Text;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using SELDALOR.TextBaseLadderEditor.WbLdDocumentAction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// 合併梯級
    /// </summary>
    public class MergeRung
    {
        #region private 宣告
        /// <summary>
        /// Set by MergeAction and read both by InsertBeforeRung, to find the preceding rung, and by
        /// the deferred merge.
        /// </summary>
        private RungListAstNode curRungList;
        /// <summary>
        /// Set only by SaveCurrentRungData, so it describes the rungs as they were before the edit
        /// being merged.
        /// </summary>
        private RungListAstNode lastRungList;
        /// <summary>
        /// Undo history count passed to the previous SaveMergeRungStackData call; an equal count on
        /// the next call replaces the top undo snapshot instead of pushing a new one.
        /// </summary>
        private int undoHistoryLastCount;
        #endregion

        #region protected 宣告
        /// <summary>
        /// stack 大小
        /// </summary>
        private const int StackSize = 100;

        /// <summary>
        /// 合併前的檔案內容
        /// </summary>
        protected List<string> LastContent { get; private set; }

        /// <summary>
        /// 取得caret 位置
        /// </summary>
        protected TextPosition CaretTextPosition { get; set; }

        /// <summary>
        /// 起始Caret位置
        /// </summary>
        protected TextPosition StartCaretTextPosition { get; set; }

        /// <summary>
        /// LD文件動作
        /// </summary>
        protected WbldDocumentActionsFactory ActionsFactory
        {
            get;
            private set;
        }

        /// <summary>
        /// 合併整梯方法
        /// </summary>
        protected MergeEntireRungFromText MergeEntireRung
        {
            get;
            private set;
        }

        /// <summary>
        /// 取得WBLDDocument
        /// </summary>
        public IWbLdDocument LdDocument
        {
            protected get;
            set;
        }

        /// <summary>
        /// 取得或設定當前為Undo動作
        /// </summary>
        public bool IsUndoAction
        {
            protected get;
            set;
        }

        /// <summary>
        /// 取得或設定當前為Redo動作
        /// </summary>
        public bool IsRedoAction
        {
            protected get;
            set;
        }

        /// <summary>
        /// 取得Undo指標 stack
        /// </summary>
        protected Stack<TextPosition> UndoCaretStack
        {
            get;
            private set;
        }

        /// <summary>
        /// 取得Redo指標 stack
        /// </summary>
        protected Stack<TextPosition> RedoCaretStack
        {
            get;
            private set;
        }

        #endregion

        #region private 屬性設定

        /// <summary>
        /// 取得Undo Rung註解 stack
        /// </summary>
        private Stack<IList<string>> RungCommentListUndoStack
        {
            get;
            set;
        }

        /// <summary>
        /// 取得Redo Rung註解 stack
        /// </summary>
        private Stack<IList<string>> RungCommentListRedoStack
        {
            get;
            set;
        }

        /// <summary>
        /// 取得Undo Rung標籤 stack
        /// </summary>
        private Stack<IList<string>> RungLabelListUndoStack
        {
            get;
            set;
        }

        /// <summary>
        /// 取得Redo Rung標籤 stack
        /// </summary>
        private Stack<IList<string>> RungLabelListRedoStack
        {
            get;
            set;
        }

        /// <summary>
        /// 取得或設定變數文字
        /// </summary>
        private List<string> CurContent
        {
            get;
            set;
        }
        #endregion

        #region public 屬性

        /// <summary>
        /// 捲軸(定位)相關操作
        /// </summary>
        public Action<IAcfExpression> ScrollAction
        {
            private get;
            set;
        }

        /// <summary>
        /// 程序模型
        /// </summary>
        public IInstructionsModel InstructionsModel
        {
            private get;
            set;
        }

        /// <summary>
        /// Command集合
        /// </summary>
        public CompoundCommand Cmds { get; private set; }
        #endregion

        #region protected 建構方法
        /// <summary>
        /// Protected, so only derived classes that override MergeRungList can create an instance.
        /// </summary>
        protected MergeRung()
        {
            // Auto-properties start as null, so each of these checks succeeds and all six stacks
            // are created here. StackSize is only the initial capacity, and the stacks can grow
            // beyond it.
            if (this.UndoCaretStack == null)
            {
                this.UndoCaretStack = new Stack<TextPosition>(StackSize);
            }

            if (this.RedoCaretStack == null)
            {
                this.RedoCaretStack = new Stack<TextPosition>(StackSize);
            }

            if (this.RungCommentListUndoStack == null)
            {
                this.RungCommentListUndoStack = new Stack<IList<string>>(StackSize);
            }

            if (this.RungCommentListRedoStack == null)
            {
                this.RungCommentListRedoStack = new Stack<IList<string>>(StackSize);
            }

            if (this.RungLabelListUndoStack == null)
            {
                this.RungLabelListUndoStack = new Stack<IList<string>>(StackSize);
            }

            if (this.RungLabelListRedoStack == null)
            {
                this.RungLabelListRedoStack = new Stack<IList<string>>(StackSize);
            }
        }
        #endregion

        #region public 方法

        /// <summary>
        /// 合併Rung
        /// </summary>
        /// <param name="content">Rung文字內容</param>
        /// <param name="curRungListAstNode">現在的梯級陣列類別</param>
        public void MergeAction(string content, RungListAstNode curRungListAstNode)
        {
            // Normalizing CRLF to LF first means the split on '\n' leaves no trailing '\r'; for
            // example "A\r\nB" becomes the lines "A" and "B".
            content = content.Replace("\r\n", "\n");
            this.CurContent = content.Split('\n').ToList();
            this.curRungList = curRungListAstNode;

            // Example: with 3 children in the rung list node but only 2 split lines, an empty
            // string is appended so both counts are 3; any other mismatch is left as is.
            if (this.CurContent.Count == curRungListAstNode.Children.Count - 1)
            {
                ////CurContend會跳過換行的空白行，導致編輯完後，空白行的內容會被填補掉
                ////須將空白行也添加進去
                this.CurContent.Add(string.Empty);
            }

            // The assigned MergeAction is the overload that matches CollectAction's delegate type,
            // and that overload performs the merge when the document runs the command.
            this.Cmds = new CompoundCommand { CollectAction = this.MergeAction };

            this.LdDocument.CompoundCommandDo(this.Cmds);
        }

        /// <summary>
        /// 記錄目前梯級資料
        /// </summary>
        /// <param name="content">Rung文字內容</param>
        /// <param name="curRungListAstNode">現在的梯級陣列類別</param>
        public void SaveCurrentRungData(string content, RungListAstNode curRungListAstNode)
        {
            content = content.Replace("\r\n", "\n");
            this.CurContent = content.Split('\n').ToList();
            if (this.CurContent.Count == curRungListAstNode.Children.Count - 1)
            {
                ////CurContend會跳過換行的空白行，導致編輯完後，空白行的內容會被填補掉
                ////須將空白行也添加進去
                this.CurContent.Add(string.Empty);
            }

            // LastContent points to the same list as CurContent, but the next call assigns
            // CurContent a new list, so the recorded lines stay unchanged.
            this.LastContent = this.CurContent;
            this.lastRungList = curRungListAstNode;
        }

        /// <summary>
        /// 記錄合併梯級stack相關資料
        /// </summary>
        /// <param name="caretPosition">caret 位置</param>
        /// <param name="undoHistoryCount">Undo記錄</param>
        public void SaveMergeRungStackData(TextPosition caretPosition, int undoHistoryCount)
        {
            // New lists are created on each call so that no two stack entries share a list.
            IList<string> curRungCommentList = new List<string>();
            IList<string> curRungLabelList = new List<string>();
            this.CreateRungStyleLabelList(curRungCommentList, curRungLabelList);

            // While an undo runs, the current state goes onto the redo stacks so a later redo can
            // restore it; during a redo it goes onto the undo stacks. Neither branch clears any
            // stack.
            if (IsUndoAction)
            {
                this.RedoCaretStack.Push(caretPosition);
                this.RungCommentListRedoStack.Push(curRungCommentList);
                this.RungLabelListRedoStack.Push(curRungLabelList);
            }
            else if (IsRedoAction)
            {
                this.UndoCaretStack.Push(caretPosition);
                this.RungCommentListUndoStack.Push(curRungCommentList);
                this.RungLabelListUndoStack.Push(curRungLabelList);
            }
            else if (undoHistoryCount != 0)
            {
                // For a normal edit, an unchanged history count means no new undo entry was
                // created, so the top snapshot is overwritten. Example: counts 3 then 3 replace
                // the top entry; 3 then 4 push a new one. A count of zero stores nothing.
                if (undoHistoryCount == this.undoHistoryLastCount && UndoCaretStack.Count != 0 && RungCommentListUndoStack.Count != 0 && RungLabelListUndoStack.Count != 0)
                {
                    this.UndoCaretStack.Pop();
                    this.UndoCaretStack.Push(caretPosition);
                    this.RungCommentListUndoStack.Pop();
                    this.RungCommentListUndoStack.Push(curRungCommentList);
                    this.RungLabelListUndoStack.Pop();
                    this.RungLabelListUndoStack.Push(curRungLabelList);
                }
                else
                {
                    this.UndoCaretStack.Push(caretPosition);
                    this.RungCommentListUndoStack.Push(curRungCommentList);
                    this.RungLabelListUndoStack.Push(curRungLabelList);
                }

                // Any new edit with a non-zero count makes the stored redo snapshots unusable, so
                // they are discarded.
                this.RedoCaretStack.Clear();
                this.RungCommentListRedoStack.Clear();
                this.RungLabelListRedoStack.Clear();
            }

            // The count is recorded on every path, including undo, redo and zero, so the next
            // comparison always uses the latest value.
            this.undoHistoryLastCount = undoHistoryCount;
        }

        /// <summary>
        /// 合併梯級陣列方法(多型)
        /// </summary>
        /// <param name="curRungListAstNode">新的梯級陣列</param>
        /// <param name="lastRungListAstNode">上一次的梯級陣列</param>
        /// <returns>是否成功</returns>
        protected virtual bool MergeRungList(RungListAstNode curRungListAstNode, RungListAstNode lastRungListAstNode)
        {
            // Because the base version returns false, the private MergeAction stops before
            // restoring comments and labels; overrides must return true for that to happen.
            return false;
        }

        /// <summary>
        /// 於指定位置插入梯級
        /// </summary>
        /// <param name="index">參考位置</param>
        /// <returns>梯級類別</returns>
        protected IAcfRung InsertBeforeRung(int index)
        {
            IAcfRung curRung;

            // Index 0 inserts the rung first. Any other index inserts after the rung whose AST
            // node sits at index − 1 in curRungList.Members, so that position must exist.
            if (index == 0)
            {
                curRung = LdDocument.WbLdCommandsInsertFirstRung();
            }
            else
            {
                var frontRungAstNode = curRungList.Members[index - 1];
                curRung = LdDocument.WbLdCommandsInsertRungAfter((IAcfRung)frontRungAstNode.Part);
            }

            // The new rung is selected and, if a ScrollAction was supplied, scrolled into view.
            LdDocument.SelectExpression(curRung);

            if (ScrollAction != null)
            {
                ScrollAction.Invoke(curRung);
            }

            return curRung;
        }

        /// <summary>
        /// 重新提供梯級解析
        /// </summary>
        /// <param name="curRungAstNode">梯級陣列類別</param>
        /// <param name="curRung">梯級類別</param>
        protected void RefreshRungAstNode(RungAstNode curRungAstNode, IAcfRung curRung)
        {
            if (null == curRungAstNode || null == curRung)
            {
                return;
            }

            // ToList takes a snapshot of the statements before delete commands are created for
            // each one, emptying the rung.
            foreach (var statement in curRung.Statements.ToList())
            {
                LdDocument.CreateDeleteCommands(statement);
            }

            // An AST node with no members leaves the rung empty; otherwise its graphics are
            // rebuilt from the parsed text.
            if (!curRungAstNode.HasMembers)
            {
                return;
            }

            MergeEntireRung.GraphicsFromText(curRungAstNode, curRung);
        }
        #endregion

        #region Private 方法
        private void MergeAction()
        {
            // Without a prior SaveCurrentRungData call there is nothing to compare against, so the
            // merge is skipped.
            if (this.LastContent == null)
            {
                return;
            }

            // Both helpers are created once, on the first merge, using the LdDocument and
            // InstructionsModel values at that moment; later changes to those properties do not
            // reach them.
            if (this.ActionsFactory == null)
            {
                this.ActionsFactory = new WbldDocumentActionsFactory
                {
                    DocumentWrapper = this.LdDocument,
                    InstructionsModel = this.InstructionsModel
                };
            }

            if (this.MergeEntireRung == null)
            {
                this.MergeEntireRung = new MergeEntireRungFromText
                {
                    LdDocument = this.LdDocument,
                    Pous = this.InstructionsModel
                };
            }

            // If the merge fails, IsUndoAction and IsRedoAction remain set and no snapshot is
            // popped.
            if (!this.MergeRungList(this.curRungList, this.lastRungList))
            {
                return;
            }

            this.SetRungUndoRedoActionCommentLabel(this.curRungList);
            // The flags are cleared after the restore so the next merge counts as a normal edit.
            if (this.IsUndoAction || this.IsRedoAction)
            {
                this.IsUndoAction = false;
                this.IsRedoAction = false;
            }
        }

        /// <summary>
        /// 建立梯級註解與標籤集合
        /// </summary>
        /// <param name="curRungCommentList">梯級註解集合</param>
        /// <param name="curRungLabelList">梯級標籤集合</param>
        private void CreateRungStyleLabelList(IList<string> curRungCommentList, IList<string> curRungLabelList)
        {
            // If the container does not provide expressions, both lists stay empty.
            var curRungCollection = this.LdDocument.PouLanguageContainer as IAcfExpressionCollectionProvider;
            if (null == curRungCollection)
            {
                return;
            }

            // Only rung statements are collected, in statement order, so entry i in both lists
            // describes the i-th rung.
            foreach (var curRung in curRungCollection.Statements.OfType<IAcfRung>())
            {
                var curRungComment = LdDocument.GetComment(curRung);
                var curRungLabel = curRung.Name;

                curRungCommentList.Add(curRungComment);
                curRungLabelList.Add(curRungLabel);
            }
        }

        /// <summary>
        /// 設置梯級Undo Redo Action註解標籤事件
        /// </summary>
        /// <param name="curRungListAstNode">當前梯級陣列</param>
        private void SetRungUndoRedoActionCommentLabel(RungListAstNode curRungListAstNode)
        {
            if (!(this.IsUndoAction || this.IsRedoAction))
            {
                return;
            }

            IList<string> curRungCommentList = new List<string>();
            IList<string> curRungLabelList = new List<string>();

            if (this.IsUndoAction)
            {
                // With an empty stack there is no snapshot to restore, so the rungs keep their
                // current comments and labels.
                if (this.RungCommentListUndoStack.Count == 0 || this.RungLabelListUndoStack.Count == 0)
                {
                    return;
                }

                curRungCommentList = this.RungCommentListUndoStack.Pop();
                curRungLabelList = this.RungLabelListUndoStack.Pop();
            }
            else if (this.IsRedoAction)
            {
                if (this.RungCommentListRedoStack.Count == 0 || this.RungLabelListRedoStack.Count == 0)
                {
                    return;
                }

                curRungCommentList = this.RungCommentListRedoStack.Pop();
                curRungLabelList = this.RungLabelListRedoStack.Pop();
            }

            // The snapshot is applied only when both lists match each other and the rung count.
            // For example, a snapshot of 5 rungs is dropped when the merged text now has 4.
            if (curRungCommentList.Count != curRungLabelList.Count)
            {
                return;
            }

            if (curRungCommentList.Count != curRungListAstNode.Members.Count)
            {
                return;
            }

            for (int i = 0; i < curRungListAstNode.Members.Count; i++)
            {
                var curRungAstNode = curRungListAstNode.Members[i] as RungAstNode;
                // A comment is written only when it differs, while the label is always written.
                if (this.LdDocument.GetComment((IAcfRung)curRungAstNode.Part) != curRungCommentList[i])
                {
                    this.LdDocument.SetComment((IAcfRung)curRungAstNode.Part, curRungCommentList[i]);
                }

                this.LdDocument.SetRungNodeLabel((IAcfRung)curRungAstNode.Part, curRungLabelList[i]);
            }
        }
        #endregion

        /// <summary>
        /// 設定TextPosition
        /// </summary>
        /// <param name="position">文字位置範圍</param>
        public void SetTextPosition(TextPositionRange position)
        {
            // The range start becomes the starting caret and its end becomes the current caret.
            this.StartCaretTextPosition = position.StartPosition;
            this.CaretTextPosition = position.EndPosition;
        }
    }
}
