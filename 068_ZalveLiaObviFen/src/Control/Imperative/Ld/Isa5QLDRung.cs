/*
 * Ladder rung that keeps its own name and comment, normalizes names to ASCII identifier
 * characters, and checks that its statement list ends in an allowed element. FillWithErrorsCore
 * passes the last statement through the isEndingCorrect overloads. A branch must end correctly in
 * every non-empty sub-branch, and a coil, jump or return always ends correctly. A pou call ends
 * correctly only for a function, function block or service interface whose first output argument
 * is ENO, Boolean or Bit. Changes to Documentation are gated by a rights check and raise property
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Control.Imperative.Ld;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	public sealed class Isa5QLDRung : AcfRung, IAcfDocumentedPart, IAcfHelpLinkedPart, IAcfPointProvider, IAcfExpressionIdProvider
	{
		private string _name;
		private string _comment;
		private int _startOfRungYCoord;
		
        public IAcfElement Context { get; private set; }

        public Isa5QLDRung(IAcfElement context)
        {
            _name = string.Empty;
			_comment = string.Empty;
            Context = context;
        }

		#region Overrides

        protected override string GetNameCore()
        {
            return _name;
        }
		
		/// <summary>
		/// Accepts every name without error.
		/// </summary>
		protected override void ValidateNameFormat(string name)
		{
			// nothing
		}

		/// <summary>
		/// Drops spaces, converts to ASCII bytes and keeps only '_', digits and ASCII letters.
		/// Non-ASCII characters become '?' under ASCII encoding and are dropped too. Example: "Rung
		/// 1-ä" gives "Rung1". Null, or a name whose characters are all filtered out, gives an
		/// empty string.
		/// </summary>
		protected override string NormalizeNameFormat(string name)
		{
			string n = name ?? string.Empty;
			n = n.Replace(" ", string.Empty);
			byte[] all = Encoding.ASCII.GetBytes(n.ToCharArray());
	        List<byte> l = new List<byte>();
	        foreach(byte b in all)
	        {
	        	if (b == (byte)'_'
	        	    || (b >= 0x30 && b <= 0x39)
	        	   	|| (b >= 0x41 && b <= 0x5A)
	        		|| (b >= 0x61 && b <= 0x7A))
	        	{
	        		l.Add(b);
	        	}
	        }
	        return new string(Encoding.ASCII.GetChars(l.ToArray()));
		}

        protected override void SetNameCore(string name)
        {
            // Null is stored as an empty string, so GetNameCore never returns null.
            _name = name ?? string.Empty;
        }

        /// <summary>
        /// Gets the rung comment.
        /// </summary>
        private string GetDocumentation()
        {
            return _comment;
        }

        /// <summary>
        /// Sets the rung comment.
        /// This method will <b>not</b> execute when the rights are insufficient.
        /// </summary>
        /// <param name="documentation">The documentation (comment).</param>
        private void SetDocumentation(string documentation)
        {
            // Unchanged text returns before the rights check, so no notifications fire. A null
            // value with an empty comment does not count as unchanged, so it goes on to store an
            // empty string.
            if (string.Equals(GetDocumentation(), documentation))
            {
                return;
            }

            // Without the EditLanguageContainer feature the comment stays as it was and no
            // notification is raised.
            if (!DemandFeature("SetDocumentation", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
            {
                return;
            }
            
            NotifyPropertyChanging("Documentation");
            _comment = documentation ?? string.Empty;
            NotifyPropertyChanged("Documentation");
        }

        protected override IAcfCollection<IAcfExpression> CreateStatements()
		{
			return new Isa5StatementCollection();
		}

		protected override IAcfPartFactory CreateFactoryCore()
		{
			return new Isa5QLDRungFactory(this.Context);
		}

		protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }
        
        protected override AcfPersistId CreateIdCore()
        {
            return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
        }

		/// <summary>
		/// Adds one IncorrectRungEnding result when the statements end wrongly. A rung with no
		/// statements counts as wrong.
		/// </summary>
		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			if (!isEndingCorrect(this.Statements))
			{
				results.Add(new Isa5ValidationResult(this, SourceCode.IncorrectRungEnding, false));
			}
		}
		
		/// <summary>
		/// Only the last statement is inspected. If it is a branch whose sub-branches fail, it is
		/// still tried as a plain expression. That passes only if it is also a coil, jump, return
		/// or qualifying pou call.
		/// </summary>
		private static bool isEndingCorrect(IAcfCollection<IAcfExpression> statements)
		{
			bool b = false;
			if (statements != null && statements.Count > 0)
			{
				IAcfExpression ex = statements[statements.Count - 1];
				if (ex != null)
				{
					if (ex is IAcfBranch && isEndingCorrect(ex as IAcfBranch))
					{
						b = true;
					}
					else if (isEndingCorrect(ex))
					{
						b = true;
					}
				}
			}
			return b;
		}
		
		/// <summary>
		/// A branch without sub-branches fails. Sub-branches that are null or have no statements
		/// are skipped. So a branch with one sub-branch ending in a coil and one empty sub-branch
		/// passes.
		/// </summary>
		private static bool isEndingCorrect(IAcfBranch branch)
		{
			bool b = false;
			if (branch.SubBranches.Count > 0)
			{
				b = true;
				foreach(IAcfSubBranch subBranch in branch.SubBranches)
				{
					if (subBranch != null
					    && subBranch.Statements != null
					    && subBranch.Statements.Count > 0)
					{
						b &= isEndingCorrect(subBranch.Statements);
					}
				}
			}
			return b;
		}
		
		private static bool isEndingCorrect(IAcfExpression expression)
		{
			if (expression is IAcfCoil
			    || expression is IAcfJump
			    || expression is IAcfReturn
			    || (expression is IAcfPouCall
			        && isEndingCorrect(expression as IAcfPouCall)))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only the first output argument is checked. It passes if its Reference is "ENO" in any
		/// letter case, or otherwise if its data type is Boolean or Bit. Calls to other pou kinds,
		/// or calls without arguments, fail.
		/// </summary>
		private static bool isEndingCorrect(IAcfPouCall pouCall)
		{
			bool b = false;
			if(pouCall.CalledPou != null)
			{
				if (pouCall.CalledPou.Kind == AcfPouKind.Function
				    || pouCall.CalledPou.Kind == AcfPouKind.FunctionBlock
				    || pouCall.CalledPou.Kind == AcfPouKind.ServiceInterface)
				{
					if(pouCall.Arguments != null
					   && pouCall.Arguments.Count > 0)
					{
						IAcfArgument arg = pouCall.Arguments.FirstOrDefault((IAcfArgument obj) =>
							   {
							   		return obj.IsOutput;
							   }
						);
						if (arg != null)
						{
							if (arg.Reference != null
							    && string.Compare(arg.Reference, "ENO", StringComparison.OrdinalIgnoreCase) == 0)
							{
								b = true;
							}
							else if (arg.DataType != null)
							{
								if (arg.DataType.StandardDataType == AcfStandardDataType.Boolean
								    || arg.DataType.StandardDataType == AcfStandardDataType.Bit)
								{
									b = true;
								}
							}
						}
					}
				}
			}
			return b;
		}
        #endregion

        #region IAcfDocumentedPart


        public string Documentation
        {
            get
            {
                return GetDocumentation();
            }
            set
            {
                SetDocumentation(value);
            }
        }

        public bool IsRtfAccepted
        {
            get
            {
            	return false;
            }
        }

        #endregion

        #region IAcfHelpLinkedPart

        public string HelpLink
        {
            get
            {
                // Without a registered help link provider the link is empty, and a null link text
                // also becomes empty.
                IAcfHelpLinkProvider hlp = (IAcfHelpLinkProvider) GetService(typeof(IAcfHelpLinkProvider));
                if (hlp == null)
                {
                    return string.Empty;
                }
                // The link is looked up by this runtime type, with null as the second argument.
                var link = hlp.GetHelpLink(this.GetType(), null);
                return link.HelpLink ?? string.Empty;
            }
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                return AcfHelpLinkFormat.Help1;
            }
        }

        #endregion

        protected override IAcfValidator CreateValidatorCore()
        {
            // Returns the shared Singleton validator rather than creating one per rung.
            return Isa5QLDRungValidator.Singleton;
        }

		#region IAcfExpressionIdProvider

		public IAcfId ExpressionId
		{
			get
			{
				return new Isa5QLDExpressionId(this);
			}
		}

		#endregion

		#region Internal members

		internal int StartOfRungYCoord
		{
			get
			{
				return _startOfRungYCoord;
			}
			set
			{
				_startOfRungYCoord = value;
			}
		}

		#endregion
		
		#region IAcfPointProvider

		IAcfPoint IAcfPointProvider.Point
		{
			get
			{
				return this.Point;
			}
		}

		#endregion
		
	}
}
