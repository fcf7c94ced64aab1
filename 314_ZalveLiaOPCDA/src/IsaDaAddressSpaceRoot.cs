/*
 * Resolves item IDs requested through the Softing toolbox against a name index of known elements,
 * and builds the element handed back to the caller. QueryAddressSpaceElementData first looks the
 * ID up directly, then classifies it by its last dotted segment. A __LS, __PV or __LV suffix, or a
 * numeric bit index, marks a derived input item that needs a known parent, found directly or after
 * prefixing DefaultProjectName. Bit indices are checked against the parent's PLC type by
 * ValidateBitFieldRange. The ElementsName index is shared with ZalveLiaDaAddressSpaceElement,
 * whose AddChild fills it, so lookups here only succeed for elements already added that way.
 */
using System;
using System.Collections;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Root of the DA address space; resolves the requested items.
    /// </summary>
    public class IsaDaAddressSpaceRoot : DaAddressSpaceRoot
    {
        // Keep a pointer on the logical boolean type for the project.
        public IsaProType BooleanType { get; set; }
        //
        //
        //
        private string defaultProjectName;

        /// <summary>
        /// Optional prefix used as a second try when an ID is not found as given; for "PRJ" and
        /// "MAIN.x" the retry looks up "PRJ.MAIN.x", and the same retry is applied to parent
        /// lookups.
        /// </summary>
        public string DefaultProjectName
        {
            get { return defaultProjectName; }
            set { defaultProjectName = value; }
        }

        /// <summary>
        /// Name index keyed by the item ID with spaces removed and lower-cased invariantly, so
        /// lookups here ignore case and spaces; only the first element added under a key is kept.
        /// </summary>
        public Hashtable ElementsName = new Hashtable();

        public IsaDaAddressSpaceRoot(EnumAddressSpaceType type)
            : base(type)
        {
        }

        private AddressSpaceElement FindDaAddressSpaceElementData(string anElementID, ArrayList childrenList)
        {
            // The key is normalised the same way AddChild builds it, e.g. "Main.Var 1" becomes
            // "main.var1", otherwise the lookup would miss.
            string aElementID = anElementID.Replace(" ", "");
            ZalveLiaDaAddressSpaceElement aRet = null;
            ZalveLiaDaAddressSpaceElement anAddressSpaceElement = ElementsName[aElementID.ToLowerInvariant()] as ZalveLiaDaAddressSpaceElement;
       
            // Elements flagged ReadDisable are treated as not found, so a request for them falls
            // through to the suffix, prefix and rejection paths.
            if (anAddressSpaceElement != null && !anAddressSpaceElement.ReadDisable)
            {
                aRet = anAddressSpaceElement;
            }
            return aRet;
        }

        //
        // OPC QueryAddressSpaceElementData
        //
        // This method should be called by UA server when somebody tries to access some Item .
        // But, somteimes the toolbox is not calling this method. It is not always like this.
        /// <param name="anElementID">the Item ID for which the data is queried</param>
        /// <param name="anAddressSpaceElement">the newly created OpcDaAddressSpaceElement
        /// must be return through this argument.</param>
        /// <return>the operation's status</return>
        /// <see cref="Softing.OPCToolbox.Server.Application.OnQueryAddressSpaceElementData"/>
        public override int QueryAddressSpaceElementData(
               string anElementID,
               out AddressSpaceElement anAddressSpaceElement)
        {
            bool isAnInputData = false;
            bool isBitField = false;
            bool isAnUnlockVariable = false;
            byte aBitFieldIndex = 0;

            anAddressSpaceElement = null;
            // A direct hit here is kept, but the suffix analysis below still runs because it
            // decides whether a new element is built for the request.
            anAddressSpaceElement = FindDaAddressSpaceElementData(anElementID, ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());

            // IDs without a dot skip classification entirely, which is what makes the Substring
            // calls on LastIndexOf(".") below safe: the flags they depend on can only be set in
            // this branch.
            if (anElementID.LastIndexOf(".") != -1)
            {
                // check if the element ends with __ls or similar
                if (anElementID.EndsWith("__LS") || anElementID.EndsWith("__ls"))
                {
                    isAnInputData = true;
                    isAnUnlockVariable = true;
                }
                else if (anElementID.EndsWith("__PV") || anElementID.EndsWith("__pv"))
                {
                    isAnInputData = true;

                    string aRow = anElementID.Substring(anElementID.LastIndexOf(".") + 1);
                    // Strips the two underscores and "PV" to get a bit index: for "MAIN.x.12__PV"
                    // the row is "12__PV", the last '_' is at 3, so "12" is parsed; a plain "__PV"
                    // yields "" and is not a bit field.
                    string anIdStr = aRow.Substring(0, aRow.LastIndexOf("_") - 1);
                    if (byte.TryParse(anIdStr, out aBitFieldIndex))
                    {
                        isBitField = true;
                    }
                }
                else if (anElementID.EndsWith("__LV") || anElementID.EndsWith("__lv"))
                {
                    isAnInputData = true;
                }
                else if (anElementID.Length > anElementID.LastIndexOf(".") + 1)
                {
                    // A numeric last segment is a bit of its parent: "MAIN.w.5" gives index 5,
                    // while "MAIN.w.300" fails byte parsing and is not treated as a bit field.
                    string strBitField = anElementID.Substring(anElementID.LastIndexOf(".") + 1);
                    isBitField = byte.TryParse(strBitField, out aBitFieldIndex);
                    if (isBitField)
                        isAnInputData = true;
                }
            }

            // A derived item is only accepted when its parent is indexed; a parent of type
            // IsaBlock, or a substituted parent for a non-bit item, turns it back into a normal
            // lookup.
            if (isAnInputData)
            {
                ZalveLiaDaAddressSpaceElement aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(anElementID.Substring(0, anElementID.LastIndexOf(".")), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                if (defaultProjectName != null && aParentChild == null)
                {
                    string aNewElementID = defaultProjectName + "." + anElementID;
                    aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(aNewElementID.Substring(0, aNewElementID.LastIndexOf(".")), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                }
                if (aParentChild != null)
                {
                    if (aParentChild.IsaVarObjectType.PlcType == IsaVariableIXLSimpleType.IsaBlock)
                        isAnInputData = false;

                    if (aParentChild.isSubstituted && !isBitField)
                        isAnInputData = false;
                }
                else
                    isAnInputData = false;
            }

            // Bit items are further checked against their parent's PLC type; an index outside the
            // type's width or a missing parent clears isAnInputData but leaves isBitField set.
            if (isBitField)
            {
                ZalveLiaDaAddressSpaceElement aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(anElementID.Substring(0, anElementID.LastIndexOf(".")), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                if (defaultProjectName != null && aParentChild == null)
                {
                    string aNewElementID = defaultProjectName + "." + anElementID;
                    aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(aNewElementID.Substring(0, aNewElementID.LastIndexOf(".")), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                }
                if (aParentChild != null)
                {
                    if (!ValidateBitFieldRange(aBitFieldIndex, aParentChild.IsaVarObjectType.PlcType))
                        isAnInputData = false;
                }
                else
                    isAnInputData = false;
            }

            // Retry with the default project prefix only when the plain ID found nothing.
            if (defaultProjectName != null && anAddressSpaceElement == null)
            {
                string aNewElementID = defaultProjectName + "." + anElementID;
                anAddressSpaceElement = FindDaAddressSpaceElementData(aNewElementID, ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
            }


            /* if the Item is in the OPC, return OK
             * else, try to create a new variable in the OPC : 
             * */

            if (anAddressSpaceElement != null)
            {
                // A found, non-derived item gets a fresh element; a found derived item is returned
                // unchanged.
                if (!isAnInputData)
                {
                    ZalveLiaDaAddressSpaceElement aChild = ((MyCreator)Application.Instance.Creator).CreateMyDaAddressSpaceElement();
                    bool isAWritableInput = false;

                    string theElementName = ((DaAddressSpaceElement)anAddressSpaceElement).ItemId;

                    // Utilisé pour les tableaux. Le Lookupdrv a manipulé l'ID sur un tableau
                    if (theElementName.Contains("["))
                    {
                        // IDs containing '[' always take the copy branch below, even when the
                        // requested ID matches exactly.
                        isAWritableInput = true;
                        theElementName = theElementName.Replace(" ", "");
                    }

                    // if the 2 names are different but the same, change the OPC name
                    if ((!string.Equals(anElementID, theElementName) && string.Equals(anElementID, theElementName, StringComparison.InvariantCultureIgnoreCase))
                        || isAWritableInput)
                    {
                        ZalveLiaDaAddressSpaceElement aChildStored = anAddressSpaceElement as ZalveLiaDaAddressSpaceElement;

                        aChild.AccessRights = aChildStored.AccessRights;
                        aChild.BitFieldPosition = aChildStored.BitFieldPosition;
                        aChild.CommElement = aChildStored.CommElement;
                        aChild.Datatype = aChildStored.Datatype;
                        aChild.ElementOriginalType = aChildStored.ElementOriginalType;
                        aChild.HasChildren = aChildStored.HasChildren;
                        aChild.IoMode = aChildStored.IoMode;
                        aChild.IsaNetwork = aChildStored.IsaNetwork;
                        aChild.IsaProjectElement = aChildStored.IsaProjectElement;
                        aChild.IsaRSIParameter = aChildStored.IsaRSIParameter;
                        aChild.IsaTargetIp = aChildStored.IsaTargetIp;
                        aChild.IsaTargetRsiAddress = aChildStored.IsaTargetRsiAddress;
                        aChild.IsaTargetResNb = aChildStored.IsaTargetResNb;
                        aChild.IsaVarIXLSimpleType = aChildStored.IsaVarIXLSimpleType;
                        aChild.IsaVarMemory = aChildStored.IsaVarMemory;
                        aChild.IsaVarObjectType = aChildStored.IsaVarObjectType;
                        aChild.IsaVarPhysicalVa = aChildStored.IsaVarPhysicalVa;
                        aChild.IsaVarSize = aChildStored.IsaVarSize;
                        aChild.IsaVarVa = aChildStored.IsaVarVa;
                        aChild.IsaVarVaIndirect = aChildStored.IsaVarVaIndirect;
                        aChild.IsaVarVaOffsetIndirect = aChildStored.IsaVarVaOffsetIndirect;
                        aChild.IsaBlockVa = aChildStored.IsaBlockVa;
                        aChild.ItemId = anElementID;
                        aChild.Name = anElementID.Substring(anElementID.LastIndexOf(".") + 1);
                        // The clone is registered in m_elements under its UserData; it is not
                        // added to ElementsName.
                        m_elements.Add(aChild.UserData, aChild);
                    }
                    else
                    {
                        // Otherwise a node named after the request is returned with no I/O and
                        // marked as having children.
                        aChild.Name = anElementID;
                        aChild.IoMode = EnumIoMode.NONE;
                        aChild.HasChildren = true;
                    }
                    anAddressSpaceElement = aChild;
                   
                }
                return 0; // (HRESULTS.S_OK)
            }
            else if (isAnInputData)
            {
                // A derived item not indexed itself is built from its parent; the lookup repeats
                // the one above because the earlier result was not kept.
                ZalveLiaDaAddressSpaceElement aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(anElementID.Substring(0, anElementID.LastIndexOf(".")), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                if (defaultProjectName != null && aParentChild == null)
                {
                    string aNewElementID = defaultProjectName + "." + anElementID;
                    aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(aNewElementID.Substring(0, aNewElementID.LastIndexOf(".")), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                }

                // if var is unknown (no know parent), possibly an undeclared one
                ZalveLiaDaAddressSpaceElement aChild = ((MyCreator)Application.Instance.Creator).CreateMyDaAddressSpaceElement();
                aChild.HasChildren = false;
                aChild.IoMode = EnumIoMode.POLL;

                if (aParentChild != null) // grp.var.__ls
                {
                    aChild.Datatype = aParentChild.Datatype;
                    aChild.IsaVarSize = aParentChild.IsaVarSize;
                    aChild.AccessRights = aParentChild.AccessRights;
                    // The parent is flagged as having children so the derived item appears beneath
                    // it.
                    aParentChild.HasChildren = true;
                }
                if (anElementID.LastIndexOf(".") != -1)
                {
                    // The name keeps the leading dot: "grp.var.__ls" yields ".__ls".
                    aChild.Name = anElementID.Substring(anElementID.LastIndexOf("."));
                }
                else
                {
                    aChild.Name = anElementID;
                }
                aChild.ItemId = anElementID;

                // Bit and __LS items are always boolean, overriding the parent's datatype copied
                // above.
                if (isBitField || isAnUnlockVariable)
                    aChild.Datatype = typeof(bool);

                anAddressSpaceElement = aChild;
                return 0; //((int)(HRESULTS.S_OK));
            }
            else
            {
                // Rejections are only logged once the index holds elements, so requests arriving
                // before loading are silent.
                if (ElementsName.Count > 0)
                    Form1.OPCLog.Error("QueryAddressSpaceElementData : Rejected Item : " + anElementID);
                // Even a rejected ID gets a read-write polled element through the out parameter,
                // alongside the error code.
                ZalveLiaDaAddressSpaceElement aChild = ((MyCreator)Application.Instance.Creator).CreateMyDaAddressSpaceElement();
                aChild.HasChildren = false;
                aChild.AccessRights = EnumAccessRights.READWRITEABLE;
                aChild.IoMode = EnumIoMode.POLL;
                aChild.Name = anElementID;
                aChild.ItemId = anElementID;

                anAddressSpaceElement = aChild;
                return -1073479672; // ((int) E_INVALIDITEMID)
            }
        }




        /// <summary>
        /// Returns whether a bit index fits the width of an integer PLC type: 0–7 for 8-bit, 0–15
        /// for 16-bit, 0–31 for 32-bit and 0–63 for 64-bit types; for IsaInt, 16 fails while 15
        /// passes.
        /// </summary>
        private bool ValidateBitFieldRange(byte theBitFieldIndex, IsaVariableIXLSimpleType theVariableType)
        {
            bool isValid = true;

            if (theBitFieldIndex < 0)
                return false;

            switch (theVariableType)
            {
                case IsaVariableIXLSimpleType.IsaSint:
                case IsaVariableIXLSimpleType.IsaUsint:
                    {
                        if (theBitFieldIndex > 7)
                            isValid = false;
                        break;
                    }
                case IsaVariableIXLSimpleType.IsaInt:
                case IsaVariableIXLSimpleType.IsaUint:
                    {
                        if (theBitFieldIndex > 15)
                            isValid = false;
                        break;
                    }
                case IsaVariableIXLSimpleType.IsaDint:
                case IsaVariableIXLSimpleType.IsaUdint:
                    {
                        if (theBitFieldIndex > 31)
                            isValid = false;
                        break;
                    }
                case IsaVariableIXLSimpleType.IsaLint:
                case IsaVariableIXLSimpleType.IsaUlint:
                case IsaVariableIXLSimpleType.IsaLword:
                    {
                        if (theBitFieldIndex > 63)
                            isValid = false;
                        break;
                    }
                // Non-integer types cannot hold addressable bits, so any index is rejected; a type
                // not named in the switch keeps isValid true.
                case IsaVariableIXLSimpleType.IsaUnknown:
                case IsaVariableIXLSimpleType.IsaBool:
                case IsaVariableIXLSimpleType.IsaTime:
                case IsaVariableIXLSimpleType.IsaReal:
                case IsaVariableIXLSimpleType.IsaString:
                case IsaVariableIXLSimpleType.IsaDate:
                case IsaVariableIXLSimpleType.IsaLreal:
                    {
                        isValid = false;
                        break;
                    }
            }

            return isValid;
        }
    }
}
