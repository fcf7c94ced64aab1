/*
 * Shares one lazily created instance that carries the add-in's Connect object, the DTE application
 * object, the AddIn instance and a tool window, so other code can reach them. The properties only
 * store what callers assign, and nothing here fills them.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;

namespace ixmeRex.WorkBench
{
    class BuildHelper
    {
        private static BuildHelper instance;

        private Connect connect;
        private DTE2 _applicationObject;
        private AddIn _addinInstance;
        private Window _toolWnd;

        public static BuildHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BuildHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// The private constructor makes Instance the only way to obtain the object.
        /// </summary>
        private BuildHelper() { }

        public Connect Connect
        {
            get { return connect; }
            set { connect = value; }
        }

        public DTE2 ApplicationObject
        {
            get { return _applicationObject; }
            set { _applicationObject = value; }
        }

        public AddIn AddinInstance
        {
            get { return _addinInstance; }
            set { _addinInstance = value; }
        }

        public Window ToolWnd
        {
            get { return _toolWnd; }
            set { _toolWnd = value; }
        }
    }
}
