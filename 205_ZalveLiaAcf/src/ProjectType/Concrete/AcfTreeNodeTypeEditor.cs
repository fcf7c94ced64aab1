/*
 * Holds an editor's Guid, priority and name for a node type. GetNodeType fills Guid and Priority
 * from the registry, with priority defaulting to 100, and leaves Name unset.
 */
using System;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    internal class AcfTreeNodeTypeEditor : IAcfTreeNodeTypeEditor
    {
        private string _name;
        private Guid _guid;
        private int _priority;

        public AcfTreeNodeTypeEditor()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
    }
}
