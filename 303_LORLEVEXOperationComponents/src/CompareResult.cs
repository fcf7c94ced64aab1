/*
 * Abstract base for one compare result, holding its equality flag, title and difference text for
 * binding; Initialize records a success InitResult whatever configuration it is given.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents
{
    public abstract class CompareResult : NotifyPropertyChanged, ICompareResult
    {
        public string GenericDifferenceText { get; protected set; }

        public InitResult InitializeResult { get; private set; }

        public bool IsEqual { get; protected set; }

        public virtual string Title { get; protected set; }
        
        public void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }
    }
}
