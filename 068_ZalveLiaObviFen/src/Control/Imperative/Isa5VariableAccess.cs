namespace ZalveLia.ObviFen.Control.Imperative
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Windows;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Imperative;
	using ZalveLia.ObviFen.Control.Imperative.Fbd;
	using ZalveLia.ObviFen.DeviceManagement;

	/// <summary>
	///   Represents an access to a variable. </summary>
	public class Isa5VariableAccess : AcfVariableAccess, Acf.Core.Authoring.IAcfHelpLinkedPart
	{
		/// <summary>
		/// Owned only when its Parent is this instance; Dispose releases it only in that case.
		/// </summary>
		private IAcfVariable _variable;

		private IAcfValue _logicalValue;
		private IAcfValue _physicalValue;
		private bool _locked;

		/// <summary>
		///   Initializes a new instance of the <see
		///   cref="Isa5VariableAccess"/> class. </summary>
		///
		public Isa5VariableAccess()
		{
		}

		/// <summary>
		///   Initializes a new instance of the <see
		///   cref="Isa5VariableAccess"/> class with the specified
		///   expression. </summary>
		///
		/// <param name="expression">
		///   The expression. </param>
		///
		public Isa5VariableAccess(string expression)
		{
			if (expression == null)
			{
				throw new ArgumentNullException();
			}

			SetReferenceCore(expression);
		}

		/// <summary>
		///   Determines whether the specfied expression can be
		///   assigned to this instance. </summary>
		///
		/// <param name="right">
		///   The expression to assign to this instance. </param>
		///
		/// <returns>
		///   true if the specified expression can be assigned to this
		///   instance; otherwise, false. </returns>
		///
		public override bool CanAssignFrom(IAcfExpression right)
		{
			if (right == null)
			{
				throw new ArgumentNullException("right");
			}

			// Without a type on both sides no rule below can be checked, so the assignment is
			// refused.
			if ((DataType == null) || (right.DataType == null))
			{
				return false;
			}

			// A literal is never a valid assignment target.
			if (IsLiteral())
			{
				return false;
			}

			// A variable access whose statements are all literals is judged by its first
			// statement, so a wrapped literal follows the literal rules below.
			var rightSide = right;
			if ((right is IAcfVariableAccess) && ((IAcfVariableAccess)right).Statements.Any())
			{
				if (((IAcfVariableAccess)right).Statements.All(access => access is IAcfLiteralAccess))
				{
					rightSide = ((IAcfVariableAccess)right).Statements.First();
				}
			}

			if (rightSide is IAcfLiteralAccess)
			{
				// A Real literal may initialize a MulReal target, even though a Real variable may
				// not.
				if ((DataType.StandardDataType == AcfStandardDataType.MulReal)
					&& (rightSide.DataType.StandardDataType == AcfStandardDataType.Real))
				{
					return true;
				}

				return DataType.StandardDataType.IsSameFamily(rightSide.DataType.StandardDataType);
			}

			// An Undefined target accepts any non-literal source.
			if (DataType.StandardDataType == AcfStandardDataType.Undefined)
			{
				return true;
			}

			if (DataType.StandardDataType == AcfStandardDataType.AnyElementary
				&& Isa5ToAcfAssociations.ElementaryDataTypes.ContainsKey(rightSide.DataType.Name.ToUpperInvariant()))
			{
				return true;
			}

			// Widening from MulReal to Real is allowed; the reverse is refused just below.
			if (DataType.StandardDataType == AcfStandardDataType.Real
				&& rightSide.DataType.StandardDataType == AcfStandardDataType.MulReal)
			{
				return true;
			}

			if (DataType.StandardDataType == AcfStandardDataType.MulReal
				&& rightSide.DataType.StandardDataType == AcfStandardDataType.Real)
			{
				return false;
			}

			var result = false;
			// Only input arguments get the relaxed array rules; result stays false otherwise,
			// which also disables the ARRAY[1..1] case.
			var argument = this as IAcfArgument;
			if ((argument != null) && argument.IsInput)
			{
				// The SegmentatedAAMArray feature of the target owning the variable decides
				// whether a one-element array may take an array of another length.
				var target = ((IAcfVariableAccess)argument).Variable.GetThreadElements<IIsa5Target>().FirstOrDefault();
				if (target != null)
				{
					result = target.IsFeatureSupported(Isa5TargetFeatureDefinition.SegmentatedAAMArray);
				}

				// Specific for ARRAY[1..1] OF
				if (DataType.StandardDataType == AcfStandardDataType.Array)
				{
					var dataType = DataType as IAcfArrayType;
					if (dataType != null)
					{
						var isArray1To1 = false;
						if (dataType.ArrayDimensions.Count == 1)
						{
							// True only for a single dimension with bounds 1 and 1 and the feature
							// supported; such an array then accepts an array with any field count.
							isArray1To1 = result &&
									  (dataType.ArrayDimensions[0].Lower == 1) &&
									  (dataType.ArrayDimensions[0].Upper == 1);
						}

						// An array of Elementary accepts an array of any known elementary type
						// with the same field count, or a single known elementary value.
						if (dataType.ElementDataType.StandardDataType == AcfStandardDataType.AnyElementary)
						{
							if (rightSide.DataType.StandardDataType == AcfStandardDataType.Array)
							{
								var rightType = rightSide.DataType as IAcfArrayType;
								if ((rightType != null)
									&& Isa5ToAcfAssociations.ElementaryDataTypes
												  .ContainsKey(rightType.ElementDataType.Name.ToUpperInvariant()))
								{
									if ((dataType is IAcfFieldCollectionProvider)
										 && (rightType is IAcfFieldCollectionProvider))
									{
										var fieldLeft = dataType as IAcfFieldCollectionProvider;
										var fieldRight = rightType as IAcfFieldCollectionProvider;

										return isArray1To1 || (fieldLeft.Fields.Count == fieldRight.Fields.Count);
									}

									return false;
								}

								return false;
							}

							if (Isa5ToAcfAssociations.ElementaryDataTypes
									.ContainsKey(rightSide.DataType.Name.ToUpperInvariant()))
							{
								return true;
							}

							return false;
						}
					}
				}
			}

			// Past the special cases the standard types must match exactly; structures must also
			// be the same type object.
			var isSupported = DataType.StandardDataType == rightSide.DataType.StandardDataType;
			if (isSupported && DataType.StandardDataType == AcfStandardDataType.Structure)
			{
				isSupported = (DataType == rightSide.DataType);
			}

			if (isSupported && DataType.StandardDataType == AcfStandardDataType.Array)
			{
				var left = DataType as IAcfArrayType;
				var rightArray = rightSide.DataType as IAcfArrayType;

				if ((left != null)
					&& (left.ElementDataType != null)
					&& (rightArray != null)
					&& (rightArray.ElementDataType != null))
				{
					var isArray1To1 = false;
					if (left.ArrayDimensions.Count == 1)
					{
						// Same rule as for input arguments: with result false this is always
						// false.
						isArray1To1 = result &&
									  (left.ArrayDimensions[0].Lower == 1) &&
									  (left.ArrayDimensions[0].Upper == 1);
					}

					var stringLeft = left.ElementDataType as IAcfStringType;
					var stringRight = rightArray.ElementDataType as IAcfStringType;

					// String element types count as equal when encoding and length match, even if
					// they are distinct type objects.
					if ((left.ElementDataType.Equals(rightArray.ElementDataType))
							|| (stringLeft != null && stringRight != null
								&& stringLeft.Encoding == stringRight.Encoding
								&& stringLeft.Length == stringRight.Length))
					{
						if ((left is IAcfFieldCollectionProvider)
							 && (rightArray is IAcfFieldCollectionProvider))
						{
							var fieldLeft = left as IAcfFieldCollectionProvider;
							var fieldRight = rightArray as IAcfFieldCollectionProvider;

							// Field counts must match unless the left side is the one-element
							// case.
							if ((isArray1To1 == false) &&
							    (fieldLeft.Fields.Count != fieldRight.Fields.Count))
							{
								isSupported = false;
							}
						}
						else
						{
							isSupported = false;
						}
					}
					else
					{
						isSupported = false;
					}
				}
				else
				{
					isSupported = false;
				}
			}

			return isSupported;
		}

		/// <summary>
		///   Creates the core <see cref="IAcfPart"/> that represents the
		///   contents of this instance. </summary>
		///
		/// <returns>
		///   The initial sub-accesses. </returns>
		///
		protected override IAcfCollection<IAcfExpression> CreateInitialSubAccesses()
		{
			return new Isa5StatementCollection();
		}

		/// <summary>
		///   Free up resources managed by the <see cref="Isa5VariableAccess" /> class.
		/// </summary>
		///
		/// <param name="disposing">
		///   A Boolean that determines whether it is a deterministic finalization. </param>
		///
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((_variable != null) && (_variable.Parent == this))
				{
					Isa5Element.DisposePart(_variable);
				}

				if ((_logicalValue != null) && (_logicalValue.Parent == this))
				{
					Isa5Element.DisposePart(_logicalValue);
				}

				if ((_physicalValue != null) && (_physicalValue.Parent == this))
				{
					Isa5Element.DisposePart(_physicalValue);
				}
			}

			_variable = null;
			_logicalValue = null;
			_physicalValue = null;

			base.Dispose(disposing);
		}

		/// <summary>
		///   Gets the status of this access. </summary>
		///
		/// <returns>
		///   The status of this access. </returns>
		///
		protected override AcfElementStatus GetStatusCore()
		{
			// Accesses inside an expression collection report their own status; others report the
			// status of the resolved variable.
			if ((Variable == null) || (Parent is IAcfExpressionCollectionProvider))
			{
				return base.GetStatusCore();
			}

			return Variable.Status;
		}

		/// <summary>
		///   Updates the references active sub-accesses. </summary>
		///
		/// <param name="symbolsTable">
		///   Accessible symbols. </param>
		///
		/// <param name="expressionText">
		///   The (new) reference. </param>
		///
		protected override void UpdateVariableReference(IAcfSymbolicElementTable symbolsTable, string expressionText)
		{
			UpdateSubAccesses(symbolsTable, expressionText);

			// No sub-accesses means a plain name: look it up directly.
			if (Statements.Any() == false)
			{
				if (Parent is IAcfArgument && Parent.Parent is Isa5FBDDistributedPouCall)
				{
					var pouCall = Parent.Parent as Isa5FBDDistributedPouCall;

					// For an argument of a distributed POU call the name is tried first under the
					// program, then under the resource, e.g. "Prog.x" then "Res.x".
					string name = String.Format("{0}.{1}", pouCall.ProgramProjectQualifiedName, expressionText);
					Variable = symbolsTable.Find<IAcfVariable>(name);

					if (Variable == null)
					{
						name = String.Format("{0}.{1}", pouCall.ResourceProjectQualifiedName, expressionText);
						Variable = symbolsTable.Find<IAcfVariable>(name);
					}
				}
				else
				{
					Variable = symbolsTable.Find<IAcfVariable>(expressionText);
				}

				return;
			}

			// Literals resolve to no variable.
			if (IsLiteral())
			{
				Variable = null;
				return;
			}

			foreach (var access in Statements)
			{
				access.UpdateReferences(symbolsTable);
			}

			// A path such as a.b.c resolves to the variable of its last segment.
			Variable = ((IAcfVariableAccess)Statements.Last()).Variable;
		}

		/// <summary>
		///   Gets the expression id. </summary>
		///
		/// <remarks>
		///   This id must be unique in the parent POU. </remarks>
		///
		public virtual IAcfId ExpressionId
		{
			get { return null; }
		}

		/// <summary>
		///   Creates the factory of this instance. </summary>
		///
		/// <returns>
		///   The factory or null. </returns>
		///
		protected override IAcfPartFactory CreateFactoryCore()
		{
			return Isa5VariableAccessFactory.Singleton;
		}

		/// <summary>
		///   Gets the value of this access. </summary>
		///
		/// <returns>
		///   The value of this access. </returns>
		///
		protected override IAcfValue GetValueCore()
		{
			// Non-literal accesses return the logical value; only literals use the base value.
			if (!IsLiteral())
			{
				return GetLogicalValueCore();
			}

			return base.GetValueCore();
		}

		/// <summary>
		///   Gets the variable of this access. </summary>
		///
		/// <returns>
		///   The variable of this access. </returns>
		///
		protected override IAcfVariable GetVariableCore()
		{
			return _variable;
		}

		/// <summary>
		///   Sets the variable of this access. </summary>
		///
		/// <param name="variable">
		///   The The variable of this access. </param>
		///
		protected override void SetVariableCore(IAcfVariable variable)
		{
			_variable = variable;
		}

		/// <summary>
		///   Gets the logical value of this instance. </summary>
		///
		/// <returns>
		///   The logical value of this instance. </returns>
		///
		protected override sealed IAcfValue GetLogicalValueReal()
		{
			return _logicalValue;
		}

		/// <summary>
		///   Gets the logical value of this access. </summary>
		///
		/// <returns>
		///   The logical value of this access. </returns>
		///
		protected override IAcfValue GetLogicalValueCore()
		{
			return _logicalValue;
		}

		/// <summary>
		///   Sets the logical value of this access. </summary>
		///
		/// <param name="value">
		///   The logical value of this access. </param>
		///
		protected override void SetLogicalValueCore(IAcfValue value)
		{
			_logicalValue = value;
		}

		/// <summary>
		///   Gets the physical value of this access. </summary>
		///
		/// <returns>
		///   The physical value of this access. </returns>
		///
		protected override IAcfValue GetPhysicalValueCore()
		{
			return _physicalValue;
		}

		/// <summary>
		///   Sets the physical value of this access. </summary>
		///
		/// <param name="value">
		///   The physical value of this access. </param>
		///
		protected override void SetPhysicalValueCore(IAcfValue value)
		{
			_physicalValue = value;
		}

		/// <summary>
		///   Gets the locked state of this access. </summary>
		///
		/// <returns>
		///   The locked state of this access. </returns>
		///
		protected override bool GetLockedCore()
		{
			return _locked;
		}

		/// <summary>
		///   Sets the locked state of this access. </summary>
		///
		/// <param name="value">
		///   The locked state of this access. </param>
		///
		protected override void SetLockedCore(bool value)
		{
			_locked = value;
		}

		/// <summary>
		///   Gets the literal value of this access. </summary>
		///
		/// <remarks>
		///   This member is only valid if the expression is literal. </remarks>
		///
		/// <returns>
		///   The literal value of this access. </returns>
		///
		protected override IAcfValue GetLiteralValueCore()
		{
			IAcfValue literalValue = null;
			if (IsLiteral())
			{
				try
				{
					// Single throws unless there is exactly one statement; zero or several yield
					// null.
					literalValue = Statements.Single().Value;
				}
				catch (InvalidOperationException)
				{
					literalValue = null;
				}
			}

			return literalValue;
		}

		/// <summary>
		///   Sets the literal value of this access. </summary>
		///
		/// <remarks>
		///   This member is only valid if the expression is literal. </remarks>
		///
		/// <param name="literalValue">
		///   The literal value of this access. </param>
		///
		protected override void SetLiteralValueCore(IAcfValue literalValue)
		{
			// Literal values come only from parsing the reference text.
			throw new NotSupportedException();
		}

		/// <summary>
		///   Creates the id of the part. </summary>
		///
		/// <returns>
		///   The id. </returns>
		///
		protected override AcfPersistId CreateIdCore()
		{
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}

		/// <summary>
		///   Updates the references active sub-accesses. </summary>
		///
		/// <param name="symbolsTable">
		///   Accessible symbols. </param>
		///
		/// <param name="expressionText">
		///   The (new) reference. </param>
		///
		protected virtual void UpdateSubAccesses(IAcfSymbolicElementTable symbolsTable, string expressionText)
		{
			// An empty reference clears the sub-accesses instead of being parsed.
			if (expressionText == string.Empty)
			{
				ResetSubAccesses();
				return;
			}

			Isa5ExpressionParser parser = (Isa5ExpressionParser)CreatePart(typeof(Isa5ExpressionParser));
			// The parser is created as a child part, so it is initialized before use.
			PostInitializeChild(parser);
			IAcfElementAccess expression = parser.ParsePrimaryExpression(symbolsTable, expressionText);
			if (expression is IAcfLiteralAccess)
			{
				// Runs before the sub-accesses are rebuilt, so the reference text is normalized
				// first.
				ReformatDecimalReference(expressionText);
				ResetSubAccesses();

				Statements.Add(expression);
			}
			else
			{
				ResetSubAccesses();

				// Anything other than a literal or variable access leaves the access with no
				// sub-accesses.
				if (!(expression is IAcfVariableAccess))
				{
					return;
				}

				IAcfVariableAccess variable = (IAcfVariableAccess)expression;
				if (variable.Statements.Any())
				{
					Statements.AddRange(variable.Statements);
				}
			}
		}

		/// <summary>
		/// Normalizes decimal text to a leading and trailing digit around the point, e.g. ".5"
		/// -&gt; "0.5", "5." -&gt; "5.0", "2E3" -&gt; "2.0E3", "-.5e2" -&gt; "-0.5E2".
		/// </summary>
		private void ReformatDecimalReference(string expressionText)
		{
			if ((expressionText.Length > 0) && Isa5LiteralParser.REG_NUMERIC.IsMatch(expressionText))
			{
				var match = Isa5LiteralParser.REG_NUMERIC.Match(expressionText);
				var mantissa = match.Groups["Mantissa"].Value;
				var signSymbol = string.Empty;
				if (mantissa.StartsWith("+") || mantissa.StartsWith("-"))
				{
					signSymbol = mantissa[0].ToString();
					mantissa = mantissa.Substring(1);
				}

				string exponent = null;
				if (match.Groups["Exponent"].Success)
				{
					exponent = match.Groups["Exponent"].Value;
				}

				// Capacity leaves room for the few characters added.
				var builder = new System.Text.StringBuilder(expressionText.Length + 5);
				if (!string.IsNullOrEmpty(exponent))
				{
					if (mantissa.IndexOf(".") >= 0)
					{
						if (mantissa.EndsWith("."))
						{
							builder.AppendFormat("{0}{1}0E{2}", signSymbol, mantissa, exponent);
						}
						else if (mantissa.StartsWith("."))
						{
							builder.AppendFormat("{0}0{1}E{2}", signSymbol, mantissa, exponent);
						}
						else
						{
							builder.AppendFormat("{0}{1}E{2}", signSymbol, mantissa, exponent);
						}
					}
					else
					{
						builder.AppendFormat("{0}{1}.0E{2}", signSymbol, mantissa, exponent);
					}
				}
				else if (mantissa.EndsWith("."))
				{
					builder.AppendFormat("{0}{1}0", signSymbol, mantissa);
				}
				else if (mantissa.StartsWith("."))
				{
					builder.AppendFormat("{0}0{1}", signSymbol, mantissa);
				}
				else
				{
					builder.AppendFormat("{0}{1}", signSymbol, mantissa);
				}

				// Reference is only written when the text differs apart from case, so equal text
				// causes no assignment.
				if (!Reference.Equals(builder.ToString(), StringComparison.InvariantCultureIgnoreCase))
				{
					Reference = builder.ToString();
				}
			}
		}

		/// <summary>
		///   Gets the theorical help link URI of the part. </summary>
		///
		public string HelpLink
		{
			[DebuggerStepThrough]
			get
			{
				// Without a help link provider service the link is an empty string, never null.
				var provider = (Acf.Core.Authoring.IAcfHelpLinkProvider)GetService(typeof(Acf.Core.Authoring.IAcfHelpLinkProvider));
				if (provider == null)
				{
					return string.Empty;
				}

				string retVal = provider.GetHelpLink(GetType(), null).HelpLink;

				return retVal ?? string.Empty;
			}
		}

		/// <summary>
		///   Gets the type of help link format provided by the part. </summary>
		///
		public Acf.Core.Authoring.AcfHelpLinkFormat HelpLinkFormat
		{
			[DebuggerStepThrough]
			get
			{
				return Acf.Core.Authoring.AcfHelpLinkFormat.Topic;
			}
		}
	}
}
