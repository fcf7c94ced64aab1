namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using SELDALOR.CCWShellUtilities;
  using SELDALOR.Logger;
  using SELDALOR.Micro800.Globalization;
  using SELDALOR.ShellInterop;
  using ZalveLia.Acf;
  using ZalveLia.Acf.Control;
  using ZalveLia.ObviFen.Control;
  using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
  using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

  /// <summary>
  /// Class for validation or MB map entries.
  /// </summary>
  public class MBMappingValidator
  {
    #region Non-Pubic Fields
      
    /// <summary>
    /// CCW Logger object
    /// </summary>
    private static CCWLogger logger;
    #endregion

    #region Private Properties
    
    /// <summary>
    /// Gets the MB address table
    /// </summary>
    private IMBAddrMapTable mbMapTable { get; set; }
    
    /// <summary>
    /// Gets current ACF resource
    /// </summary>
    private IAcfResource Resource
    {
      get { return Micro800Utility.GetMicro800Resource(); }
    }

    /// <summary>
    /// Gets the file path of the XML file.
    /// </summary>
    private string XmlFilePath
    {
      get
      {
        return MappingUtility.GetXmlFileFullPath();
      }
    }
    
    /// <summary>
    /// Gets the logger of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static CCWLogger Logger
    {
      get
      {
        // The logger is created lazily on first use. The unguarded check can create it more than
        // once if threads race, which only replaces one logger instance with an equivalent one.
        if (logger == null)
        {
          logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        return logger;
      }
    }
    #endregion

    #region Public Methods
    
    /// <summary>
    /// Initializes a new instance of the MBMappingValidator class.
    /// </summary>
    /// <param name="mbMapTable">MB map table object</param>
    public MBMappingValidator(IMBAddrMapTable mbMapTable)
    {
      this.mbMapTable = mbMapTable;
    }
    
    /// <summary>
    /// Determines whether the str can be converted to proper type or not.
    /// </summary>
    /// <param name="mapping">Modbus server mapping</param>
    /// <param name="type">Specified data type</param>
    /// <returns>True if val string can be converted to proper type, otherwise return false.</returns>
    public bool ValidateDataType(IModbusAddrMapItem mapping, ModbusServerRegisterType type)
    {
      return MappingUtility.IsValidDataType(mapping, type);
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Check and verify related data type
    /// </summary>
    /// <param name="errList">Error message list</param>
    /// <returns>True if verify successfully</returns>
    private bool VerifyDataType(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }

      List<string> tmpErrList = new List<string>();
      if (MappingUtility.SymbolTableExist(XmlFilePath, Resource))
      {
        // Entries with no variable name are skipped here; the empty-name check reports them
        // instead.
        foreach (ModbusServerMapping map in this.mbMapTable.MappingTable)
        {
          if (!string.IsNullOrEmpty(map.VariableName))
          {
            if (!this.ValidateDataType(map, map.RegisterType))
            {
              tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingInvalidDataTypeOrSizeMessage, map.VariableName, map.ModbusAddress));
            }
          }
        }
      }
      else
      {
        tmpErrList.Add(DataAndMetadataRes.MBMappingSymbolTableNotExistMessage);
      }

      if (errList != null && tmpErrList.Count > 0)
      {
        errList.AddRange(tmpErrList);
      }

      return tmpErrList.Count == 0;
    }
    
    /// <summary>
    /// Verify whether the address overlapped
    /// </summary>
    /// <param name="errList">Error message list</param>
    /// <returns>True if there's no overlapped address otherwise return false.</returns>
    private bool VerifyOverlapped(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }

      List<string> tmpErrList = new List<string>();
      foreach (ModbusServerRegisterType type in Enum.GetValues(typeof(ModbusServerRegisterType)))
      {
        // The running end address restarts at zero for each register type, so the same address
        // under two different register types is never an overlap.
        int curAddr = 0;
        foreach (ModbusServerMapping m in this.mbMapTable.MappingTable.Where(g => g.RegisterType == type))
        {
          // This only records the error and does not skip the entry, so m.ModbusAddress.Length
          // below would throw on a null address. Callers are expected to run the empty-address
          // check first.
          if (string.IsNullOrEmpty(m.ModbusAddress))
          {
            tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingEmptyAddressMessage, m.VariableName));
          }

          ushort pduAddrNumber = m.PDUAddress;
          // Overlap rule: an entry must start at or after the end of the previous entry of the
          // same type. For example, an entry at 10 with span 2 ends at 12, so a next entry at 11
          // is rejected and one at 12 is accepted.
          if (pduAddrNumber < curAddr)
          {
            tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingInvalidAddressMessage, m.VariableName));
          }
          
          // Span is the number of registers the mapped variable occupies, so multi-register types
          // push the next free address further out.
          int span = MappingUtility.GetMBAddrSpan(type, m);
          bool exceedRange = false;
          // The range limit depends on how many digits the address string has. Addresses of any
          // other length get no range check here.
          if (m.ModbusAddress.Length == PPICDConstants.MBMappingAddrLengthFiveDig
            && pduAddrNumber + span > PPICDConstants.MBMappingMaxAddrFiveDig)
          {
            exceedRange = true;
          }
          else if (m.ModbusAddress.Length == PPICDConstants.MBMappingAddrLengthSixDig
            && pduAddrNumber + span > PPICDConstants.MBMappingMaxAddrSixDig)
          {
            exceedRange = true;
          }  
          
          if (exceedRange)
          {
            tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingAddressExceedRangMessage, m.VariableName));
          }

          // The running end advances even after an error, so one bad entry does not hide overlaps
          // further down the list.
          curAddr = pduAddrNumber + span;
        }
      }

      if (errList != null && tmpErrList.Count > 0)
      {
        errList.AddRange(tmpErrList);
      }

      return tmpErrList.Count == 0;
    }
    
    /// <summary>
    /// Verify mapping count
    /// </summary>
    /// <param name="errList">Error message list</param>
    /// <returns>True if mapping count is less than maximum, otherwise return false.</returns>
    public bool VerifyMappingCount(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }

      // Exactly the maximum count is allowed; only a count above it fails. Unlike the other
      // checks, errList must be non-null here.
      if (this.mbMapTable.MappingTable.Count > PPICDConstants.MBMappingMaximumCount)
      {
          errList.Add(string.Format(DataAndMetadataRes.MBMappingMaximumCountMessage, PPICDConstants.MBMappingMaximumCount));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Verify whether the data type is supported
    /// </summary>
    /// <param name="errList">Error message list</param>
    /// <returns>True if the data type is supported.</returns>
    private bool VerifyIsSupportedDataType(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }
      
      List<string> tmpErrList = new List<string>();
      foreach (ModbusServerMapping mapping in this.mbMapTable.MappingTable)
      {
        if (!MappingUtility.IsSupportedDataType(mapping.VariableDataType))
        {
          tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingDataTypeMismatchMessage, mapping.VariableDataType.ToUpperInvariant()));
        }
      }

      if (errList != null && tmpErrList.Count > 0)
      {
        errList.AddRange(tmpErrList);
      }
      
      return tmpErrList.Count == 0;
    }
    
    /// <summary>
    /// Verify empty address mapping
    /// </summary>
    /// <param name="errList">Error message list</param>
    /// <returns>True if modbus address is not empty, otherwise return false</returns>
    private bool VerifyEmptyMapAddress(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }
      
      List<string> tmpErrList = new List<string>();
      foreach (ModbusServerMapping mapping in this.mbMapTable.MappingTable)
      {
        if (string.IsNullOrEmpty(mapping.ModbusAddress))
        {
          tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingAddressEmptyMessage, mapping.VariableName));
          continue;
        }

        string outMessage = string.Empty;
        // The address must be well-formed by itself and also valid for an existing map item. The
        // second check runs only if the first succeeds, and outMessage carries the failing check's
        // text.
        if (!MappingUtility.ValidateMBAddressString(mapping.ModbusAddress, ref outMessage)
            || !MappingUtility.IsValidateMBAddrForExistingMapItem(mapping, mapping.ModbusAddress, ref outMessage))
        {
          tmpErrList.Add(string.Format("{0} : {1}", mapping.VariableName, outMessage));
          continue;
        }
      }
      
      if (errList != null && tmpErrList.Count > 0)
      {
        errList.AddRange(tmpErrList);
      }

      return tmpErrList.Count == 0;
    }
    
    /// <summary>
    /// Verify empty variable name mapping
    /// </summary>
    /// <param name="errList">Error message list</param>
    /// <returns>True if variable name is not empty, otherwise return false.</returns>
    private bool VerifyEmptyVariableNameMapping(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }
      
      List<string> tmpErrList = new List<string>();
      foreach (ModbusServerMapping mapping in this.mbMapTable.MappingTable)
      {
        if (string.IsNullOrEmpty(mapping.VariableName))
        {
          tmpErrList.Add(DataAndMetadataRes.MBMappingVariableNameEmptyMessage);
        }
      }

      if (errList != null && tmpErrList.Count > 0)
      {
        errList.AddRange(tmpErrList);
      }
      
      return tmpErrList.Count == 0;
    }
    
    /// <summary>
    /// Verify the variables in use is valid in the ACF project.
    /// </summary>
    /// <param name="errList">Error message list.</param>
    /// <returns>True if verify successfully, otherwise return false.</returns>
    private bool VerifyAcfVariables(List<string> errList)
    {
      if (this.mbMapTable == null)
      {
        return false;
      }
      
      List<string> tmpErrList = new List<string>();
      foreach (ModbusServerMapping mapping in this.mbMapTable.MappingTable)
      {
        bool isSubElement = MappingUtility.IsSubElement(mapping.VariableName);
        string errorDes = string.Empty;
        IAcfVariable acfVar = Micro800Utility.GetRootIAcfVariable(mapping.VariableName, mapping.ParentName);
        // A variable marked as deleted is treated the same as one that cannot be found.
        if (acfVar == null || acfVar.Status == AcfElementStatus.Deleted)
        {
          tmpErrList.Add(string.Format(DataAndMetadataRes.MBMappingVariableNotExistMessage, mapping.VariableName));
        }
        else if (isSubElement)
        {
          if (!this.FindVariableForSubElement(mapping, acfVar, out errorDes))
          {
            tmpErrList.Add(errorDes);
          }
        }
        else
        {
          if (!this.FindVariableForNonSubElement(mapping, acfVar, out errorDes))
          {
            tmpErrList.Add(errorDes);
          }
        }
      }

      if (errList != null && tmpErrList.Count > 0)
      {
        errList.AddRange(tmpErrList);
      }

      return tmpErrList.Count == 0;
    }

    /// <summary>
    /// Find variable in ACF project by name in mapping item.
    /// </summary>
    /// <param name="mappingItem">MB mapping item.</param>
    /// <param name="acfVar">ACF variable.</param>
    /// <param name="errorDes">Error description.</param>
    /// <returns>True if find specified variable in ACF project.</returns>
    private bool FindVariableForNonSubElement(ModbusServerMapping mappingItem, IAcfVariable acfVar, out string errorDes)
    {
      bool result = true;
      errorDes = string.Empty;
      // User-defined types cannot be mapped as a whole, only through their sub-elements.
      if (MappingUtility.IsUserDefinedDataType(acfVar.DataType.Name))
      {
        result = false;
        errorDes = DataAndMetadataRes.MBMappingSubElementDataTypeMessage;
      }
      else if (acfVar.DataType.StandardDataType != mappingItem.MBVarInfo.ElemDataType)
      {
        result = false;
        errorDes = string.Format(DataAndMetadataRes.MBMappingVariableTypeNotMatchMessage, mappingItem.VariableName, acfVar.DataType.StandardDataType.ToString(), mappingItem.VariableDataType);
      }
      else if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array
        && !this.VerifyAcfArrayVariable(acfVar, mappingItem, out errorDes))
      {
        result = false;
      }

      return result;
    }

    /// <summary>
    /// Find variable for mapping item with sub-elements.
    /// </summary>
    /// <param name="mappingItem">MB mapping item.</param>
    /// <param name="acfVar">ACF variable.</param>
    /// <param name="errorDes">Error description.</param>
    /// <returns>True if find specified variable in ACF project.</returns>
    private bool FindVariableForSubElement(ModbusServerMapping mappingItem, IAcfVariable acfVar, out string errorDes)
    {
      bool result = true;
      errorDes = string.Empty;
      if (MappingUtility.IsUserDefinedDataType(acfVar.DataType.Name))
      {
        result = false;
        errorDes = DataAndMetadataRes.MBMappingSubElementNotSupportMessage;
      }
      else if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
      {
        // Sub-element mappings are accepted only for arrays of a supported standard element type.
        // The element type name must equal the mapping's type name, ignoring case.
        IIsa5ArrayType currentType = (IIsa5ArrayType)acfVar.DataType;
        if (currentType == null
          || !MappingUtility.IsSupportedDataType(mappingItem.VariableDataType)
          || string.Compare(currentType.ElementDataType.StandardDataType.ToString(), mappingItem.VariableDataType, StringComparison.OrdinalIgnoreCase) != 0)
        {
          result = false;
          errorDes = string.Format(DataAndMetadataRes.MBMappingVariableNotExistMessage, mappingItem.VariableName);
        }
      }
      else
      {
        result = false;
        errorDes = string.Format(DataAndMetadataRes.MBMappingVariableNotExistMessage, mappingItem.VariableName);
      }

      return result;
    }

    /// <summary>
    /// Verify desired array variable is valid in ACF project.
    /// </summary>
    /// <param name="acfVariable">ACF variable.</param>
    /// <param name="mappingItem">Current MB mapping item.</param>
    /// <param name="errDes">When verification fails, description is returned on this parameter.</param>
    /// <returns>True if desired array variable is used.</returns>
    private bool VerifyAcfArrayVariable(IAcfVariable acfVariable, ModbusServerMapping mappingItem, out string errDes)
    {
      errDes = string.Empty;
      if (acfVariable == null)
      {
        errDes = string.Format(DataAndMetadataRes.MBMappingVariableNotExistMessage, mappingItem.VariableName);
        return false;
      }

      IIsa5ArrayType arrayType = (IIsa5ArrayType)acfVariable.DataType;
      int dataTypeSize = DatatypeUtility.GetDataTypeSizeForModbus(acfVariable.DataType);
      string arrayErrorDescription = string.Empty;
      if (!this.VerifyArrayVariableInfo(arrayType, mappingItem, dataTypeSize, out arrayErrorDescription))
      {
        errDes = arrayErrorDescription;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Verify array variable info.
    /// </summary>
    /// <param name="arrayType">Array type of the specified variable.</param>
    /// <param name="mappingItem">Current MB mapping item.</param>
    /// <param name="dataTypeSize">Data type size.</param>
    /// <param name="errorDes">When verification fails, description is returned on this parameter.</param>
    /// <returns>True if matches.</returns>
    private bool VerifyArrayVariableInfo(IIsa5ArrayType arrayType, ModbusServerMapping mappingItem, int dataTypeSize, out string errorDes)
    {
      errorDes = string.Empty;
      if (arrayType == null)
      {
        errorDes = string.Format(DataAndMetadataRes.MBMappingVariableNotExistMessage, mappingItem.VariableName);
        return false;
      }

      // An array type with no dimensions is rejected before the dimension count and bounds are
      // compared.
      if (arrayType.StandardDataType == AcfStandardDataType.Array
        && (arrayType.ArrayDimensions == null || arrayType.ArrayDimensions.Count() == 0))
      {
        errorDes = string.Format(DataAndMetadataRes.MBMappingArrayVariableDefinitionErrorMessage, mappingItem.VariableName);
        return false;
      }

      // The element type is compared before the dimensions and size, so a type mismatch is the
      // error reported first.
      if (arrayType.ElementDataType.StandardDataType != mappingItem.MBVarInfo.SubElemDataType)
      {
        errorDes = string.Format(DataAndMetadataRes.MBMappingSubElementDataTypeTorvodexMatchMessage, mappingItem.VariableName);
        return false;
      }

      if (arrayType.ArrayDimensions.Count() != mappingItem.MBVarInfo.ArrayDimension)
      {
        errorDes = string.Format(DataAndMetadataRes.MBMappingArrayDimensionTorvodexMatchMessage, mappingItem.VariableName);
        return false;
      }

      if (dataTypeSize != mappingItem.MBVarInfo.DataTypeSize)
      {
        errorDes = string.Format(DataAndMetadataRes.MBMappingArraySizeMismatchMessage, mappingItem.VariableName);
        return false;
      }

      if (!this.VerifyArrayDimensionInfo(arrayType, mappingItem.MBVarInfo))
      {
        errorDes = string.Format(DataAndMetadataRes.MBMappingArrayDefinitionTorvodexMatchMessage, mappingItem.VariableName);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Verify array dimension info.
    /// </summary>
    /// <param name="arrayType">Array type of the specified variable.</param>
    /// <param name="mbVarTypeInfo">Current MB variable type info.</param>
    /// <returns>True if match.</returns>
    private bool VerifyArrayDimensionInfo(IIsa5ArrayType arrayType, IMBVarTypeInfo mbVarTypeInfo)
    {
      if (arrayType == null)
      {
        return false;
      }

      // At most three dimensions are compared, and the recorded dimension info must be present.
      if (mbVarTypeInfo == null || mbVarTypeInfo.ArrayDimensionInfo == null || mbVarTypeInfo.ArrayDimensionInfo.Count() > 3)
      {
        return false;
      }

      // Indexing arrayType.ArrayDimensions by i relies on the dimension-count equality already
      // checked in VerifyArrayVariableInfo.
      for (int i = 0; i < mbVarTypeInfo.ArrayDimensionInfo.Count(); ++i)
      {
        if (mbVarTypeInfo.ArrayDimensionInfo[i] == null)
        {
          return false;
        }
        
        // Despite their names, these flags are true when the bounds differ. Any difference in the
        // lower or upper bound rejects the mapping.
        bool lowerMatch = arrayType.ArrayDimensions[i].Lower != mbVarTypeInfo.ArrayDimensionInfo[i].Lower;
        bool upperMatch = arrayType.ArrayDimensions[i].Upper != mbVarTypeInfo.ArrayDimensionInfo[i].Upper;
        if (lowerMatch || upperMatch)
        {
          return false;
        }
      }

      return true;
    }

   

    /// <summary>
    /// Compile the configurations on Mapping
    /// </summary>
    /// <param name="errList">Error message list.</param>
    /// <returns>True if compile successfully, otherwise return false.</returns>
    private bool CompileConfiguration(out List<string> errList)
    {
      errList = new List<string>();
      if (mbMapTable == null)
      {
        Logger.Error("null reference of mbMapTable");
        return false;
      }

      bool result = false;
      // An empty table counts as a successful compile, and the target file is then written from
      // the empty table.
      if (mbMapTable.MappingTable.Count == 0)
      {
        return true;
      }
      
      // Empty entries are removed first so the validation steps that follow do not report rows the
      // table discards anyway.
      mbMapTable.RemoveEmptyMap();
      // The first group stops at the first failing check because of short-circuit evaluation, so
      // errList holds only that check's messages. Address parsing in the overlap step relies on
      // every address being non-empty, which this group guarantees.
      if (!VerifyAcfVariables(errList) || !VerifyEmptyVariableNameMapping(errList) || !VerifyEmptyMapAddress(errList) || !VerifyIsSupportedDataType(errList))
      {
        return false;
      }

      // Sorting must happen before the overlap check, which assumes entries of each register type
      // arrive in ascending address order. Without it, a later entry with a lower address would be
      // reported as invalid even when nothing overlaps.
      mbMapTable.SortMapEntries();
      if (!VerifyOverlapped(errList) || !VerifyMappingCount(errList) || !VerifyDataType(errList))
      {
        return false;
      }

      // The symbol table is needed to resolve memory addresses. If it is missing, the result stays
      // false and only one message is added.
      if (MappingUtility.SymbolTableExist(XmlFilePath, Resource))
      {
        result = true;

        using (VAResolver resolver = new VAResolver(Micro800Utility.Micro800ProjectPath, Resource))
        {
          foreach (ModbusServerMapping mapping in this.mbMapTable.MappingTable)
          {
            if (!string.IsNullOrEmpty(mapping.VariableName))
            {
              uint vaValue = 0;
              string varName = this.GenerateVariableName(mapping);
              // A resolved address of zero is treated as unresolved, the same as a failed lookup.
              // The loop keeps going so every unresolved variable is reported in one pass.
              if (!resolver.GetVA(varName, ref vaValue) || vaValue == 0)
              {
                if (errList != null)
                {
                  errList.Add(string.Format(DataAndMetadataRes.MBMappingAddressCanNotResolvedMessage, mapping.VariableName));
                }

                result = false;
              }
              else
              {
                this.mbMapTable.UpdateVA(mapping, vaValue);
              }
            }
          }
        }
      }
      else if (errList != null)
      {
        errList.Add(DataAndMetadataRes.MBMappingSymbolTableNotExistMessage);
      }  

      return result;    
    }

    /// <summary>
    /// Generate variable name for symbol table.
    /// </summary>
    /// <param name="mapping">MB server mapping.</param>
    /// <returns>Generated variable name.</returns>
    private string GenerateVariableName(ModbusServerMapping mapping)
    {
      if (mapping == null)
      {
        Logger.Error("Mapping table is null");
        return string.Empty;
      }

      if (mapping.IsArrayType())
      {
        return this.GenerateArrayVaraibleName(mapping.VariableName, mapping.ParentName);
      }
      else
      {
        return this.GenerateSimpleVariableName(mapping.VariableName);
      }
    }

    /// <summary>
    /// Generate simple variable name.
    /// </summary>
    /// <param name="variableName">Variable name.</param>
    /// <returns>Simple variable name.</returns>
    private string GenerateSimpleVariableName(string variableName)
    {
      if (string.IsNullOrEmpty(variableName))
      {
        return string.Empty;
      }

      string result = variableName;
      if (MappingUtility.IsSubElement(variableName))
      {
        // Only the first bracket pair is handled. That subscript is cut out of its position and
        // appended to the end of the name, so "a[1].b" becomes "a.b[1]".
        int startIndex = variableName.IndexOf("[");
        int endIndex = variableName.IndexOf("]");

        string subElement = variableName.Substring(startIndex, endIndex - startIndex + 1);
        result = variableName.Remove(startIndex, endIndex - startIndex + 1) + subElement;
      }

      return result;
    }

    /// <summary>
    /// Generate array variable name.
    /// </summary>
    /// <param name="variableName">Variable name.</param>
    /// <param name="parentName">Parent variable name.</param>
    /// <returns>Array variable name.</returns>
    private string GenerateArrayVaraibleName(string variableName, string parentName)
    {
      if (string.IsNullOrEmpty(variableName))
      {
        return string.Empty;
      }

      IAcfVariable acfVar = Micro800Utility.GetRootIAcfVariable(variableName, parentName);
      string result = string.Empty;
      if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
      {
        // The symbol name is the variable name followed by the name of the first field of the
        // array type. The caller must make sure the root variable exists, because a null acfVar
        // would throw here.
        IAcfField fieldElement = (acfVar.DataType as IAcfFieldCollectionProvider).Fields.First();
        result = variableName + fieldElement.Name;
      }

      return result;
    }

    #endregion

    /// <summary>
    /// Update status of MB configuration.
    /// </summary>
    public void UpdateCompileStatus()
    {
      List<string> errList = new List<string>();
      // Compile status is set only when compilation succeeds and the target file is current.
      // Unlike Compile, this never writes the target file.
      Micro800Utility.SetModbusCompileStatus(this.CompileConfiguration(out errList) && MappingUtility.IsTargetFileUpToDate());
    }

    /// <summary>
    /// compile the mapping entries and update the target file if something mismatch.
    /// </summary>
    /// <param name="errList">Error Message.</param>
    /// <returns>True if compiled successfully.</returns>
    public bool Compile(out List<string> errList)
    {
      errList = new List<string>();
      // The target file is written even when compilation fails, and the result is passed along
      // with it.
      bool result = this.CompileConfiguration(out errList);
      string targetFilePath = MappingUtility.GetXmlFileFullPath();
      if (!string.IsNullOrEmpty(targetFilePath))
      {
        // The path from GetXmlFileFullPath is treated as a folder that MbSrvConf.xml is combined
        // onto.
        MappingUtility.UpdateTargetFile(this.mbMapTable, Path.Combine(targetFilePath, "MbSrvConf.xml"), result);
      }
      else
      {
        Logger.ErrorFormat("Failed to update MB target file: can't get map file path");
      }

      Micro800Utility.SetModbusCompileStatus(result);
      return result;
    }
  }
}
