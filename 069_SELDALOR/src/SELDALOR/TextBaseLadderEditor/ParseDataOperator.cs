/*
 * Reworks the LL parse result of a ladder text document and repairs branch keywords in the
 * document's text. When the parse data matches the current snapshot, OperateParseData first merges
 * rung nodes that came from the same line, then appends an empty rung for a trailing blank line,
 * and then flattens nested branches into their parent branch. ReviseBranch walks the lines from
 * last to first and collects each line's branch tokens from TokenList.Tokens. It inserts FakeToken
 * markers where NXB or BND is missing or where trailing text must go, and turns them into edits on
 * one text change that is applied once. A snapshot version number kept between calls stops the
 * repair from running twice on the same text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.LLParser;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

namespace SELDALOR.TextBaseLadderEditor
{
    public class ParseDataOperator
    {
        /// <summary>
        /// These are the token ids that the line scan compares against. Only the three branch ids
        /// are kept, and the end-of-line and end-of-file ids stop the scan.
        /// </summary>
        private const int EndOfLineTokenId = 2;

        private const int EndOfFileTokenId = -1;

        private const int BranchStartTokenId = 12;

        private const int BranchEndTokenId = 13;

        private const int NextBranchTokenId = 14;

        /// <summary>
        /// Holds the snapshot version of the last repair attempt. It starts at -1, before any
        /// attempt.
        /// </summary>
        private int lastTryUpdateSnapshotVersionNumber = -1;

        /// <summary>
        /// ReviseBranch recreates this for each run, and DeleteTextAfterInvalidToken and
        /// InsertTokenText queue their edits on it.
        /// </summary>
        private ITextChange textChangeObject = null;

        /// <summary>
        /// The caller must set this before calling either public method; both dereference it
        /// straight away.
        /// </summary>
        public IEditorDocument Document { private get; set; }
        
        /// <summary>
        /// 负责对Ast树的各种操作, 包括branchAstNode的合并等等
        /// </summary>
        public void OperateParseData()
        {
            //先检查是否是需要处理的ILL类型, 
            var parseData = this.Document.ParseData as ILLParseData;
            if (parseData == null)
            {
                return;
            }

            // Parse data from an older snapshot is left untouched, because the AST offsets would
            // not match the current lines.
            if(this.Document.CurrentSnapshot.Version.Number != parseData.Snapshot.Version.Number)
            {
                return;
            }

            // The order matters. The blank-rung check compares the rung count after split rungs
            // are merged with the index of the last line.
            this.MergeSplitedRungNodes(parseData);
            this.AppendRungAstNodeForLastBlankRung(parseData);
            this.MergeBranch(parseData);
            
        }

        /// <summary>
        /// Only branches that sit directly under a rung are visited here; the recursive overload
        /// handles deeper nesting.
        /// </summary>
        private void MergeBranch(ILLParseData parseData)
        {
            var rungListNode = parseData.Ast as RungListAstNode;
            if (rungListNode == null)
            {
                return;
            }

            foreach(var rungAstNode in rungListNode.Children)
            {
                foreach(var instructionAstNode in rungAstNode.Children)
                {
                    if (instructionAstNode is BranchAstNode)
                    {
                        var branchAstNode = instructionAstNode as BranchAstNode;
                        this.MergeBranch(branchAstNode);
                    }
                }
            }
        }

        // 转换下列情况, 变成 `--{branch1} {branch2} ... {branch etc.} ---|`
        // `--( (branch1) (branch2) ... (branch etc.) )--|` 
        // `--( ( ) (branch2) ... (branch etc.) )--|`
        private void MergeBranch(BranchAstNode branchNode)
        {
            using (var branchEnumerator = branchNode.Children.ToList().AsEnumerable().GetEnumerator())
            {
                // The enumerator reads a copy of branchNode.Children, since members are added and
                // removed below.
                branchEnumerator.MoveNext();

                // This is the position in the live Children list that matches the copied child now
                // being read. It moves forward by the number of nodes each step leaves in place.
                var insertIndex = 0;
                while (branchEnumerator.Current != null)
                {
                    var subBranchNode = branchEnumerator.Current as SubBranchAstNode;
                    if (subBranchNode == null)
                    {
                        // A non-SubBranch child is skipped and keeps its place; in practice every
                        // child is expected to be a SubBranchAstNode.
                        insertIndex += 1;
                        branchEnumerator.MoveNext();
                        continue;
                    }

                    // Handles a sub-branch whose only content is another branch. Its own
                    // sub-branches are lifted into this branch in place of the wrapper.
                    if (subBranchNode.Children.Count == 1 && subBranchNode.Children[0] is BranchAstNode)
                    {
                        var subHeadBranchNode = (BranchAstNode)subBranchNode.Children[0];

                        // An empty nested branch is left as it is.
                        if (subHeadBranchNode.Children.Count == 0)
                        {
                            branchEnumerator.MoveNext();
                            continue;
                        }

                        this.MergeBranch(subHeadBranchNode);
                        // Each node is inserted at the same index in reverse, so the nodes end up
                        // in their first order. Example: for [S1(B{X,Y}), S2], Y and then X go to
                        // index 0, giving [X, Y, S1, S2]. S1 is then removed, and insertIndex
                        // becomes 2, which points at S2.
                        foreach (var astNode in subHeadBranchNode.Children.Reverse())
                        {
                            var bbNode = astNode as SubBranchAstNode;
                            if (bbNode != null)
                            {
                                branchNode.AddMemberAt(bbNode, insertIndex);
                            }

                        }
                        branchNode.RemoveMember(subBranchNode);
                        insertIndex += subHeadBranchNode.Children.Count;
                    }
                    else if (subBranchNode.Children.Count > 1)
                    {
                        // A sub-branch with several children keeps its place and counts as one
                        // node. Any non-empty branch among its children is flattened in place.
                        foreach (var child in subBranchNode.Children)
                        {
                            if (child is BranchAstNode)
                            {
                                var subBranchNodeChild = child as BranchAstNode;
                                if (subBranchNodeChild.Children.Count != 0)
                                {
                                    this.MergeBranch(subBranchNodeChild);
                                }
                            }
                        }

                        insertIndex += 1;
                    }
                    else
                    {
                        insertIndex += 1;
                    }

                    branchEnumerator.MoveNext();
                }
            }
        }

        /// <summary>
        /// 专门针对编辑器, 将文本行从结束向起始遍历, 纠正Token流中错误的括号
        /// 这个实现不通用
        /// </summary>
        public void ReviseBranch()
        {
            // A version already tried is skipped. This also stops the re-parse caused by this
            // method's own edit from starting another repair.
            if (this.lastTryUpdateSnapshotVersionNumber == this.Document.CurrentSnapshot.Version.Number)
            {
                return;
            }

            // 出现错误是因为文本状态的改变引起正确性
            // 在text state changed中记录文本状态的版本
            // 在update parse data 中修复括号直到这个版本的解析完成
            this.lastTryUpdateSnapshotVersionNumber = this.Document.CurrentSnapshot.Version.Number;

            var parsedata = this.Document.ParseData as ILLParseData;
            if (parsedata == null)
            {
                return;
            }

            var hasInvalidToken = false;
            // All line edits gather in this single change, so they are applied together as one
            // step.
            this.textChangeObject = this.Document.CreateTextChange(new TypeA());
            // Lines are processed from the end, so edits to later lines are queued before edits to
            // earlier ones.
            for (int i = this.Document.CurrentSnapshot.Lines.Count - 1; i >= 0; i--)
            {
                if (this.ReviseLine(this.Document.CurrentSnapshot.Lines[i]))
                {
                    hasInvalidToken = true;
                }
            }

            // When no line needs a fix, the change is dropped without being applied.
            if (!hasInvalidToken)
            {
                return;
            }
            this.textChangeObject.Apply();
            // 由于 Text Change 相应的操作会引起更新parse Data的操作
            // 因此一定要在textChange末尾更新版本号
            this.lastTryUpdateSnapshotVersionNumber = this.Document.CurrentSnapshot.Version.Number;
        }

        /// <summary>
        /// Returns true only when at least one fake token led to an edit on this line.
        /// </summary>
        private bool ReviseLine(ITextSnapshotLine line)
        {
            List<IToken> revisedTokens = this.GetRevisedTokens(line);

            if (revisedTokens.Count == 0)
            {
                return false;
            }

            return this.ReviseLineTextByRevisedTokens(line, revisedTokens);
        }

        private List<IToken> GetRevisedTokens(ITextSnapshotLine line)
        {
            // A line with no branch tokens is returned empty and needs no revision.
            var originTokens = GetOriginTokens(line);
            if (originTokens.Count == 0)
            {
                return originTokens;
            }

            this.ReviseTokenshOfLine(originTokens);

            return originTokens;
        }

        private List<IToken> GetOriginTokens(ITextSnapshotLine line)
        {
            var tokens = new List<IToken>();
            // Finds the first token at or after the line start. Without one, the line yields
            // nothing.
            var firstToken = TokenList.Tokens.FirstOrDefault(token => token.StartOffset >= line.StartOffset);
            if (firstToken == null)
            {
                return tokens;
            }
            // The index is one less because the loop increments before it reads, so its first pass
            // re-reads firstToken itself.
            var tokenIndex = TokenList.Tokens.IndexOf(firstToken) - 1;
            // Scanning stops at an end-of-line or end-of-file token. A blank line whose first
            // token is end-of-line gives an empty list.
            while (firstToken.Id != EndOfLineTokenId && firstToken.Id != EndOfFileTokenId)
            {
                ++tokenIndex;
                firstToken = TokenList.Tokens[tokenIndex];
                if (firstToken.Id == BranchStartTokenId || firstToken.Id == NextBranchTokenId || firstToken.Id == BranchEndTokenId)
                {
                    tokens.Add(firstToken);
                }
            }
            return tokens;
        }

        private bool ReviseLineTextByRevisedTokens(ITextSnapshotLine line, List<IToken> tokens)
        {
            var needPatch = false;
            // The list is reversed so edits are queued from the line end backwards, and each new
            // edit lies before the ones already queued.
            tokens.Reverse();
            foreach (var token in tokens)
            {
                // Real tokens are passed over. A fake token with id -2 deletes text from its
                // offset to the line end, and a fake NXB or BND inserts that keyword.
                if (token is FakeToken)
                {
                    needPatch = true;
                    if (token.Id == -2)
                    {
                        this.DeleteTextAfterInvalidToken(line, token);
                    }
                    else if (token.Id == NextBranchTokenId)
                    {
                        this.InsertTokenText(line, token, "NXB");
                    }
                    else if (token.Id == BranchEndTokenId)
                    {
                        this.InsertTokenText(line, token, "BND");
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return needPatch;
        }

        private void ReviseTokenshOfLine(List<IToken> tokens)
        {
            // A line that begins with NXB or BND gets a -2 marker in front. The whole line from
            // that token on is then deleted, and no further repair is done.
            var isLineDelete = this.InsertInvalidTokenForDelete(tokens);
            if (isLineDelete)
            {
                return;
            }

            // The first token here is a BranchStart token, since only the three branch ids are
            // collected and the first is neither of the other two. Starting at 1 puts the scan
            // inside that branch.
            int index = 1;
            this.FetchIntegrityBranchAndRevise(ref index, tokens);
        }

        /// <summary>
        /// This recursive scan checks one branch level and inserts fake tokens where the level is
        /// incomplete. A nested BranchStart makes it recurse. On return, index points at the token
        /// before the one that ended the inner level, so the loop's increment hands that token back
        /// to this level. Example: [BST, BND] gains a fake NXB before BND, giving [BST, NXB*, BND],
        /// and the text gets "NXB " before BND.
        /// </summary>
        private void FetchIntegrityBranchAndRevise(ref int index, List<IToken> tokens)
        {
            // Only the top-level call starts at index 1; nested calls start at 2 or more.
            var isStopFetchBranch = index == 1;

            // isFirstIn records that an NXB has been seen at this level, and isFinishFetchBranch
            // records that a BND has been seen.
            var isFirstIn = false;
            var isFinishFetchBranch = false;
            while (index != tokens.Count)
            {
                if (tokens[index].Id == BranchStartTokenId)
                {
                    if (!isFirstIn && isFinishFetchBranch)
                    {
                        var token = new FakeToken(NextBranchTokenId, tokens[index].StartOffset);
                        tokens.Insert(index - 1, token);
                        isFirstIn = true;
                        ++index;
                    }
                    // A BranchStart that comes before this level's BND opens a nested level. After
                    // a BND, it resets both flags and starts a new branch at the same level.
                    if (!isFinishFetchBranch)
                    {
                        ++index;
                        this.FetchIntegrityBranchAndRevise(ref index, tokens);
                        // If the nested level ran to the end of the list, index is stepped back so
                        // the increment below ends the loop instead of passing Count.
                        if (index == tokens.Count)
                        {
                            --index;
                        }
                    }
                    else
                    {
                        isFirstIn = false;
                        isFinishFetchBranch = false;
                    }
                }
                else if (tokens[index].Id == NextBranchTokenId)
                {
                    if (isFinishFetchBranch)
                    {
                        // At top level, an extra NXB or BND after the branch has closed gets a -2
                        // marker. Everything from that token to the line end is deleted.
                        if (isStopFetchBranch)
                        {
                            var token = new FakeToken(-2, tokens[index].StartOffset);
                            tokens.Insert(index, token);
                            return;
                        }
                        // At a nested level, the token belongs to the enclosing level. Stepping
                        // back lets the caller's increment land on it.
                        --index;
                        return;
                    }
                    isFirstIn = true;
                }
                else if (tokens[index].Id == BranchEndTokenId)
                {
                    if (isFinishFetchBranch)
                    {
                        if (isStopFetchBranch)
                        {
                            var token = new FakeToken(-2, tokens[index].StartOffset);
                            tokens.Insert(index, token);
                            return;
                        }
                        --index;
                        return;
                    }
                    isFinishFetchBranch = true;
                    // A BND with no NXB before it gets a fake NXB inserted just ahead of it, at
                    // the BND's own offset. Index is moved past the insert.
                    if (!isFirstIn)
                    {
                        var token = new FakeToken(NextBranchTokenId, tokens[index].StartOffset);
                        tokens.Insert(index, token);
                        isFirstIn = true;
                        ++index;
                    }
                }

                ++index;
            }

            // When the tokens run out before a BND, the missing keywords are appended.
            // int.MaxValue as the offset makes InsertTokenText add them at the line end. Example:
            // [BST, NXB] gets " BND" added at the end of the line.
            if (isFirstIn && !isFinishFetchBranch)
            {
                tokens.Insert(index, new FakeToken(BranchEndTokenId, int.MaxValue));
            }
            else if (!isFirstIn && !isFinishFetchBranch)
            {
                tokens.Insert(index, new FakeToken(NextBranchTokenId, int.MaxValue));
                ++index;
                tokens.Insert(index, new FakeToken(BranchEndTokenId, int.MaxValue));
            }
        }

        private bool InsertInvalidTokenForDelete(List<IToken> tokens)
        {
            // The caller has already checked that the list is not empty, so First does not throw
            // here.
            var firstToken = tokens.First();
            if (firstToken.Id != NextBranchTokenId && firstToken.Id != BranchEndTokenId)
            {
                return false;
            }

            var firstInvalidToken = new FakeToken(-2, firstToken.StartOffset);

            tokens.Insert(0, firstInvalidToken);

            return true;
        }

        private void DeleteTextAfterInvalidToken(ITextSnapshotLine line, IToken token)
        {
            // The deleted length runs from the marker's offset to the line end, not counting the
            // line terminator.
            this.textChangeObject.DeleteText(token.StartOffset, line.EndOffset - token.StartOffset);
        }

        private void InsertTokenText(ITextSnapshotLine line, IToken token, string content)
        {
            // The int.MaxValue offset marks a keyword appended at the line end, with the space
            // placed before it. Otherwise the keyword goes in front of the token, followed by a
            // space.
            if (token.StartOffset == int.MaxValue)
            {
                this.textChangeObject.InsertText(line.EndOffset, string.Format(" {0}", content));
            }
            else
            {
                this.textChangeObject.InsertText(token.StartOffset, string.Format("{0} ", content));
            }
        }

        /// <summary>
        /// 为最后一个空行追加Rung节点，最后一个空行编辑时需要
        /// </summary>
        private void AppendRungAstNodeForLastBlankRung(ILLParseData parseData)
        {
            var rungListNode = parseData.Ast as RungListAstNode;
            if (rungListNode == null)
            {
                return;
            }

            // The last line's index is the number of lines before it. A blank last line with
            // exactly that many rungs has no rung of its own yet. Example: with 3 lines and 2
            // rungs, a blank third line gets a new rung.
            var lastLine = this.Document.CurrentSnapshot.Lines.Count - 1;
            var line = this.Document.CurrentSnapshot.Lines[lastLine];

            if (string.IsNullOrWhiteSpace(line.Text) && lastLine == rungListNode.Children.Count)
            {
                // The new rung's offsets are set one past the line's start and end offsets.
                var node = new RungAstNode()
                {
                    StartOffset = line.StartOffset + 1,
                    EndOffset = line.EndOffset + 1
                };
                rungListNode.AddMember(node);
            }
        }

        #region  MergeSplitedRungNodes
        private void MergeSplitedRungNodes(ILLParseData parseData)
        {
            // Split rungs are looked for only when the parse reported errors.
            if (!parseData.Errors.Any())
            {
                return;
            }

            // 可能是Etc Rung
            var rungListNode = parseData.Ast as RungListAstNode;
            if (rungListNode == null)
            {
                return;
            }

            // Walks a copy of the rung list, keeping the current rung and the next rung as a pair.
            using (var astEnumerator = rungListNode.Children.ToList().AsEnumerable().GetEnumerator())
            {
                astEnumerator.MoveNext();
                var currentNode = astEnumerator.Current;
                if (currentNode == null)
                {
                    return;
                }

                astEnumerator.MoveNext();
                var nextAstNode = astEnumerator.Current;

                while (nextAstNode != null)
                {
                    // When both rungs sit inside one line, the next rung's children move into the
                    // current rung and the next rung is removed. The current rung stays in place,
                    // so a third piece on that line merges too. Example: A and B on one line and C
                    // on the next; A absorbs B, then C becomes current.
                    if (this.IsRungNodeGenerateFromSameLine(currentNode, nextAstNode))
                    {
                        this.CopyRungChildern(nextAstNode, currentNode);
                        // The enumerator walks a copy of the collection, so removing the member
                        // here does not disturb it.
                        rungListNode.RemoveMember(nextAstNode as RungAstNode);
                        astEnumerator.MoveNext();
                        nextAstNode = astEnumerator.Current;
                    }
                    else
                    {
                        currentNode = nextAstNode;
                        astEnumerator.MoveNext();
                        nextAstNode = astEnumerator.Current;
                    }

                }

            }
        }

        private void CopyRungChildern(IAstNode nextRung, IAstNode currentRung)
        {
            // Each child is added to the current rung as an InstructionAstNode.
            foreach (var child in nextRung.Children)
            {
                var rungNode = currentRung as RungAstNode;
                if (rungNode != null)
                {
                    rungNode.AddMember(child as InstructionAstNode);
                }
            }
        }

        private bool IsRungNodeGenerateFromSameLine(IAstNode currentRung, IAstNode nextRung)
        {
            // A rung without a start or end offset cannot be placed on a line, so the pair is not
            // merged.
            if (!currentRung.StartOffset.HasValue || !currentRung.EndOffset.HasValue ||
                !nextRung.StartOffset.HasValue || !nextRung.EndOffset.HasValue)
            {
                return false;
            }

            foreach (ITextSnapshotLine line in this.Document.CurrentSnapshot.Lines)
            {
                if (line == null)
                {
                    continue;
                }
                // Both rungs must lie fully within the same line, counting its terminator. Every
                // line is scanned for each pair.
                if (line.StartOffset <= currentRung.StartOffset.Value && line.EndOffsetIncludingLineTerminator >= currentRung.EndOffset.Value)
                {
                    if (line.StartOffset <= nextRung.StartOffset.Value && line.EndOffsetIncludingLineTerminator >= nextRung.EndOffset.Value)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The change type passed to CreateTextChange for branch repairs; its key and description
        /// are fixed strings.
        /// </summary>
        private class TypeA : ITextChangeType
        {
            public string Description
            {
                get
                {
                    return "A des";
                }
            }

            public string Key
            {
                get
                {
                    return "A Key";
                }
            }
        }


        #endregion
    }
}
