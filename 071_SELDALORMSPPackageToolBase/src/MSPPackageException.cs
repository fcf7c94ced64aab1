/*
 * An exception that either wraps an ordinary message or carries a list of validation issues. When
 * issues are present, Message is built from them, so one throw can report every problem found.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.Validation.Base;


namespace SELDALOR.MSP.PackageToolBase
{
    public class MSPPackageException:Exception
    {
        /// <summary>
        /// Set only by the issues constructor; the other constructors leave it null.
        /// </summary>
        public IList<ValidationIssue> Issues { get;private set; }

        #region Constructors and Destructors

        public MSPPackageException()
        { }

        public MSPPackageException(string message) : base(message)
        {
        }

        public MSPPackageException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// This constructor passes no message to the base class, so the text callers see comes only
        /// from the Message override.
        /// </summary>
        public MSPPackageException(IList<ValidationIssue> issues)
        {
            Issues = issues;
        }
        #endregion
        
        public override string Message
        {
            get
            {
              // An issues list that is empty but not null yields an empty string, not the base
              // message.
              if (Issues != null)
              {
                  StringBuilder builder = new StringBuilder();
                  foreach (ValidationIssue issue in Issues)
                  {
                      // Each issue takes two lines: the title and description, then the localized
                      // solution label in brackets followed by the solution text. AppendLine adds
                      // a further line break, so a blank line separates issues.
                      string info = string.Format(
                          "{0} ------ {1}\r\n[{2}]  {3}\r\n",
                          issue.Title,
                          issue.Description,
                          MSPPackageToolBaseRes.SolutionInMSPException,
                          issue.Solution
                          );
                      builder.AppendLine(info);
                  }
                  return builder.ToString();
              }
                return base.Message;
            }
        }
    }
}
