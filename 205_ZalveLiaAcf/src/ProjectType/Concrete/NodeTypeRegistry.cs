/*
 * Holds a node type guid with editor guids mapped to integers and package guids mapped to strings;
 * Editors can be replaced wholesale, while Packages can only be filled in place.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.ProjectType.Concrete
{
  class NodeTypeRegistry
  {
    private Guid _typeGuid;
    private Dictionary<Guid, int> _editors = new Dictionary<Guid, int>();
    private Dictionary<Guid, string> _packages = new Dictionary<Guid, string>();

    public NodeTypeRegistry()
    {

    }

    public Guid TypeGuid
    {
      get { return _typeGuid; }
      set { _typeGuid = value; }
    }

    public Dictionary<Guid, int> Editors
    {
      get { return _editors; }
      set { _editors = value; }
    }

    public Dictionary<Guid, string> Packages
    {
      get { return _packages; }
    }
  }
}
