using System.Collections.Generic;
using Microsoft.Build.Framework;
using System;
using System.Windows;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.Mapping;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// Translated Rung statistics
    /// </summary>
    internal class Rung : LdElementForCoordinate
    {
        /*****************************************
                        ATTRIBUTS 
        /****************************************/

        #region Attributs

        /// <summary>
        /// Ladder elements list
        /// </summary>
        private readonly IList<LdElement> _ladderElements = new List<LdElement>();


        /// <summary>
        /// Next coordinate for the LdElement
        /// </summary>
        private Point _nextCoordinate;

        /// <summary>
        /// rung Comment
        /// </summary>
        private string _rungComment;

        #endregion

        /*****************************************
                       CONSTRUCTORS 
        /****************************************/

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rungMapped">rung mapper the programName</param>
        /// <param name="rungCoordXy">rung absolute coordinate</param>
        public Rung(RungMapped rungMapped, Point rungCoordXy)
        {

            // CoordXY must be set before the comment is prepared, because a truncation message
            // reports this position.
            CoordXY = rungCoordXy;
            PrepareRungComment(rungMapped);
            _nextCoordinate = new Point();

            foreach (InstructionMapped instructionTranslated in rungMapped.InstructionsTranslated)
            {
                var element = new LdElement(
                    this,
                    instructionTranslated.CcwOptCode,
                    instructionTranslated.Identifier,
                    instructionTranslated.InstanceName,
                    instructionTranslated.Arguments,
                    instructionTranslated.IncludeCoordinate,
                    instructionTranslated.MessagesStorage);

                _ladderElements.Add(element);
            }

            // Coordinates are computed only after every element has been added, since branch sizes
            // depend on the elements that follow.
            ComputeCoordinates();

            // Messages are reported after layout so that each element's coordinates are known by
            // then.
            ReportMessages();
        }

        #endregion

        /*****************************************
                       METHODS
        /****************************************/

        #region Methods

        /// <summary>
        /// Prepare the Rung comment to be inserted in the STF file
        /// </summary>
        /// <param name="rungMapped">Rung to be prepare</param>
        private void PrepareRungComment(RungMapped rungMapped)
        {
            _rungComment = rungMapped.Comment.Title + (string.IsNullOrEmpty(rungMapped.Comment.Title) ? string.Empty : "\n") + rungMapped.Comment.Description;
            // The comment is wrapped in "(*" and "*)" in the STF output, so inner comment markers
            // are broken up to keep the comment from closing early.
            _rungComment = _rungComment.Replace("(*", "( ");
            _rungComment = _rungComment.Replace("*)", " )");

            //replace the medium and extended dash with a minus sign
            _rungComment = _rungComment.Replace('–', '-');
            _rungComment = _rungComment.Replace('—', '-');

            // Cut comments longer than 255
            if (_rungComment.Length > 255)
            {
                // The message carries the limit and the part that is cut off; truncation happens
                // only after it is reported.
                string message = string.Format(ConversionReportResource.RungCommentTruncated, 255, _rungComment.Substring(255));
                var filePath = Ladder.GetStfFilenameFromSelection();
                // X is passed as the line and Y as the column; both are raised to 1 when they are
                // 0.
                var lineNumber = Convert.ToInt32(CoordXY.X);
                var columnNumber = Convert.ToInt32(CoordXY.Y);

                // the following checks are required to prevent VS to hook compilation process on error
                if (columnNumber == 0)
                    columnNumber = 1;
                if (lineNumber == 0)
                    lineNumber = 1;

                Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, filePath, columnNumber, lineNumber, 0, 0, message, null, ConversionReportResource.RungCommentTruncated, MessageImportance.Normal));

                _rungComment = _rungComment.Substring(0, 255);
            }
        }

        /// <summary>
        /// Translate ladder element to STF format 
        /// </summary>
        /// <returns> translated string content of all rungs ladder</returns>
        public string ConvertToStf()
        {
            // Elements are separated by single spaces, and three newlines end the rung before the
            // next one.
            string out4Stf = "(*" + _rungComment + "*)" + "\n\n";
            var ldElements = new List<string>();
            foreach (LdElement ldElement in _ladderElements)
                ldElements.Add(ldElement.ToString());
            out4Stf += string.Join(" ", ldElements);
            out4Stf += "\n\n\n";

            return out4Stf;
        }

        /// <summary>
        /// Report the rung conversion messages
        /// </summary>
        private void ReportMessages()
        {
            foreach (LdElement ldElement in _ladderElements)
                ldElement.ReportMessages();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Compute the absolute and relative coordinates for all elements in the rung
        /// </summary>
        private void ComputeCoordinates()
        {
            var stack = new StackLd();

            // In LD editor, the rung has always an instruction starting
            // the branch.
            // But here, absolute coordinates of the rung are used to begin
            BranchForCoordinate currentBranchCoordinate = new RungForCoordinate(CoordXY);

            foreach (LdElement ldElement in _ladderElements)
            {
                // The branch is switched before the element is added, so a BST, NXB or BND element
                // is placed in the branch that it opens or closes.
                currentBranchCoordinate = BranchProcessing(ldElement, stack, currentBranchCoordinate);
                currentBranchCoordinate.Add(ldElement);
                // Remembered because the next BST or NXB begins at the position where the previous
                // element ended.
                _nextCoordinate = new Point(currentBranchCoordinate.NextCoordXY.X, currentBranchCoordinate.NextCoordXY.Y);

                ComputeCurrentRungSize(currentBranchCoordinate);
            }

            EndOfRungBranchProcessing(stack);
        }

        /// <summary>
        /// Compute the Rung Size
        /// </summary>
        /// <param name="currentBranchCoordinate">Current branch to use</param>
        private void ComputeCurrentRungSize(ILdElementForCoordinate currentBranchCoordinate)
        {
            // The rung only grows: each branch's far edge is compared with the current size, and
            // the size is replaced only when it is exceeded.
            double x = Math.Max(Dimension.X, currentBranchCoordinate.CoordXY.X + currentBranchCoordinate.Dimension.X);
            double y = Math.Max(Dimension.Y, currentBranchCoordinate.CoordXY.Y + currentBranchCoordinate.Dimension.Y);

            if (x > Dimension.X || y > Dimension.Y)
                Dimension = new Point(x, y);
        }

        /// <summary>
        /// process the elements associated to a branch operators like BST, NXB, BND
        /// </summary>
        /// <param name="ldElement">Current LD element to be processed</param>
        /// <param name="stack">Stack used to keep the Simple imbrication level</param>
        /// <param name="currentBranchForCoordinate">Branch associated with by the stack</param>
        /// <returns>Processed branch</returns>
        private BranchForCoordinate BranchProcessing(ILdElementForCoordinate ldElement, StackLd stack, BranchForCoordinate currentBranchForCoordinate)
        {
            // SOR pushes the rung-level branch as the bottom of the stack; BST and NXB Peek at the
            // stack, so a BST or NXB before any SOR would fail on an empty stack.
            if ("SOR".Equals(ldElement.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                stack.Push(new StackItem(currentBranchForCoordinate, ldElement));
            }

            if ("BST".Equals(ldElement.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                // Change coordinate for ldElement to its branch
                StackItem latest = stack.Peek();
                // The enclosing branch widens by the width reached so far and keeps the larger
                // height before the new sub-branch begins.
                latest.BranchForCoordinate.Dimension = new Point(
                    latest.BranchForCoordinate.Dimension.X + currentBranchForCoordinate.Dimension.X,
                    Math.Max(latest.BranchForCoordinate.Dimension.Y, currentBranchForCoordinate.Dimension.Y));

                // It is necessary to change the current branch to next LD element
                // uses the precedent the next coordinate y (end of sub branch) as start for this LD element
                currentBranchForCoordinate = new BranchForCoordinate(_nextCoordinate);
                stack.Push(new StackItem(currentBranchForCoordinate, ldElement));
            }

            if ("NXB".Equals(ldElement.Name, StringComparison.InvariantCultureIgnoreCase))
            {

                // Change coordinate for ldElement to its branch
                StackItem latest = stack.Peek();
                // The parallel leg starts at the X of the opening BST or NXB, one row below the
                // tallest leg so far, and pushes its own entry to be unwound by BND.
                latest.BranchForCoordinate.NextCoordXY = new Point(currentBranchForCoordinate.NextCoordXY.X, currentBranchForCoordinate.NextCoordXY.Y);
                latest.BranchForCoordinate.Dimension = new Point(
                    latest.BranchForCoordinate.Dimension.X,
                    Math.Max(latest.BranchForCoordinate.Dimension.Y, currentBranchForCoordinate.Dimension.Y));

                // It is necessary to change the current branch now
                currentBranchForCoordinate = new BranchForCoordinate(new Point(latest.LdElement.CoordXY.X, _nextCoordinate.Y + Math.Max(latest.BranchForCoordinate.Dimension.Y, currentBranchForCoordinate.Dimension.Y)));

                stack.Push(new StackItem(currentBranchForCoordinate, ldElement));
            }

            // Pops until the matching BST, collecting the widest width, the largest end X and the
            // total height; legs on the same row take the larger height, and legs on different
            // rows add their heights.
            if ("BND".Equals(ldElement.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                // Closing the branch, set size and coordinate
                double height = currentBranchForCoordinate.Dimension.Y;
                double width = currentBranchForCoordinate.Dimension.X;
                double length = currentBranchForCoordinate.NextCoordXY.X;
                StackItem item;
                do
                {
                    item = stack.Pop();

                    // if it is not the simple branch operator
                    if (!currentBranchForCoordinate.CoordXY.Equals(item.BranchForCoordinate.CoordXY))
                    {
                        if (currentBranchForCoordinate.CoordXY.Y == item.BranchForCoordinate.CoordXY.Y)
                        {
                            // precedent branch occurs simultaneously with the new branch found
                            height = Math.Max(currentBranchForCoordinate.Dimension.Y, item.BranchForCoordinate.Dimension.Y);
                        }
                        else
                        {
                            // branch occurs in different coordinate, height is the sum
                            height += item.BranchForCoordinate.Dimension.Y;
                        }
                        currentBranchForCoordinate = item.BranchForCoordinate;
                        width = Math.Max(width, currentBranchForCoordinate.Dimension.X);
                        length = Math.Max(length, currentBranchForCoordinate.NextCoordXY.X);
                    }
                    else
                    {
                        currentBranchForCoordinate = item.BranchForCoordinate;
                    }
                } while (!"BST".Equals(item.LdElement.Name, StringComparison.InvariantCultureIgnoreCase));

                // The parent branch takes the merged size and never moves its next X back to the
                // left.
                currentBranchForCoordinate.Dimension = new Point(width, height);
                if (currentBranchForCoordinate.NextCoordXY.X < length)
                {
                    currentBranchForCoordinate.NextCoordXY = new Point(length, currentBranchForCoordinate.NextCoordXY.Y);
                }
            }

            return currentBranchForCoordinate;
        }

        /// <summary>
        /// Process the end of rung without using the stack.
        /// </summary>
        /// <param name="stack">StackLd used</param>
        private static void EndOfRungBranchProcessing(StackLd stack)
        {
            stack.Pop();
        }

        #endregion
    }
}
