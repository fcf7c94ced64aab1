namespace ZalveLia.Workbench.GridUtilities.GridOptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Acf.Control;
    using Aam.Dictionary;

    /// <summary>
    /// This class represent a tree of Filter Expressions and Filter Groups, it is a complete tree structure for solving complex filter expressions
    /// </summary>
    public class WbGridFilterTree: IWbGridFilterTree
    {
        #region Public Members
        /// <summary>
        /// Gets or sets the root animation view filter expression.
        /// </summary>
        /// <value>
        /// The root animation view filter expression.
        /// </value>
        public IWbGridFilterExpression RootExpression { get; set; }

        /// <summary>
        /// Gets the filter tree translated with the default settings.
        /// </summary>
        public string Reference
        {
            get
            {
                // Rebuilt on every read, so the text always reflects the current tree.
                return TranslateExpression();
            }
        }

        /// <summary>
        /// Tells whether the tree holds at least one filter expression.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The exact type check counts only plain expressions, not groups, so a tree
                // holding only empty groups is reported as not valid.
                var firstWbEmptyFilter = GetExpressionList().FirstOrDefault(expression => expression.GetType() == typeof(WbGridFilterExpression));
                return firstWbEmptyFilter != null;
            }
        }

        /// <summary>
        /// Adds the new filter expression.
        /// </summary>
        /// <param name="groupUnifier">The group unifier.</param>
        /// <param name="field">The filter field name.</param>
        /// <param name="filterOperator">The filter operator.</param>
        /// <param name="value">The value.</param>
        /// <param name="parentGroup">The parent filter group where this expression will, by default null if the parent group is set to root expression.</param>
        /// <returns>IWbGridFilterExpression.</returns>
        public IWbGridFilterExpression AddNewExpression(WbGridFilterUnifier groupUnifier, string field, WbGridFilterOperator filterOperator, object value, IWbGridFilterGroup parentGroup = null)
        {
            var filterExpression = new WbGridFilterExpression
            {
                Field = field,
                Value = value,
                Operator = filterOperator,
                Parent = parentGroup
            };

            // Without a parent group the new expression replaces RootExpression, dropping any tree
            // built so far.
            if (parentGroup != null)
            {
                // If we have the parent group as argument, this mean that we are deling  wiith nested expression, 
                // Then we need to add the new expression in the belonging parent group Children list.
                var lastWbFilterExpression = parentGroup.Children.LastOrDefault();
                // The first child of a group has no left neighbour, so it keeps its default left
                // unifier and is not chained.
                if (lastWbFilterExpression != null)
                {
                    filterExpression.LeftHandUnifier = groupUnifier;
                    filterExpression.LeftHandExpression = lastWbFilterExpression;
                    lastWbFilterExpression.RightHandExpression = filterExpression;
                    lastWbFilterExpression.RightHandUnifier = groupUnifier;
                }

                // Added after linking so LastOrDefault above still returned the previous sibling
                // rather than this expression.
                parentGroup.Children.Add(filterExpression);
            }
            else
            {
                // This mean that we are dealing with simple filter expression, then we need to set it as the root filter expression.
                RootExpression = filterExpression;
            }

            return filterExpression;
        }

        /// <summary>
        /// Adds the new group of expressions.
        /// </summary>
        /// <param name="parentGroup">The parent group.</param>
        /// <param name="groupUnifier">The group unifier, by default none if the filter group is not defined as parent (root filter group.</param>
        /// <returns>IWbGridFilterGroup.</returns>
        public IWbGridFilterGroup AddNewGroup(IWbGridFilterGroup parentGroup = null, WbGridFilterUnifier groupUnifier = WbGridFilterUnifier.None)
        {
            //create the new group of filter expressions
            var newGroup = new WbGridFilterGroup();

            //Get parent group from filter
            if (parentGroup != null)
            {
                //get the last expression in the filter group
                var lastWbFilterExpression = parentGroup.Children.LastOrDefault();

                //set the belonging parent group to the new created filter group.
                newGroup.Parent = parentGroup;

                //link the last filter expression to the new created filter group in the left hand filter expression
                newGroup.LeftHandExpression = lastWbFilterExpression;
                
                // A group added as the first child of its parent has no left neighbour, so its
                // left unifier is left at its default even when one is passed.
                if (lastWbFilterExpression != null)
                {
                    newGroup.LeftHandUnifier = groupUnifier;

                    //link the right hand filter expression reference to the group filter
                    lastWbFilterExpression.RightHandUnifier = groupUnifier;
                    lastWbFilterExpression.RightHandExpression = newGroup;
                }

                //add the new group of expressions in the Children tree
                parentGroup.Children.Add(newGroup);
            }
            else
            {
                // As with expressions, a group added without a parent replaces the whole tree.
                RootExpression = newGroup;
            }

            return newGroup;
        }

        /// <summary>
        /// Removes the animation view filter expression from collection if exist.
        /// </summary>
        /// <param name="expression">The expression.</param>
        public void RemoveExpression(IWbGridFilterExpression expression)
        {
            if (expression != null)
            {
                //dealing with a nested expression
                if ((expression.Parent != null) && expression.Parent.Children.Any())
                {
                    //Remove expression and reorder the operator unifiers and expression
                    //again
                    var filterExpressions = expression.Parent.Children;
                    // Neighbour links are repaired after removal, using the removed expression's
                    // own left and right references, which it still holds.
                    filterExpressions.Remove(expression);

                    if (expression.LeftHandExpression != null)
                    {
                        if (expression.RightHandExpression != null)
                        {
                            //Move the right part unifier to the left expression
                            //so we can link them again and give the correct structure 
                            //to the filter
                            LinkExpressions(expression.LeftHandExpression, expression.RightHandExpression);
                        }
                        else
                        {
                            //Move the left unifier to the right expression
                            //so we can bind correctly the new last expression on 
                            //the clause.
                            ResetLeftHandExpression(expression.LeftHandExpression);
                        }
                    }
                    else
                    {
                        // Removing the first child makes the next sibling the new first, so its
                        // left link and unifier are cleared.
                        if (expression.RightHandExpression != null)
                        {
                            //Move the right part unifier to the left expression
                            //so we can link them again and give the correct structure 
                            //to the filter
                            ResetRightHandExpression(expression.RightHandExpression);
                        }
                    }
                }
                else
                {
                    //Some how this is the root node, then just remove it
                    if (expression.IsRootExpression)
                    {
                        // A node with no parent is removed only when it is the root; anything else
                        // without a parent is left untouched.
                        RootExpression = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the filter as when a list of values that is WbGridFilterExpression and the matching 
        /// Grouping expressions, this can be used for walking the expression as a flat list
        /// </summary>
        /// <returns>A list of filter expressions.</returns>
        public IEnumerable<IWbGridFilterExpression> GetExpressionList()
        {
            // Actualize the filter expression and return the list.
            return RootExpression == null ? Enumerable.Empty<WbGridFilterExpression>() : GetExpressionList(RootExpression);
        }

        /// <summary>
        /// Gets the filter as when a list of values that is WbGridFilterExpression and the matching 
        /// Grouping expressions, this can be used for walking the expression as a flat list
        /// </summary>
        /// <param name="expression">The initial filter expression, root filter in most of the cases.</param>
        /// <returns>A list of filter expressions.</returns>
        public IEnumerable<IWbGridFilterExpression> GetExpressionList(IWbGridFilterExpression expression)
        {
            if (expression == null)
            {
                yield break;
            }

            // The root is yielded only when the walk starts at RootExpression; nested calls start
            // at a child group that was already yielded by its parent loop, so it is not repeated
            // here.
            if (ReferenceEquals(expression, RootExpression))
            {
                yield return RootExpression;
            }

            // A plain root expression yields just itself; only groups contribute children. The
            // order is depth first: a group comes before everything nested inside it, which
            // TranslateExpression relies on to open a bracket before the group's contents.
            if (expression is WbGridFilterGroup)
            {
                // if we are evaluating a group expression, we need to get all inner child expressions
                foreach (var wbGridFilterExpression in ((WbGridFilterGroup) expression).Children)
                {
                    yield return wbGridFilterExpression;

                    if (wbGridFilterExpression is WbGridFilterGroup)
                    {
                        // Recursing on a child group never re-yields that group, because
                        // ReferenceEquals against RootExpression is false for any non-root node.
                        foreach (var wbGridFilterExpressionNested in GetExpressionList(wbGridFilterExpression))
                        {
                            yield return wbGridFilterExpressionNested;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Translate the filter tree to a simple reference that can be used in Aam Dictionary programming
        /// </summary>
        /// <returns>System.String that represent all filter tree and filter expressions.</returns>
        public string TranslateExpression(
            bool isStartsWithEndsWithWildcard = false,
            Dictionary<WbGridFilterOperator, string> gridFilterOperatorAdaptor = null,
            Dictionary<WbGridFilterUnifier, string> gridFilterUnifierAdaptor = null,
            string referenceWildCard = null, 
            string referenceUnifierFormat = null, 
            string referenceOpenGroupExpression = null, 
            string referenceCloseGroupExpression = null, 
            string referenceExpressionFormat = null)
        {
            //if the filters aren't overridden then use the default behavior.
            gridFilterOperatorAdaptor = gridFilterOperatorAdaptor ?? new Dictionary<WbGridFilterOperator, string>
            {
                {WbGridFilterOperator.Equal, WbGridFilterOperator.Equal.ToString()},
                {WbGridFilterOperator.NotEqual, WbGridFilterOperator.NotEqual.ToString()},
                {WbGridFilterOperator.BeginsWith, WbGridFilterOperator.BeginsWith.ToString()},
                {WbGridFilterOperator.EndsWith, WbGridFilterOperator.EndsWith.ToString()},
                {WbGridFilterOperator.GreaterThan, WbGridFilterOperator.GreaterThan.ToString()},
                {WbGridFilterOperator.LessThan, WbGridFilterOperator.LessThan.ToString()},
                {WbGridFilterOperator.GreaterThanOrEqual, WbGridFilterOperator.GreaterThanOrEqual.ToString()},
                {WbGridFilterOperator.LessThanOrEqual, WbGridFilterOperator.LessThanOrEqual.ToString()},
                {WbGridFilterOperator.Between, WbGridFilterOperator.Between.ToString()},
                {WbGridFilterOperator.Like, WbGridFilterOperator.Like.ToString()},
                {WbGridFilterOperator.None, WbGridFilterOperator.None.ToString()}
            };

            gridFilterUnifierAdaptor = gridFilterUnifierAdaptor ?? new Dictionary<WbGridFilterUnifier, string>
            {
                {WbGridFilterUnifier.None, WbGridFilterUnifier.None.ToString()},
                {WbGridFilterUnifier.And, WbGridFilterUnifier.And.ToString()},
                {WbGridFilterUnifier.Or, WbGridFilterUnifier.Or.ToString()}
            };

            referenceWildCard = referenceWildCard ?? REFERENCE_WILDCARD;
            referenceUnifierFormat = referenceUnifierFormat ?? REFERENCE_UNIFIER_FORMAT;
            referenceOpenGroupExpression = referenceOpenGroupExpression ?? REFERENCE_OPEN_COMMA;
            referenceCloseGroupExpression = referenceCloseGroupExpression ?? REFERENCE_CLOSE_COMMA;
            referenceExpressionFormat = referenceExpressionFormat ?? REFERENCE_EXPRESSION_FORMAT;
            
            var reference = string.Empty;

            //Generate the filter: Fault Variable = [F01 TestFaultVariable.Fault] And Sensor Variable = [F01 TestSensorVariable.Sensor] Or Control Variable= [F01 TestControlVariable.Control]
            if (RootExpression != null)
            {
                //Get the list of expressions
                foreach (var filterExpression in GetExpressionList())
                {
                    if (filterExpression is WbGridFilterGroup)
                    {
                        //We need to display the unify part, before open the command
                        reference += filterExpression.LeftHandUnifier != WbGridFilterUnifier.None ? string.Format(referenceUnifierFormat, gridFilterUnifierAdaptor[filterExpression.LeftHandUnifier]) + referenceOpenGroupExpression : referenceOpenGroupExpression;
                    }
                    else
                    {
                        //Display the unify part first, and the expression part on the next step
                        if (filterExpression.LeftHandUnifier != WbGridFilterUnifier.None)
                        {
                            // The unifier is written before the opening bracket, so a second
                            // expression joined by And reads " And (F=[..] .. V=[..])".
                            reference += string.Format(referenceUnifierFormat, gridFilterUnifierAdaptor[filterExpression.LeftHandUnifier]);
                        }

                        reference += referenceOpenGroupExpression;

                        //In the case that we need the unify part, Show Or or And, if its the root expression, we may not show this part
                        reference += string.Format(referenceExpressionFormat, filterExpression.Field,
                            gridFilterOperatorAdaptor[filterExpression.Operator], isStartsWithEndsWithWildcard ? (filterExpression.Operator == WbGridFilterOperator.EndsWith ? referenceWildCard + filterExpression.Value : (filterExpression.Operator == WbGridFilterOperator.BeginsWith ? filterExpression.Value + referenceWildCard : filterExpression.Value)) : filterExpression.Value);

                        var innerMostExpression = filterExpression;
                        // Closes one extra bracket for each enclosing group this expression ends,
                        // climbing through parents while each is the last of its own parent, so
                        // nested groups that end together all close here.
                        while (innerMostExpression != null && innerMostExpression.IsLastParentGroupExpression)
                        {
                            reference += referenceCloseGroupExpression;
                            innerMostExpression = innerMostExpression.Parent;
                        }

                        // This closes the bracket opened for the expression itself; group brackets
                        // are closed only by the loop above.
                        reference += referenceCloseGroupExpression;
                    }
                }
            }

            return reference;
        }

        /// <summary>
        /// Gets a animation view filter expression from index.
        /// </summary>
        /// <param name="expressionIndex">Index of the expression.</param>
        /// <returns>A filter expression from position match.</returns>
        public IWbGridFilterExpression FindFilterExpression(int expressionIndex)
        {
            var index = 0;

            foreach (var filterExpression in GetExpressionList())
            {
                //try to find a filter expression only.
                if (filterExpression.GetType() == typeof (WbGridFilterExpression))
                {
                    // The index counts plain expressions only, in depth-first order, so groups do
                    // not shift the numbering; an out-of-range index returns null.
                    if (index.Equals(expressionIndex))
                    {
                        return filterExpression;
                    }
                    
                    index++;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the filter group from index.
        /// </summary>
        /// <param name="groupIndex">Index of the group requested.</param>
        /// <returns>The animation view filter group.</returns>
        public IWbGridFilterGroup FindFilterGroup(int groupIndex)
        {
            var index = 0;

            foreach (var filterExpression in GetExpressionList())
            {
                //try to find a filter group only.
                if (filterExpression.GetType() == typeof(WbGridFilterGroup))
                {
                    // Groups are numbered separately from expressions, in the same depth-first
                    // order.
                    if (index.Equals(groupIndex))
                    {
                        return filterExpression as IWbGridFilterGroup;
                    }

                    index++;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the filter and make it reusable.
        /// </summary>
        public void ClearFilterTree()
        {
            RootExpression = null;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Links the left and right hand expressions
        /// </summary>
        /// <param name="leftExpression">The left hand expression.</param>
        /// <param name="rightExpression">The right hand expression.</param>
        private void LinkExpressions(IWbGridFilterExpression leftExpression, IWbGridFilterExpression rightExpression)
        {
            //if the resources are valid continue as expected.
            if ((leftExpression != null) && (rightExpression != null) && ReferenceEquals(leftExpression.Parent, rightExpression.Parent))
            {
                leftExpression.RightHandExpression = rightExpression;
                rightExpression.LeftHandExpression = leftExpression;
            }
        }

        /// <summary>
        /// Resets the left hand expression.
        /// </summary>
        /// <param name="leftExpression">The left expression.</param>
        private void ResetLeftHandExpression(IWbGridFilterExpression leftExpression)
        {
            if (leftExpression != null)
            {
                leftExpression.RightHandExpression = null;
                leftExpression.RightHandUnifier = WbGridFilterUnifier.None;
            }
        }

        /// <summary>
        /// Resets the right  hand expression.
        /// </summary>
        /// <param name="rightExpression">The right expression.</param>
        private void ResetRightHandExpression(IWbGridFilterExpression rightExpression)
        {
            if (rightExpression != null)
            {
                rightExpression.LeftHandExpression = null;
                rightExpression.LeftHandUnifier = WbGridFilterUnifier.None;
            }
        }

        #endregion

        #region Public Overrides

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Reference;
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// The reference unifier format string
        /// </summary>
        private const string REFERENCE_UNIFIER_FORMAT = " {0} ";

        /// <summary>
        /// The reference open comma
        /// </summary>
        private const string REFERENCE_OPEN_COMMA = "(";

        /// <summary>
        /// The reference close comma
        /// </summary>
        private const string REFERENCE_CLOSE_COMMA = ")";

        /// <summary>
        /// The reference expression format
        /// </summary>
        private const string REFERENCE_EXPRESSION_FORMAT = "F=[{0}] {1} V=[{2}]";

        /// <summary>
        /// The reference wild card
        /// </summary>
        private const string REFERENCE_WILDCARD = "*";
        #endregion
    }
}
