/*
 * Holds one hidden parameter as editable text and checks it against the variable's data type,
 * reporting errors through IDataErrorInfo for WPF binding. Value builds a new elementary value
 * from Factory on every read, so Variable and Factory must be set before Value, IsValid or the
 * indexer is used.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Acf;
using System.Linq;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    public class HiddenParameter : ObservableObject, IDataErrorInfo
    {
		private IAcfVariable _variable;
		private IAcfPartFactory _factory;
		private string _stringValue;
    	private string _originalValue;

		public IAcfVariable Variable
    	{
    		get { return _variable; }
			set { _variable = value; }
    	}

		public IAcfPartFactory Factory
    	{
    		get { return _factory; }
			set { _factory = value; }
    	}

    	public IAcfElementaryValue Value
    	{
    		get
    		{
				// A new part on every read, so changes made to the returned object are not kept.
				var value = (IAcfElementaryValue)Factory.CreatePart(typeof(IAcfElementaryValue));
    			value.DataType = Variable.DataType;
				value.StringValue = StringValue;
				return value;
    		}
    	}

    	public bool IsValid
    	{
			get
			{
				// Value is read twice here, building two separate parts from the same text.
				var result = Value.Validator.Validate(Value);
				return result.Count == 0;
			}
    	}

		public string StringValue
		{
			get { return _stringValue; }
			set
			{
				if (_stringValue != value)
				{
					_stringValue = value;
					NotifyPropertyChanged(() => StringValue);
				}
			}
		}

    	public string OriginalValue
    	{
    		get { return _originalValue; }
			set { _originalValue = value; }
    	}

		#region IDataErrorInfo

		public string this[string name]
		{
			get
			{
				string result = null;
				if (name == "StringValue")
				{
					// Only StringValue is checked, and just the first error's message is shown;
					// any other name returns null, meaning no error.
					var errors = Value.Validator.Validate(Value);
					if (errors.Count > 0)
					{
						result = errors.First().Message;
					}
				}
				return result;
			}
		}

		public string Error
		{
			get { return null; }
		}

		#endregion
    }
}
