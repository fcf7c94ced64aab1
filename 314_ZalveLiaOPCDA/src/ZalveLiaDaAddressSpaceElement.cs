using System;
using System.Collections;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Address-space node for one controller variable or one derived item (bit, lock state, recipe
    /// or local value). It carries the addressing and network details a read or write needs;
    /// derived items copy them from their parent when added.
    /// </summary>
    public class ZalveLiaDaAddressSpaceElement : DaAddressSpaceElement
    {
        //
        // Constructors
        //

        /// <summary>
        /// Standardized constructor
        /// </summary>
        /// <param name="anItemID">the item id</param>
        /// <param name="aName">the name</param>
        /// <param name="anUserData">the user data</param>
        /// <param name="anObjectHandle">the object handle</param>
        /// <param name="aParentHandle">the parent handle</param>
        public ZalveLiaDaAddressSpaceElement(
            string anItemID,
            string aName,
            uint anUserData,
                   IntPtr anObjectHandle,
                   IntPtr aParentHandle)
            : base(anItemID, aName, anUserData, anObjectHandle, aParentHandle)
        {
            // Every item starts as UNKNOWN, so HandleAddedToAddressSpace resolves it from its
            // parent. Anything set to another value before it is added is left as it stands.
            IsaProjectElement = EnumIsaProjectElement.UNKNOWN;
            IsaVarMemory = EnumIsaVarMemory.UNKNOWN;
            IsaVarPhysicalVa = 0;
            IsaVarIXLSimpleType = IsaVariableIXLSimpleType.IsaUnknown;
            IsaVarVa = 0;
            IsaBlockVa = 0;
            IsaTargetIp = "";
            // The RSI address defaults to 1, not 0, while the resource number and addresses
            // default to 0.
            IsaTargetRsiAddress = 1;
            IsaTargetResNb = 0;
            IsaNetwork = "";
            IsaVarSize = 0;
            IsaBlockSize = 0;
            isBitField = false;
            isSubstituted = false;
            isDRV = false;
            ReadDisable = false;
            ElementOriginalType = IsaVariableIXLSimpleType.IsaUnknown;
            // 255 lies outside every range ValidateBitFieldRange accepts (0 to 63), so it marks an
            // item that is not a bit field.
            BitFieldPosition = 255;
            CommElement = true;
            IsaVarObjectType = null;

            // Each element gets its own RSI parameter object. Derived items later share the
            // parent's instance by reference instead.
            IsaRSIParameter = new netParamRSI(16);

            base.AddedToAddressSpace += this.HandleAddedToAddressSpace;
        }




        /// <summary>
        /// Default constructor
        /// </summary>
        public ZalveLiaDaAddressSpaceElement()
            : base()
        {

            // This constructor sets no defaults. The enum and reference properties keep their type
            // defaults, so IsaRSIParameter and IsaVarObjectType stay null.
            base.AddedToAddressSpace += this.HandleAddedToAddressSpace;
        }

        // Project Element
        public virtual EnumIsaProjectElement IsaProjectElement { get; set; }
        // IsaVarMemory
        public virtual EnumIsaVarMemory IsaVarMemory { get; set; }
        // Physical Variable Address when Variable is Substituted
        public virtual UInt32 IsaVarPhysicalVa { get; set; }
        // Variable Address
        public virtual UInt32 IsaVarVa { get; set; }
        // virtual address of variable if indirected.
        public virtual UInt32 IsaVarVaIndirect { get; set; }
        // virtual address of the reference to variable if indirected from a variable.
        public virtual UInt32 IsaVarVaOffsetIndirect { get; set; }
        // Virtual Address of Block
        public virtual UInt32 IsaBlockVa { get; set; }
        // Size of Variable or Block (in bits)
        public virtual UInt32 IsaVarSize { get; set; }
        // Block Size (in bytes).
        public virtual UInt32 IsaBlockSize { get; set; }

        // Indicate if the datatype is supported by WTComm.

        public bool CommElement { get; set; }

        // Variable Ixl Type
        public virtual IsaVariableIXLSimpleType IsaVarIXLSimpleType { get; set; }
        // Variable Object type
        public virtual IsaProType IsaVarObjectType { get; set; }
        // Target Ip Address
        public virtual string IsaTargetIp { get; set; }
        // Target RSI Address
        public virtual ushort IsaTargetRsiAddress { get; set; }
        // Target RSI params
        public virtual netParamRSI IsaRSIParameter { get; set; }
        // Target Network
        public virtual string IsaNetwork { get; set; }
        // Target Resource Number
        public virtual ushort IsaTargetResNb { get; set; }
        // Pou number of block
        public virtual UInt32 IsaResPouNb { get; set; }
        // Indicates if Variable is a Bit Field Ie. MAIN.xxx.0
        public virtual bool isBitField { get; set; }
        // Indicates if Variable is Substituted (ie. CMDV@EXu_bool -> MAIN.EXu_bool.__PV )
        public virtual bool isSubstituted { get; set; }
        // Indicates if Variable is part of the Linkage download
        // Setting this boolean property to true allows plcs to refuse multipoint reading@writing; this way
        // the first multipoint item added that does not accept   multipoint
        // reading@writing shuts down the whole multipoint. Allowing only one multipoint context to exist.
        public virtual bool isDRV { get; set; }

        // Do not allow this variable to be read by the monitoring.
        // This concerns variables in LookUpDrv.
        // Those elements are deleted when linkexp parser has finished its job.
        // If they are still referenced (for loggerlib) they must not be read and publish additional items to multipoint.
        public virtual bool ReadDisable { get; set; }

        // The original type of a bit variable.
        public virtual IsaVariableIXLSimpleType ElementOriginalType { get; set; }

        // bit position for a boolean value
        public virtual byte BitFieldPosition { get; set; }

        // if direction < 0: only (.__ls)
        //              = 0:   regular (normal variable)
        //        > 0:   recipe (.__pv) or .__lv (local value)
        public virtual UInt32 IsaDirection { get; set; }

        // Indicates if the Element is Locked by a Block.
        public virtual Boolean isLockedByBlock { get; set; }

        /// <summary>
        /// Keyed by property id. AddProperty uses Hashtable.Add, so a duplicate id throws.
        /// </summary>
        Hashtable m_properties = new Hashtable(); //OpcDA20Property List

        /// <summary>
        /// Add child.
        /// </summary>
        /// <returns>Status</returns>
        /// <param name="aChild">a child</param>
        public override bool AddChild(AddressSpaceElement aChild)
        {
            // Indexes the child by its item id with spaces removed and lower-cased, so later
            // lookups ignore case and spacing. If the key is already there, the first element
            // keeps it and the new child is only added to the tree.
            bool theResult = base.AddChild(aChild);
            IsaDaAddressSpaceRoot theRoot = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;
            string theElementName = ((ZalveLiaDaAddressSpaceElement)aChild).ItemId;
            theElementName = theElementName.Replace(" ", "");
            if (theRoot.ElementsName.ContainsKey(theElementName.ToLowerInvariant()) == false)
            {
                theRoot.ElementsName.Add(theElementName.ToLowerInvariant(), aChild);
            }

            // Logs every Nth loaded element. An interval of 0 would make the modulo throw
            // DivideByZeroException.
            if (IsaOpcServer.myParams.LogTheLoadedElements)
            {
                if ((theRoot.ElementsName.Count % IsaOpcServer.myParams.IntervalForloggingTheLoadedElements) == 0)
                    Form1.OPCLog.Info(string.Format("OPC Server has loaded {0} elements.", theRoot.ElementsName.Count));
            }
            return theResult;
        }

        /// <summary>
        /// This method is called when a synchronous read/write or asynchron 1.0 read/write
        /// or subscription refresh is called.
        /// It is not allways like this. Normally it is, but in certain situation the
        /// toolbox doesn't do it
        ///
        /// Put here the code that reads/write the value from the device and then updates it
        /// </summary>
        /// <param name="isActive">indicates weather a change in the
        /// item's active state is requested</param>
        /// <param name="anUpdateRate">the suggested update rate in milliseconds</param>
        /// <see cref="Softing.OPCToolbox.Server.Application.OnReadItemValues"/>
        /// <see cref="Softing.OPCToolbox.Server.Application.OnWriteItemValues"/>
        public override void Change(bool isActive, int anUpdateRate)
        {
            // When the UA server haven't done any Change it means that he can be
            // over with loading variables ...

            if (MyCreator.elementLoadingDone == false)
            {
                // Each Change call moves the activation time forward until loading is marked done.
                // This lets MyCreator tell when the stream of changes has stopped.
                MyCreator.elementActivationTime = DateTime.UtcNow;
                MyCreator.elementLoadingStarted = true;
            }

            base.Change(isActive, anUpdateRate);
        }


        //
        // OPC QueryAvailableProperties
        //
        /// <summary>
        /// This function is used to query the available specific properties
        /// from the Item's address space element.<br>
        /// For standard properties { @see obtainSpecificProperties }</br>
        /// </summary>
        /// <param name="aPropertyList">an ArrayList of OpcDA20Property. All properties must be non-null.</param>
        /// <returns>the operation's status</returns>
        /// <see cref="Softing.OPCToolbox.Server.Application.OnQueryAvailableProperties"/>
        public override int QueryProperties(out ArrayList aPropertyList)
        {
            // An element with no properties returns a null list rather than an empty one, yet
            // still returns S_OK.
            if (m_properties.Count > 0)
            {
                aPropertyList = new ArrayList();
                aPropertyList.AddRange(m_properties.Values);
            }
            else
            {
                aPropertyList = null;
            }

            return (int)EnumResultCode.S_OK;
        }

        //
        //
        //
        public bool AddOrChangeChild(AddressSpaceElement aChild)
        {
            // Uses the same normalized key as AddChild (spaces removed, lower case). The same
            // variable named with a different case or spacing therefore updates the existing
            // entry.
            try
            {
                IsaDaAddressSpaceRoot theRoot = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;
                string theElementName = ((ZalveLiaDaAddressSpaceElement)aChild).ItemId;
                theElementName = theElementName.Replace(" ", "");

                if (theRoot.ElementsName.ContainsKey(theElementName.ToLowerInvariant()) == true)
                {
                    ZalveLiaDaAddressSpaceElement memberChild =
                            (ZalveLiaDaAddressSpaceElement)theRoot.ElementsName[theElementName.ToLowerInvariant()];
                    // Only the addressing, size and type fields are refreshed. Network, target and
                    // bit-field data on the existing element are kept.
                    memberChild.IsaBlockSize = ((ZalveLiaDaAddressSpaceElement)aChild).IsaBlockSize;
                    memberChild.IsaBlockVa = ((ZalveLiaDaAddressSpaceElement)aChild).IsaBlockVa;
                    memberChild.IsaVarObjectType = ((ZalveLiaDaAddressSpaceElement)aChild).IsaVarObjectType;
                    memberChild.IsaVarVa = ((ZalveLiaDaAddressSpaceElement)aChild).IsaVarVa;
                    memberChild.IsaVarSize = ((ZalveLiaDaAddressSpaceElement)aChild).IsaVarSize;
                    memberChild.IsaVarIXLSimpleType = ((ZalveLiaDaAddressSpaceElement)aChild).IsaVarIXLSimpleType;
                    // Re-enables reads on an element that was disabled earlier and is now being
                    // declared again.
                    memberChild.ReadDisable = false;
                    // Returns false both when an existing element is updated and when an exception
                    // is caught, so false does not mean the update failed.
                    return false;
                }
                else
                {
                    AddChild(aChild);
                    return (true);
                }
            }
            catch (System.OutOfMemoryException)
            {
                // OutOfMemoryException is passed on. Every other exception is logged, a minidump
                // is written, and the method returns false.
                throw;
            }
            catch (Exception except)
            {
                Form1.OPCLog.Error("AddOrChangeChild exception:" + except.ToString());
                OpcCrashDump.CreateMiniDump(this.ToString());
                return false;
            }

        }


        /// <summary>
        /// Runs when the toolbox inserts this element. Only POLL items still marked UNKNOWN are
        /// resolved from their parent. The parent is the item id up to the last dot, for example
        /// "G.V.3" has parent "G.V".
        /// </summary>
        public void HandleAddedToAddressSpace()
        {
            if (this.IsaProjectElement == EnumIsaProjectElement.UNKNOWN)
            {
                if (IoMode == EnumIoMode.POLL)
                {
                    IsaDaAddressSpaceRoot theRoot = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;
                    // An id with no dot, or whose parent is not in the name index, has no parent
                    // to resolve from, so the element is left as it stands.
                    int parentDotIndex = ItemId.LastIndexOf(".");
                    if (parentDotIndex < 0)
                        return;
                    ZalveLiaDaAddressSpaceElement aParentChild = (ZalveLiaDaAddressSpaceElement)FindDaAddressSpaceElementData(ItemId.Substring(0, parentDotIndex), ((AddressSpaceRoot)Application.Instance.DaAddressSpaceRoot).GetChildren());
                    if (aParentChild == null)
                        return;
                    bool bFoundResult = false;
                    int besIndex = this.ItemId.LastIndexOf(".");
                    if (besIndex > 0)
                    {
                        string strBitField = this.ItemId.Substring(besIndex + 1);
                        byte bitFieldIndex = 255;
                        // A numeric last segment from 0 to 255 counts as a bit index. This local
                        // shadows the isBitField property, so the property has to be set through
                        // "this.".
                        bool isBitField = byte.TryParse(strBitField, out bitFieldIndex);
                        if (isBitField && theRoot.BooleanType != null)
                        {
                            this.isBitField = true;

                            // A bit item reads through its parent's word, so it takes the parent's
                            // direct, indirect and block addresses unchanged.
                            this.IsaVarVa = aParentChild.IsaVarVa;
                            this.IsaVarVaIndirect = aParentChild.IsaVarVaIndirect;
                            this.IsaVarVaOffsetIndirect = aParentChild.IsaVarVaOffsetIndirect;
                            this.IsaBlockVa = aParentChild.IsaBlockVa;
                            this.IsaBlockSize = aParentChild.IsaBlockSize;
                        }
                        else if (ItemId.EndsWith("__pv") || ItemId.EndsWith("__PV"))
                        {
                            string sRow = ItemId.Substring(ItemId.LastIndexOf(".") + 1);
                            // For "3__pv" the last "_" is at index 2, so Substring(0, 1) gives
                            // "3". An index with two digits loses its last digit. If there is no
                            // "_", the length is -2 and Substring throws.
                            string sId = sRow.Substring(0, sRow.LastIndexOf("_") - 1);

                            isBitField = byte.TryParse(sId, out bitFieldIndex);
                            if (isBitField) this.isBitField = true;
                            if (this.isBitField)
                            {
                                // A parent that is not substituted is read at its physical
                                // address.
                                if (!aParentChild.isSubstituted)
                                    this.IsaVarVa = aParentChild.IsaVarPhysicalVa;
                                else
                                    this.IsaVarVa = aParentChild.IsaVarVa;
                            }
                        }

                        if (this.isBitField)
                        {
                            if (aParentChild.IsaVarObjectType != null)
                            {
                                this.ElementOriginalType = aParentChild.IsaVarObjectType.PlcType;
                            }
                            this.BitFieldPosition = bitFieldIndex;
                            // Every bit item is typed as the project's boolean. The parent's real
                            // type is kept in ElementOriginalType, and BooleanType must be
                            // non-null when this runs.
                            this.IsaVarIXLSimpleType = theRoot.BooleanType.PlcType;
                            this.IsaVarSize = theRoot.BooleanType.IsaSize;
                            Datatype = typeof(bool);
                            this.IsaProjectElement = EnumIsaProjectElement.VARIABLE;
                            this.IsaNetwork = aParentChild.IsaNetwork;
                            // An IP network needs only the target IP. Any other network uses the
                            // RSI parameters and address, shared by reference with the parent.
                            if (IsaOpcServer.myParams.IsAnIpNetwork(this.IsaNetwork))
                            {
                                this.IsaTargetIp = aParentChild.IsaTargetIp;
                            }
                            else
                            {
                                this.IsaRSIParameter = aParentChild.IsaRSIParameter;
                                this.IsaTargetRsiAddress = aParentChild.IsaTargetRsiAddress;
                            }
                            this.IsaTargetResNb = aParentChild.IsaTargetResNb;
                            this.IsaVarObjectType = theRoot.BooleanType;
                            bFoundResult = true;
                        }
                    }

                    if (!bFoundResult)
                    {
                        // Upper-casing the id here lets the suffix checks below match ".__LV",
                        // ".__PV" and ".__LS" in any case. It also changes the id the element
                        // exposes.
                        ItemId = ItemId.ToUpperInvariant();
                        // A "]" ending (an array element) is handled like a local value. Both take
                        // the parent's logical address and type.
                        if (ItemId.EndsWith(".__LV") || ItemId.EndsWith("]"))
                        {
                            if (aParentChild.IsaVarObjectType != null)
                            {
                                IsaVarIXLSimpleType = aParentChild.IsaVarObjectType.PlcType;
                                IsaVarSize = aParentChild.IsaVarObjectType.IsaSize;
                            }
                            Datatype = aParentChild.Datatype;
                            this.IsaProjectElement = EnumIsaProjectElement.VARIABLE;
                            this.IsaNetwork = aParentChild.IsaNetwork;
                            if (IsaOpcServer.myParams.IsAnIpNetwork(this.IsaNetwork))
                            {
                                this.IsaTargetIp = aParentChild.IsaTargetIp;
                            }
                            else
                            {
                                this.IsaRSIParameter = aParentChild.IsaRSIParameter;
                                this.IsaTargetRsiAddress = aParentChild.IsaTargetRsiAddress;
                            }
                            this.IsaTargetResNb = aParentChild.IsaTargetResNb;
                            this.IsaVarVa = aParentChild.IsaVarVa; // Don't use physical address (I think)

                            this.IsaVarObjectType = aParentChild.IsaVarObjectType;
                        }
                        else if (ItemId.EndsWith(".__PV"))
                        {
                            if (aParentChild.IsaVarObjectType != null)
                            {
                                IsaVarIXLSimpleType = aParentChild.IsaVarObjectType.PlcType;
                                // A recipe value takes the parent's own size, not the object
                                // type's size as the local-value branch does.
                                IsaVarSize = aParentChild.IsaVarSize;
                            }
                            Datatype = aParentChild.Datatype;
                            this.IsaProjectElement = EnumIsaProjectElement.VARIABLE;
                            this.IsaNetwork = aParentChild.IsaNetwork;
                            if (IsaOpcServer.myParams.IsAnIpNetwork(this.IsaNetwork))
                            {
                                this.IsaTargetIp = aParentChild.IsaTargetIp;
                            }
                            else
                            {
                                this.IsaRSIParameter = aParentChild.IsaRSIParameter;
                                this.IsaTargetRsiAddress = aParentChild.IsaTargetRsiAddress;
                            }
                            this.IsaTargetResNb = aParentChild.IsaTargetResNb;
                            this.IsaVarObjectType = aParentChild.IsaVarObjectType;
                            // As with recipe bits, a parent that is not substituted is read at its
                            // physical address.
                            if (!aParentChild.isSubstituted)
                            {
                                this.IsaVarVa = aParentChild.IsaVarPhysicalVa;
                            }
                            else
                            {
                                this.IsaVarVa = aParentChild.IsaVarVa;
                            }
                        }
                        else if (ItemId.EndsWith(".__LS"))
                        {
                            if (aParentChild.IsaVarObjectType != null)
                            {
                                this.ElementOriginalType = aParentChild.IsaVarObjectType.PlcType;
                            }
                            // A lock-state item copies every target field from the parent,
                            // whatever network kind it is, and takes VARIABLE_LOCKED so it is
                            // handled apart from ordinary variables.
                            Datatype = typeof(bool); // real datatype is bool, original_type is stored on ElementOriginalType variable
                            this.IsaProjectElement = EnumIsaProjectElement.VARIABLE_LOCKED;
                            this.IsaTargetIp = aParentChild.IsaTargetIp;
                            this.IsaTargetRsiAddress = aParentChild.IsaTargetRsiAddress;
                            this.IsaRSIParameter = aParentChild.IsaRSIParameter;
                            this.IsaNetwork = aParentChild.IsaNetwork;
                            this.IsaTargetResNb = aParentChild.IsaTargetResNb;
                            this.IsaVarVa = aParentChild.IsaVarVa;
                            this.IsaVarSize = aParentChild.IsaVarSize;
                            this.IsaBlockVa = aParentChild.IsaBlockVa;
                            this.IsaBlockSize = aParentChild.IsaBlockSize;
                            this.IsaVarMemory = aParentChild.IsaVarMemory;
                            this.isLockedByBlock = aParentChild.isLockedByBlock;
                            this.IsaVarObjectType = theRoot.BooleanType;
                            this.IsaVarIXLSimpleType = theRoot.BooleanType.PlcType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the description property is answered, and always with the fixed text "description".
        /// Every other property id gives E_NOTFOUND.
        /// </summary>
        public void GetPropertyValue(IsaRequest aRequest)
        {
            // 101 is the OPC DA item property "Item Description".
            if (aRequest.PropertyId == 101)
            {
                aRequest.Value = new ValueQT("description", EnumQuality.GOOD, DateTime.UtcNow);
                aRequest.Result = EnumResultCode.S_OK;
            }
            else
            {
                aRequest.Result = EnumResultCode.E_NOTFOUND;
            }
        }


        //
        //  OPC AddProperty
        //
        /// <summary>
        /// This function is used to inform the Item's address space element about a
        /// available specific property added from a derived class
        /// </summary>
        /// <param name="aProperty">an OpcDA20Property</param>
        /// <returns>the operation's status</returns>
        public int AddProperty(DaProperty aProperty)
        {
            // Returns 0 when the property is added and 1 when it is null.
            if (aProperty != null)
            {
                m_properties.Add(aProperty.Id, aProperty);
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// childrenList is not used. The lookup uses only the root's name index with the same
        /// normalized key, and returns null when the id is absent.
        /// </summary>
        private AddressSpaceElement FindDaAddressSpaceElementData(string anElementId, ArrayList childrenList)
        {
            IsaDaAddressSpaceRoot theRoot = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;
            string theElementName = anElementId.Replace(" ", "");
            ZalveLiaDaAddressSpaceElement theResult = theRoot.ElementsName[theElementName.ToLowerInvariant()] as ZalveLiaDaAddressSpaceElement;

            return theResult;
        }

        /// <summary>
        /// Same suffix rules as QueryAddressSpaceElementData: __LS, __PV or __LV in upper or lower
        /// case, or a numeric last segment from 0 to 255. An id without a dot is never treated as a
        /// suffix item.
        /// </summary>
        public bool IsElementWithSuffix(string elementID)
        {

            if (elementID.LastIndexOf(".") != -1)
            {
                // check if the element ends with __ls or similar
                if (elementID.EndsWith("__LS") || elementID.EndsWith("__ls"))
                {
                    return true;
                }
                else if (elementID.EndsWith("__PV") || elementID.EndsWith("__pv"))
                {
                    return true;

                }
                else if (elementID.EndsWith("__LV") || elementID.EndsWith("__lv"))
                {
                    return true;
                }
                else if (elementID.Length > elementID.LastIndexOf(".") + 1)
                {
                    byte aBitFieldIndex = 0;
                    string strBitField = elementID.Substring(elementID.LastIndexOf(".") + 1);
                    bool isBitField = byte.TryParse(strBitField, out aBitFieldIndex);
                    if (isBitField)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


    }
}
