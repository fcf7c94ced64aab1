namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Linq;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;

    /// <summary>
    /// Represents the reference Id of parameter of function block object
    /// </summary>
    [Serializable]
    public class Isa5ParameterPersistId :
        Isa5RowPersistId
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5ParameterPersistId"/> class with the ref id of item
        /// </summary>
        /// 
        /// <param name="refId">Reference Id of item</param>
         public Isa5ParameterPersistId(int refId): base(refId)
        {
        }

        /// <summary>
        /// Returns a string to identify the object uniquely within a project
        /// </summary>
        /// 
        /// <returns>Returns a string to identify the object uniquely within a project</returns>
        public override string ToString()
        {
            // The "PARAM[...]" wrapper keeps parameter ids apart from other row ids that share the
            // same numeric reference within a project.
            return "PARAM[" + base.ToString() + "]";
        }

        /// <summary>
        /// Search a row for the given reference Id of particular type
        /// </summary>
        /// 
        /// <param name="database">Database structure of the project</param>
        /// <param name="refId">Reference Id of the item</param>
        /// 
        /// <returns>Returns corresponding row for the given reference Id</returns>
        internal static ProjectStructure.Functions_and_FB_ParametersRow FindRow(ProjectStructure database, int refId)
        {
            // Rows whose RefParameter equals refId are matched; when several match, the first in
            // table order wins.
            var rows = from parameter in database.Functions_and_FB_Parameters
                       where parameter.RowState != System.Data.DataRowState.Deleted && parameter.RefParameter == refId
                       select parameter;

            // Null when no row matches, which BindCore passes on as an unbound element.
            return rows.FirstOrDefault();
        }

        /// <summary>
        /// Gets the original instance of this element based on the given root
        /// </summary>
        /// 
        /// <param name="root">Root library of the project</param>
        /// 
        /// <returns>Returns the acf element from the given root</returns>
        public override IAcfElement BindCore(IAcfLibrary root)
        {
            // Each failed lookup step returns null instead of throwing, so an id that cannot be
            // resolved simply fails to bind.
            if (root == null)
            {
                return null;
            }

            // Only a root that exposes the project database can resolve a parameter id.
            IIsa5DatabaseWrapper databaseWrapper = root as IIsa5DatabaseWrapper;
            if (databaseWrapper == null)
            {
                return null;
            }

            ProjectStructure databaseStructure = databaseWrapper.GetDatabase();
            if (databaseStructure == null)
            {
                return null;
            }

            ProjectStructure.Functions_and_FB_ParametersRow referedRow = FindRow(databaseStructure, this.RefId);
            if (referedRow == null)
            {
                return null;
            }

            // The proxy of the row's wrapper is returned, not the row itself.
            return referedRow.GetWrapper().GetProxy();
        }
    }
}
