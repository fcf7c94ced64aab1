namespace SELDALOR.DeviceManager
{
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.ProjectType.TreeNodes;

	/// <summary>
	/// Tree node for the project root; its caption is fixed and it exposes no property object.
	/// </summary>
	public class ProjectNode : NodeProject
	{
		public override void SetEditLabel(string label)
		{ 
			// DO NOT REMOVE THE FOLLOWING LINE
			base.SetEditLabel(label);
		}

		/// <summary>
		/// The base call must come first because Selection.CamProject is read right after it.
		/// </summary>
		public override void PostInit()
		{
			// Do this first, it sets up the Selection.CamProject property
			base.PostInit();

			if (Selection.CamProject?.GetType() == typeof(IdfCamLibrary))
			{
                IdfCamLibrary library = Selection.CamProject as IdfCamLibrary;
			}

		}

        /// <summary>
        /// Constant caption, so renaming the project does not change what the tree shows here.
        /// </summary>
        public override string Caption
        {
            get { return "IDF Project"; }
        }

        public override object GetPropertyObject()
        {
            return null;
        }
    }
}
