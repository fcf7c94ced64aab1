using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Base for the parameter editor of one function block; it registers itself on the block and
    /// follows the block's deletion.
    /// </summary>
    public abstract class FBParamsConfigVMBase : VMBase
    {
        private FunctionBlockVM functionBlockVm_;

        /// <summary>
        /// Gets the function block vm.
        /// It should throws exception if it's null.
        /// </summary>
        /// <value>
        /// The function block vm.
        /// </value>
        public FunctionBlockVM FunctionBlockVm
        {
            get
            {
                // Resolved lazily and cached; throws when the parent is not a function block.
                if (functionBlockVm_ == null)
                {
                    functionBlockVm_ = ConvertVmParent();
                }
                return functionBlockVm_;
            }
        }

        /// <summary>
        /// Converts the VM parent.
        /// </summary>
        /// <returns></returns>
        private FunctionBlockVM ConvertVmParent()
        {
            var funcVm = this.VMParent as FunctionBlockVM;
            if (funcVm == null)
            {
                throw new Exception("The VMParent must be of FunctionBlockVM type and it cannot be null");
            }
            return funcVm;

        }

        /// <summary>
        /// Gets the config data.
        /// </summary>
        /// <returns></returns>
        public abstract SafetyParams GetConfigData();
        /// <summary>
        /// Sets the config data.
        /// </summary>
        /// <param name="safetyParams">The safety params.</param>
        public abstract void SetConfigData(SafetyParams safetyParams);

        // VID 467086 - addiing for show/hide params display
        private bool isExpand;

        public FBParamsConfigVMBase(FunctionBlockVM parent)
            : base(parent)
        {
            if (parent != null)
            {
                // Registers this object as the block's parameter editor, replacing any earlier
                // one.
                parent.ParamsConfigVM = this;

                //hook the delete event
                parent.DeleteEvent += this.OnFunctionBlockDelete;
            }
        }

        /// <summary>
        /// Called when [function block delete].
        /// </summary>
        /// <param name="sender">The sender.</param>

        protected virtual void OnFunctionBlockDelete(VMBase sender)
        {

        }


        /// <summary>
        /// VID 467086 - this is for show/hide params display
        /// </summary>
        public bool IsExpand
        {
            get { return isExpand; }
            set
            {
                if (isExpand != value)
                {
                    isExpand = value;
                  
                    OnPropertyChanged("IsExpand");
                }
            }
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            //unhook delete event
            var funcVm = this.VMParent as FunctionBlockVM;
            if (funcVm != null)
            {
                funcVm.DeleteEvent -= this.OnFunctionBlockDelete;
            }
        }


        /// <summary>
        /// Gets the grouped function list.
        /// </summary>
        /// <param name="selectedFunction">The selected function.</param>
        /// <param name="functionsList">The functions list.</param>
        /// <param name="groupTitle">The group title.</param>
        /// <returns></returns>
        public static ListCollectionView GetGroupedFunctionList(
            FunctionBlockItemVm selectedFunction, List<FunctionBlockVM> functionsList, string groupTitle)
        {

            // build the list
            var allFuncList = GetSortedGroupedFunctionList(selectedFunction, functionsList, groupTitle);
            //build the collection view
            var lcv = GetListCollectionView(allFuncList);

            return lcv;
        }

        /// <summary>
        /// Gets the grouped function list from the list of nullable function blocks.
        /// </summary>
        /// <param name="selectedFunction">The selected function.</param>
        /// <param name="functionsList">The functions list.</param>
        /// <param name="groupTitle">The group title.</param>
        /// <param name="noneItem">The None item.</param>       
        /// <returns></returns>
        public static ListCollectionView GetNullableGroupedFunctionList(
            FunctionBlockItemVm selectedFunction, IEnumerable<FunctionBlockVM> functionsList, string groupTitle, FunctionBlockItemVm noneItem)
        {
            // A selection with no block behind it acts as the "none" choice and is added instead
            // of the supplied none item.
            bool hasSelect = selectedFunction != null && selectedFunction.FunctionBlockVm == null;
            //add item "none"
            var sortedList = GetSortedGroupedFunctionList(selectedFunction, functionsList, groupTitle);
            if (hasSelect)
            {
                // Added after sorting, so the empty choice always comes last.
                sortedList.Add(selectedFunction);
            }
            else
            {
                sortedList.Add(noneItem);
            }

            var lcv = GetListCollectionView(sortedList);

            return lcv;
        }

        private static ListCollectionView GetListCollectionView(List<FunctionBlockItemVm> sortedList)
        {
            // Grouping uses the item's Group property, the title given when the items were built.
            var lcv = new ListCollectionView(sortedList)
            {
                GroupDescriptions = { new PropertyGroupDescription("Group") }
            };
            return lcv;
        }

        private static List<FunctionBlockItemVm> GetSortedGroupedFunctionList(
            FunctionBlockItemVm selectedFunction, IEnumerable<FunctionBlockVM> functionsList, string groupTitle)
        {
            var tempList = new List<FunctionBlockItemVm>();


            // -1 marks no selected block; instance ids are compared against it.
            int id = -1;
            if (selectedFunction != null && selectedFunction.FunctionBlockVm != null)
            {
                id = selectedFunction.FunctionBlockVm.InstanceID;
            }
            foreach (var fb in functionsList)
            {
                if (fb.InstanceID != id)
                {
                    tempList.Add(new FunctionBlockItemVm(fb, groupTitle));
                }
                else
                {
                    // Reusing the selected wrapper keeps reference equality with the bound
                    // selection, so the box still shows it.
                    tempList.Add(selectedFunction);
                }
            }

            // Every item must have a block here; a selection whose block is null would fail in
            // this sort.
            var sortedList = tempList.OrderBy(e => e.FunctionBlockVm.InstanceID).ToList();
            return sortedList;
        }


        /// <summary>
        /// use the argument obtained from the FB to update the configuration parameter value.
        /// </summary>
        /// <param name="newArguments">The special parameter to update this configuration from the FB.</param>
        public virtual void UpdateArguments(string newArguments)
        {
        }
    }
}
