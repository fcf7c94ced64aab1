/*
 * Holds the data gathered for one controller project: its name, its global variables, operators,
 * defined words, functions and function blocks as ElementData lists, and its program units as
 * PouData entries. The constructor starts every list empty and the name as an empty string, so
 * callers can enumerate the lists right away. The setters store whatever list reference they are
 * given, including null.
 */
using System.Collections.Generic;

namespace SELDALOR.CrossReferenceBrowserPackage.SolutionData
{
    public sealed class ControllerProjectData
    {
        private string _controllerName;
        /// <summary>
        /// These null initializers never survive construction, because the constructor below
        /// assigns a fresh empty list to each field.
        /// </summary>
        private List<ElementData> _globalVars = null;
        private List<ElementData> _operators = null;
        private List<ElementData> _definedWords = null;
        private List<ElementData> _functions = null;
        private List<ElementData> _functionBlocks = null;
        private List<PouData> _pouList = null;

        public string ControllerName
        {
            get { return this._controllerName; }
            set { this._controllerName = value; }
        }

        public List<ElementData> GlobalVars
        {
            get { return this._globalVars; }
            set { this._globalVars = value; }
        }

        public List<ElementData> Operators
        {
            get { return this._operators; }
            set { this._operators = value; }
        }

        public List<ElementData> DefinedWords
        {
            get { return this._definedWords; }
            set { this._definedWords = value; }
        }

        public List<ElementData> Functions
        {
            get { return this._functions; }
            set { this._functions = value; }
        }

        public List<ElementData> FunctionBlocks
        {
            get { return this._functionBlocks; }
            set { this._functionBlocks = value; }
        }

        public List<PouData> PouList
        {
            get { return this._pouList; }
            set { this._pouList = value; }
        }

        /// <summary>
        /// Every collection starts empty, not null, so code reading a freshly built instance can
        /// enumerate without null checks.
        /// </summary>
        public ControllerProjectData()
        {
            _controllerName = string.Empty;
            _globalVars = new List<ElementData>();
            _operators = new List<ElementData>();
            _functions = new List<ElementData>();
            _functionBlocks = new List<ElementData>();
            _definedWords = new List<ElementData>();
            _pouList = new List<PouData>();
        }
    }
}
