using System.Drawing;

namespace LORLEVEX.Model.Core
{
    public class ModuleInfo
    {
        #region Module Properties
        
        /// <summary>
        /// Name of the module.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Description of the module.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Large image of the module.
        /// </summary>
        public Image LargeImage
        {
            get;
            set;
        }

        #endregion
    }
}
