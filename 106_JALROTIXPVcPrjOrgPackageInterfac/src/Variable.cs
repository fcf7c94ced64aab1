/*
 * Tree of variables. Each node holds an address, a data type, access, a comment and an enabled
 * flag, along with its list of child nodes and a link back to its parent. Add and AddRange keep a
 * child's Parent in step with the list it is placed in.
 */
using System.Collections.Generic;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    public class Variable
    {
        public Variable()
        {
            // Variables is created here and its setter is private, so it is never null and only
            // this class can replace it.
            this.Variables = new List<Variable>();
        }

        public string Address
        {
            get;
            set;
        }

        public string DataType
        {
            get;
            set;
        }

        public string Access
        {
            get;
            set;
        }

        public string Comment
        {
            get;
            set;
        }

        public ICollection<Variable> Variables
        {
            get;
            private set;
        }

        public Variable Parent
        {
            get;
            set;
        }

        public bool IsEnable
        {
            get;
            set;
        }

        public void Add(Variable variable)
        {
            this.Variables.Add(variable);
            // The child is not removed from any earlier parent's Variables. A node added under a
            // second parent stays in both lists, with Parent pointing to the newer one.
            variable.Parent = this;
        }

        /// <summary>
        /// Performs the same steps as calling Add for each element in order. A null collection
        /// throws before anything is added.
        /// </summary>
        public void AddRange(ICollection<Variable> variables)
        {
            foreach(Variable variable in variables)
            {
                this.Variables.Add(variable);
                variable.Parent = this;
            }
        }
    }
}
