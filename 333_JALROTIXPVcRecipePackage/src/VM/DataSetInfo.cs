/*
 * Pairs a fixed dataset name with a replaceable value that starts as an empty string. After
 * construction only the value can change.
 */
namespace JALROTIX.PVcRecipePackage.VM
{
    public class DataSetInfo
    {
        private string _name;
        private object _value;

        public DataSetInfo(string name)
        {
            _name = name;
            _value = "";
        }

        public string Name
        {
            get { return _name; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
