/*
 * Validates controller address strings (for example PLC file addresses, Modbus registers and tag
 * names) against rule tables that are embedded as XML, one table per protocol. ValidateAddress
 * loads the table on first use through GetXMLRules and LoadXML into the shared static m_dtRules,
 * and loads it again whenever the protocol changes. It then filters the rows by protocol and
 * controller code and tries each row's anchored regex in turn. A matching row passes through
 * ProcessDataType and then ProcessAdvancedRules, which sends it by protocol and controller to a
 * family-specific range check. The helpers return VALIDATION_SKIP to try the next row,
 * VALIDATION_CONTINUE to accept the row, or a final error code; the tag-name helpers also read the
 * view that ValidateAddress has just filtered.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;
using System.Xml.Linq;
using JALROTIX.PVcValidationLibrary.Enumerations;

namespace JALROTIX.PVcValidationLibrary
{
    public static class ValidationLibrary
    {
        public const int ERROR_BAD_DATATYPE = 3016;
        public const int ERROR_BAD_ADDRESS = 3015;
        /// <summary>
        /// ADDRESS_VALID and ERROR_BAD_ADDRESS are final results for callers, and
        /// VALIDATION_FAILURE means the rules could not be loaded or an exception occurred.
        /// VALIDATION_SKIP and VALIDATION_CONTINUE pass only between the per-row helpers and
        /// ValidateAddress.
        /// </summary>
        public const int ADDRESS_VALID = 0;
        public const int VALIDATION_FAILURE = 1;
        public const int VALIDATION_SKIP = 2;
        public const int VALIDATION_CONTINUE = 3;

        /// <summary>
        /// Holds the flattened rules for one protocol at a time. ValidateAddress sets its
        /// DefaultView.RowFilter, and ProcessAdvancedRulesCIP and ProcessAdvancedRulesCompactLogix
        /// read that same filtered view.
        /// </summary>
        static DataTable m_dtRules;
        /// <summary>
        /// Starts as DF1 even though no rules are loaded yet. The first call still loads, because
        /// the row-count test in ValidateAddress sees an empty table.
        /// </summary>
        static EnumProtocol m_CurrentProtocol;

        static ValidationLibrary()
        {
            m_CurrentProtocol = EnumProtocol.DF1;
            m_dtRules = new DataTable();

            // LoadXML fills rows through ItemArray in exactly this column order, so reordering or
            // inserting columns here misaligns every loaded value. FileType, Supported and Access
            // are ints, converted from the XML strings during loading.
            DataColumn[] columns = new DataColumn[8];
            columns[0] = new DataColumn("Protocol", typeof(string));
            columns[1] = new DataColumn("Controller", typeof(string));
            columns[2] = new DataColumn("FileType", typeof(int));
            columns[3] = new DataColumn("AddressFormat", typeof(string));
            columns[4] = new DataColumn("Supported", typeof(int));
            columns[5] = new DataColumn("DataType", typeof(string));
            columns[6] = new DataColumn("Access", typeof(int));
            columns[7] = new DataColumn("Advanced", typeof(string));

            m_dtRules.Columns.AddRange(columns);
        }

        #region Load Methods

        /// <summary>
        /// Load XML document into a data table
        /// </summary>
        /// <param name="eProtocol">Communication protocol</param>
        /// <returns>A boolean value indicated if XML was loaded successfully</returns>
        static bool LoadXML(EnumProtocol eProtocol)
        {
            // Returns false when the protocol has no rules resource or when any step throws, such
            // as malformed XML, a missing *_Id column or a non-numeric value; it never lets an
            // exception escape.
            bool bLoadSuccessful = false;

            try
            {
                string strValidationRules = GetXMLRules(eProtocol);
                if (string.IsNullOrEmpty(strValidationRules))
                {
                    return bLoadSuccessful;
                }

                XDocument docValidationRules = XDocument.Parse(strValidationRules);

                // use datasets to construct tables
                DataSet ds = new DataSet();
                // DataSet.ReadXml infers one table per nested element level and links parent to
                // child through generated *_Id columns. The joins below treat tables 0 to 3 as the
                // protocol, controller, file-type and address-format levels, chained by
                // Protocol_Id, Controller_Id and FileType_Id.
                ds.ReadXml(docValidationRules.CreateReader());

                // The three LINQ joins are deferred, so they run only when the foreach below
                // enumerates them, which happens after the table has been cleared. An exception
                // there leaves whatever rows were added before it.
                var pcfaJoin =
                    from p in ds.Tables[0].AsEnumerable()
                    join c in ds.Tables[1].AsEnumerable()
                    on p.Field<int>("Protocol_Id")
                    equals c.Field<int>("Protocol_Id")
                    select new { Protocol = p, CF = c };

                var pcfacJoin =
                    from a in pcfaJoin
                    join c in ds.Tables[2].AsEnumerable()
                    on a.CF.Field<int>("Controller_Id")
                    equals c.Field<int>("Controller_Id")
                    select new { PCFA = a, C = c };

                var pcfaUnion =
                    from a in pcfacJoin
                    join f in ds.Tables[3].AsEnumerable()
                    on a.C.Field<int>("FileType_Id")
                    equals f.Field<int>("FileType_Id")
                    select new
                    {
                        // Each result is one address-format leaf, carrying the "val" text of its
                        // protocol, controller and file-type ancestors and its own rule
                        // attributes.
                        Protocol = a.PCFA.Protocol.Field<string>("val"),
                        Controller = a.PCFA.CF.Field<string>("val"),
                        FileType = a.C.Field<string>("val"),
                        AddressFormat = f.Field<string>("val"),
                        Supported = f.Field<string>("supported"),
                        DataType = f.Field<string>("datatype"),
                        Access = f.Field<string>("access"),
                        Advanced = f.Field<string>("advanced")
                    };

                // Clearing first makes a protocol switch replace the previous protocol's rules
                // rather than add to them.
                m_dtRules.Rows.Clear();

                foreach (var dr in pcfaUnion)
                {
                    DataRow newRow = m_dtRules.NewRow();
                    // Convert.ToInt32 on a null string returns 0, so a missing supported or access
                    // attribute loads as 0; a non-numeric value throws and makes the load fail.
                    newRow.ItemArray = new object[] { dr.Protocol, dr.Controller, Convert.ToInt32(dr.FileType), 
                dr.AddressFormat, Convert.ToInt32(dr.Supported), dr.DataType, Convert.ToInt32(dr.Access), dr.Advanced };
                    m_dtRules.Rows.Add(newRow);
                }

                bLoadSuccessful = true;
            }
            catch (Exception)
            {
                bLoadSuccessful = false;
            }

            return bLoadSuccessful;
        }
        #endregion

        #region Validate Methods
        /// <summary>
        /// Validate whether the address is valid or not
        /// </summary>
        /// <param name="address">Address</param>
        /// <param name="eProtocol">Communication protocol</param>
        /// <param name="eController">Controller</param>
        /// <param name="eDataType">Data type</param>
        /// <param name="controllerSettings">Controller settings</param>
        /// <returns>0: valid, 3015: address format incorrect, 1: validation failure</returns>
        public static int ValidateAddress(string address, EnumProtocol eProtocol, EnumController eController, 
            EnumPVcDataType eDataType, object controllerSettings)
        {
            int nIsValid = VALIDATION_FAILURE;
            // A null address throws here, outside the try block, so the exception reaches the
            // caller instead of becoming VALIDATION_FAILURE.
            address = address.Trim();         

            try
            {
                // check if rules loaded, if not load else
                if (m_dtRules.Rows.Count == 0 || eProtocol != m_CurrentProtocol)
                {
                    bool loadResult = LoadXML(eProtocol);
                    if (!loadResult)
                    {
                        return nIsValid;
                    }
                    m_CurrentProtocol = eProtocol;
                }

                string strFilter = string.Empty;
                // Matches any row whose Protocol or Controller text contains the enum's integer in
                // parentheses, so one rule row can serve several protocols or controllers. The
                // parentheses keep code 1 from matching a row that lists only (11).
                strFilter = string.Format("Protocol LIKE '*({0})*'", (int)eProtocol);
                strFilter += string.Format(" AND Controller LIKE '*({0})*'", (int)eController);

                // Later helpers rely on this filter, because they read m_dtRules.DefaultView
                // rather than filtering again.
                m_dtRules.DefaultView.RowFilter = strFilter;

                bool bSupported = false;

                foreach (DataRowView drView in m_dtRules.DefaultView)
                {
                    DataRow dr = drView.Row;

                    string strFormat = (string)dr["AddressFormat"];
                    strFormat = strFormat.Trim();
                    // Anchoring makes the whole address match the format, so a pattern P becomes
                    // ^P$. The anchored string is also what the helpers use to pull named groups
                    // such as word, bit and slot.
                    strFormat = strFormat.Insert(0, "^");
                    strFormat = strFormat.Insert(strFormat.Length, "$");

                    // A missing Advanced or DataType attribute is stored as DBNull, and this cast
                    // then throws; the catch below turns that into VALIDATION_FAILURE.
                    string strSettings = (string)dr["Advanced"];
                    string strDataTypes = (string)dr["DataType"];
                    int nFileType = (int)dr["FileType"];                    

                    // The comparison ignores case, so a lowercase address matches an uppercase
                    // format.
                    if(Regex.IsMatch(address, strFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                    {
                        // Validate that the DataType supported by the address                                               
                        int nReturnCode = ProcessDataType(address, strFormat, strDataTypes, eProtocol, eController, eDataType);

                        // The advanced range checks run only for rows whose data-type list accepts
                        // eDataType.
                        if (nReturnCode == VALIDATION_CONTINUE)
                        {
                            // Process advanced features of the address if any
                            nReturnCode = ProcessAdvancedRules(address, nFileType, 
                                strSettings, strFormat, eProtocol, eController, controllerSettings);
                        }

                        // Rows are tried in view order, and the first row whose checks return
                        // VALIDATION_CONTINUE decides the result.
                        if (nReturnCode == VALIDATION_SKIP)
                        {
                            continue;
                        }
                        else if (nReturnCode == VALIDATION_CONTINUE)
                        {
                            // Atleast some file type with given address format is supported
                            bSupported = true;
                            // The row's Supported value decides the result: 1 makes the address
                            // valid, and any other value (0 when the attribute was absent) reports
                            // ERROR_BAD_ADDRESS.
                            if ((int)dr["Supported"] == 1)
                            {
                                // if Addresss is supported, update final status
                                nIsValid = ADDRESS_VALID;
                                break;
                            }                                                       
                            else
                            {
                                nIsValid = ERROR_BAD_ADDRESS;
                                break;
                            }
                        }
                        else
                        {
                            // Any other code, such as ERROR_BAD_ADDRESS from a helper, stops the
                            // search. nIsValid is still VALIDATION_FAILURE and bSupported is still
                            // false, so the check below turns it into ERROR_BAD_ADDRESS.
                            break;
                        }                        
                    }
                }

                // Reached when no format matched, every matching row was skipped, or a helper
                // returned an error, and in each case the result is ERROR_BAD_ADDRESS.
                if(!bSupported)
                {
                    nIsValid = ERROR_BAD_ADDRESS;
                }
                
            }
            catch
            {
                // Covers regex, conversion and lookup exceptions raised in any helper, for example
                // Convert.ToInt32 on an empty named group.
                nIsValid = VALIDATION_FAILURE;
            }

            return nIsValid;
        }

        /// <summary>
        /// Processes the rules for the address based on data type
        /// </summary>
        /// <param name="address">Address</param>
        /// <param name="addressFormat">Validation format</param>
        /// <param name="datatypes">Supported data types</param>
        /// <returns>Continue if the data type is supported, else skip</returns>
        static int ProcessDataType(string address, string addressFormat, string datatypes,
            EnumProtocol eProtocol, EnumController eController, EnumPVcDataType eDataType)
        {
            int nRetCode = VALIDATION_SKIP; 
            // The data-type list is comma-separated and compared as exact strings without
            // trimming. With "1,3", code 3 gives VALIDATION_CONTINUE, while code 13 gives
            // VALIDATION_SKIP, and so would " 3" written with a leading space.
            string[] listDataTypes = datatypes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            //check for null/ blank data types
            if(listDataTypes.Length == 0)
            {
                return VALIDATION_SKIP;    
            }

            if (listDataTypes.Contains(((int)eDataType).ToString()))
            {
                nRetCode = VALIDATION_CONTINUE;
            }
            else
            {
                nRetCode = VALIDATION_SKIP;
            }

            return nRetCode;
        }

        /// <summary>
        /// Apply advanced settings validation rules
        /// </summary>
        static int ProcessAdvancedRules(string address, int fileType, string ruleSettings, string addressFormat,
            EnumProtocol eProtocol, EnumController eController, object controllerSettings)
        {
            // Protocol and controller pairs that are not listed below keep this
            // VALIDATION_CONTINUE and so pass with no advanced check. The (string) casts throw
            // InvalidCastException for non-string settings objects, which ValidateAddress reports
            // as VALIDATION_FAILURE; the SLC helper receives the raw object because it accepts
            // either form.
            int returnCode = VALIDATION_CONTINUE;

            switch (eProtocol)
            {
                case EnumProtocol.MODBUS:
                case EnumProtocol.MODBUS_ASCII:
                case EnumProtocol.MODBUS_UNSOLICITED:
                case EnumProtocol.MODBUS_ETHERNET:                    
                    returnCode = ProcessAdvancedRulesModbus(address, ruleSettings, addressFormat, eProtocol, eController, (string)controllerSettings);
                    break;

                case EnumProtocol.DF1:
                    switch (eController)
                    {
                                                                    
                        case EnumController.MICROLOGIX:
                            returnCode = ProcessAdvancedRulesMicroLogix(address, ruleSettings, addressFormat, eProtocol, eController, (string)controllerSettings);
                            break;

                        case EnumController.SLC_500_FIXED_IO:
                        case EnumController.SLC_5_01:
                        case EnumController.SLC_5_02:
                        case EnumController.SLC_5_03:
                        case EnumController.SLC_5_04:
                        case EnumController.SLC_5_05:
                            returnCode = ProcessAdvancedRulesSLC(address, fileType, ruleSettings, 
                                addressFormat, eProtocol, eController, controllerSettings);                            
                            break;

                        case EnumController.PLC_5:
                            returnCode = ProcessAdvancedRulesPLC5(address, fileType, ruleSettings, addressFormat, 
                                eProtocol, eController, (string)controllerSettings);
                            break;
                    }

                    break;

                case EnumProtocol.CONTROLLOGIX_ETHERNET:
                    switch (eController)
                    {
                        case EnumController.ENI_MICROLOGIX:                                                
                        case EnumController.MICROLOGIX_1100:
                        case EnumController.MICROLOGIX_1400:
                            returnCode = ProcessAdvancedRulesMicroLogix(address, ruleSettings, addressFormat, 
                                eProtocol, eController, (string)controllerSettings);
                            break;

                        case EnumController.ENI_SLC_500_FIXED_IO:
                        case EnumController.ENI_SLC_500_MODULAR_IO:
                            returnCode = ProcessAdvancedRulesSLC(address, fileType, ruleSettings, 
                                addressFormat, eProtocol, eController, controllerSettings);                            
                            break;

                        case EnumController.ENI_PLC_5:
                            returnCode = ProcessAdvancedRulesPLC5(address, fileType, ruleSettings, 
                                addressFormat, eProtocol, eController, (string)controllerSettings);
                            break;

                        case EnumController.COMPACT_LOGIX_5300:
                            returnCode = ProcessAdvancedRulesCompactLogix(address, ruleSettings, addressFormat, 
                                eProtocol, eController, (string)controllerSettings);
                            break;
                    }
                    break;

                case EnumProtocol.ALLENBRADLEY_DH485:
                    switch (eController)
                    {
                        case EnumController.MICROLOGIX:
                            returnCode = ProcessAdvancedRulesMicroLogix(address, ruleSettings, addressFormat, 
                                eProtocol, eController, (string)controllerSettings);
                            break;

                        case EnumController.SLC_500_FIXED_IO:
                        case EnumController.SLC_500_MODULAR_IO:
                            returnCode = ProcessAdvancedRulesSLC(address, fileType, ruleSettings, addressFormat, 
                                eProtocol, eController, controllerSettings);
                            break;
                    }
                    break;

                case EnumProtocol.ALLENBRADLEY_MICRO800_SERIAL:
                case EnumProtocol.ALLENBRADLEY_MICRO800_ETHERNET:
                    returnCode = ProcessAdvancedRulesCIP(address, ruleSettings, addressFormat, 
                        eProtocol, eController, (string)controllerSettings);
                    break;

                case EnumProtocol.ALLENBRADLEY_ETHERNET:
                    switch (eController)
                    {                        
                        case EnumController.SLC_5_05_OPEN:
                            returnCode = ProcessAdvancedRulesSLC(address, fileType, ruleSettings,
                                addressFormat, eProtocol, eController, controllerSettings);
                            break;

                        case EnumController.PLC_5_FAMILY:
                            returnCode = ProcessAdvancedRulesPLC5(address, fileType, ruleSettings, 
                                addressFormat, eProtocol, eController, (string)controllerSettings);
                            break;
                    }
                    break;
            }

            return returnCode;
        }

        /// <summary>
        /// Advanced validation rules for the PLC-5 controller channel
        /// </summary>
        static int ProcessAdvancedRulesPLC5(string address, int fileType, string ruleSettings, string addressFormat,
            EnumProtocol eProtocol, EnumController eController, string controllerSettings)
        {
            int nConstraint = VALIDATION_CONTINUE;
            // Null becomes empty, and splitting "" yields one empty element, so settingLimits[0]
            // is "" for null or empty settings and for settings that begin with a comma.
            controllerSettings = controllerSettings == null ? string.Empty : controllerSettings; 
            string[] settingLimits = controllerSettings.Split(',');

            if (eProtocol == EnumProtocol.CONTROLLOGIX_ETHERNET || eProtocol == EnumProtocol.ALLENBRADLEY_ETHERNET)
            {
                // On the two Ethernet protocols an empty first controller setting rejects the
                // address outright, ending the search in ValidateAddress.
                if (settingLimits[0] == "")
                {
                    return ERROR_BAD_ADDRESS;
                }
            }

            if (string.IsNullOrEmpty(ruleSettings))
            {
                return VALIDATION_CONTINUE;
            }

            // The rule is read as "kind,max", where kind C or A picks the formula below. A rule
            // with no comma makes limits[1] throw, which ends in VALIDATION_FAILURE.
            string[] limits = ruleSettings.Split(',');

            int nBase = 10;
            
            switch ((EnumFileType)fileType)
            {
                case EnumFileType.INPUT:
                case EnumFileType.OUTPUT:                    
                    // Input and output file addresses, and their limit, are parsed as octal. For
                    // example, word "17" becomes 15; the other file types use decimal.
                    nBase = 8;
                    break;

                default:
                    break;
            }

            //get the octal numbers from address
            Match match = Regex.Match(address, addressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            // A group that is absent from the format, or that captured nothing, yields "", and the
            // conversion then throws.
            int word = Convert.ToInt32(match.Groups["word"].Value, nBase);
            int bit = Convert.ToInt32(match.Groups["bit"].Value, nBase);
            
            int nMaxWordOrByte = Convert.ToInt32(limits[1], nBase);

            // C compares an absolute bit index. For example, octal word "10" (8) and bit "17" (15)
            // give 8*16+15 = 143, so a row with max 127 is skipped.
            if (limits[0] == "C")
            {
                if ((word * 16 + bit) > nMaxWordOrByte)
                {
                    nConstraint = VALIDATION_SKIP;
                }
                
            }
            else if(limits[0] == "A")
            {
                // A uses integer division on the bit. For example, word 4 and bit 5 give 4+5/2 =
                // 6.
                if ((word + bit / 2) > nMaxWordOrByte)
                {
                    nConstraint = VALIDATION_SKIP;
                }
            }

            return nConstraint;
        }

        /// <summary>
        /// Advanced validation rules for the SLC controller channel
        /// </summary>
        static int ProcessAdvancedRulesSLC(string address, int fileType, string ruleSettings, string addressFormat,
            EnumProtocol eProtocol, EnumController eController, object controllerSettings)
        {
            int nConstraint = VALIDATION_CONTINUE;
            SLCControllerSettings cs = null;
            string slotSettings = string.Empty;
            char[] delimiters = new char[] { ',' };
            EnumFileType eFileType = (EnumFileType)fileType;
            
            // Settings arrive either as an SLCControllerSettings object carrying slot
            // configuration, or as a comma-separated string. Any other type leaves cs null and
            // slotSettings empty.
            if (controllerSettings is SLCControllerSettings)
            {
                cs = (SLCControllerSettings)controllerSettings;      
                slotSettings = cs.controllerAddress;
            }
            else if (controllerSettings is string)
            {
                // With string settings, input and output addresses are accepted here without any
                // slot or range check.
                if (eFileType == EnumFileType.INPUT || eFileType == EnumFileType.OUTPUT)
                {
                    // no Slot based address changes needed
                    return VALIDATION_CONTINUE;
                }

                string[] cSettings = ((string)controllerSettings).Split(delimiters);
                slotSettings = cSettings[0];
            }

            if (eProtocol == EnumProtocol.CONTROLLOGIX_ETHERNET || eProtocol == EnumProtocol.ALLENBRADLEY_ETHERNET)
            {
                // On the Ethernet protocols the controller address (the first string field or
                // cs.controllerAddress) must not be empty.
                if (slotSettings == "")
                {
                    return ERROR_BAD_ADDRESS;
                }
            }
            
            if (string.IsNullOrEmpty(ruleSettings))
            {
                return VALIDATION_CONTINUE;
            }

            string[] limits = ruleSettings.Split(delimiters);
            
            if (eFileType == EnumFileType.INPUT || eFileType == EnumFileType.OUTPUT)
            {
                // A SLOT rule requires the address's slot group to name a configured slot, and
                // then limits word and bit to that slot's word count; an unconfigured slot is
                // skipped.
                if (limits[0] == "SLOT")
                {
                    Match match = Regex.Match(address, addressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                    int nSlot = Convert.ToInt32(match.Groups["slot"].Value);

                    // Single throws when the same slot number appears more than once in the
                    // configuration, which ends in VALIDATION_FAILURE.
                    if (cs.listSLCConfigData.Any(slot => slot.m_SlotNumber == nSlot))
                    {
                        int nInputWords = cs.listSLCConfigData.Single(slot => slot.m_SlotNumber == nSlot).m_InputWords;
                        int nOutputWords = cs.listSLCConfigData.Single(slot => slot.m_SlotNumber == nSlot).m_OutputWords;

                        // increment for base rack
                        switch (eProtocol)
                        {                            
                            case EnumProtocol.DF1:
                            case EnumProtocol.CONTROLLOGIX_ETHERNET:
                            case EnumProtocol.ALLENBRADLEY_ETHERNET:
                                // A slot configured with zero words for the addressed file type is
                                // skipped on these protocols. DH485 instead adds one word, so a
                                // slot with zero input words still accepts word 0.
                                if (eFileType == EnumFileType.INPUT && nInputWords == 0 ||
                                    eFileType == EnumFileType.OUTPUT && nOutputWords == 0)
                                {
                                    nConstraint = VALIDATION_SKIP;
                                }
                                
                                break;

                            case EnumProtocol.ALLENBRADLEY_DH485:
                                nInputWords++;
                                nOutputWords++;                                
                                break; 
                        }

                        // The word must be below the slot's word count, and a word with a bit must
                        // stay below count*16. With 2 input words, word 1 bit 15 gives 31 < 32 and
                        // is accepted, while word 2 is skipped.
                        if (match.Groups["word"].Success)
                        {
                            int word = Convert.ToInt32(match.Groups["word"].Value);
                            if (eFileType == EnumFileType.INPUT && word >= nInputWords ||
                                eFileType == EnumFileType.OUTPUT && word >= nOutputWords)
                            {
                                nConstraint = VALIDATION_SKIP;
                            }
                            else if (match.Groups["bit"].Success)
                            {
                                int bit = Convert.ToInt32(match.Groups["bit"].Value);
                                if (eFileType == EnumFileType.INPUT && ((word * 16 + bit) >= (nInputWords * 16)) ||
                                eFileType == EnumFileType.OUTPUT && ((word * 16 + bit) >= (nOutputWords * 16)))
                                {
                                    nConstraint = VALIDATION_SKIP;
                                }
                            }
                        }
                        else if (match.Groups["bit"].Success)
                        {
                            // A bit-only address counts bits from the start of the slot, so 2
                            // words allow bits 0 to 31.
                            int bit = Convert.ToInt32(match.Groups["bit"].Value);
                            if (eFileType == EnumFileType.INPUT && bit >= (nInputWords * 16) ||
                                    eFileType == EnumFileType.OUTPUT && bit >= (nOutputWords * 16))
                            {
                                nConstraint = VALIDATION_SKIP;
                            }
                        }
                    }
                    else
                    {
                        nConstraint = VALIDATION_SKIP;
                    }
                }
            }

            // This check runs for any two-part rule, whether or not the slot check ran. It can
            // only change the result to VALIDATION_SKIP and never clears an earlier skip.
            if(limits.Length == 2)
            {
                Match match = Regex.Match(address, addressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                int word = Convert.ToInt32(match.Groups["word"].Value);
                int bit = Convert.ToInt32(match.Groups["bit"].Value);

                int nLimit = Convert.ToInt32(limits[1]);
                if (limits[0] == "C")
                {
                    if ((word * 16 + bit) > nLimit)
                    {
                        nConstraint = VALIDATION_SKIP;
                    }
                }
                else if (limits[0] == "A")
                {
                    // Unlike the PLC-5 helper, A here is word*2+bit in decimal. For example, word
                    // 3 and bit 1 give 7.
                    if ((word * 2 + bit) > nLimit)
                    {
                        nConstraint = VALIDATION_SKIP;
                    }
                }
            }

            return nConstraint;
        }

        /// <summary>
        /// Validate the tag name
        /// </summary>
        static int ProcessAdvancedRulesCIP(string address, string ruleSettings, string addressFormat,
            EnumProtocol eProtocol, EnumController eController, string controllerSettings)
        {
            int nIsValid = VALIDATION_CONTINUE;

            // check for valid tag only, no settings to validate
            if (ruleSettings != "MAIN")
            {
                return ERROR_BAD_ADDRESS;
            }

            // The helper patterns come from rows in the view already filtered by ValidateAddress,
            // selected by their Advanced tag. First throws when a tag is absent, and these
            // patterns are used without the ^ and $ anchors.
            var validNames = from rowView in m_dtRules.DefaultView.Cast<DataRowView>()
                          where (string)rowView.Row["Advanced"] == "NAME"
                          select rowView;

            string strNameAddressFormat = (string)validNames.First().Row["AddressFormat"];
            
            validNames = from rowView in m_dtRules.DefaultView.Cast<DataRowView>()
                         where (string)rowView.Row["Advanced"] == "NAMEARRAY"
                         select rowView;

            string strNameArrayAddressFormat = (string)validNames.First().Row["AddressFormat"];

            validNames = from rowView in m_dtRules.DefaultView.Cast<DataRowView>()
                         where (string)rowView.Row["Advanced"] == "STRING"
                         select rowView;
            
            string strStringAddressFormat = (string)validNames.First().Row["AddressFormat"];

            validNames = from rowView in m_dtRules.DefaultView.Cast<DataRowView>()
                         where (string)rowView.Row["Advanced"] == "NAMEARRAYSTRING"
                         select rowView;

            string strStringArrayAddressFormat = (string)validNames.First().Row["AddressFormat"];

            char[] delimiters = new char[] { '.' };
            // Each dot-separated segment is checked on its own, and empty segments are dropped, so
            // "A..B" checks A and B.
            string[] tags = address.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < tags.Length; i++)
            {
                string strFormat = string.Empty;

                // The name-array pattern is tried first, then string, then string array. If none
                // matches, strFormat stays empty: the empty pattern matches with no name group,
                // and the loop below ends with VALIDATION_CONTINUE.
                if (Regex.IsMatch(tags[i], strNameArrayAddressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                {
                    strFormat = strNameArrayAddressFormat;
                }
                else if (Regex.IsMatch(tags[i], strStringAddressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                {
                    strFormat = strStringAddressFormat;
                }
                else if (Regex.IsMatch(tags[i], strStringArrayAddressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                {
                    strFormat = strStringArrayAddressFormat;
                }

                Match match = Regex.Match(tags[i], strFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                // check for Name attributes
                string strName = match.Groups["name"].Value;

                // An empty name ends the scan and accepts the address, leaving any later segments
                // unchecked.
                if (string.IsNullOrEmpty(strName))
                {
                    nIsValid = VALIDATION_CONTINUE;
                    break;
                }

                // The length limit is 40, or 48 when the name contains "Program:", plus one per
                // whitespace character. For example, "Program:Main Tag" has one space, so its
                // limit is 49.
                int nTagLimit = Regex.IsMatch(strName, "Program:", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant) ?
                    48 : 40;

                int nTagSpaces = Regex.Matches(strName, @"\s").Count;
                nTagLimit += nTagSpaces;

                if (!Regex.IsMatch(strName, strNameAddressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant) ||
                    strName.Length > nTagLimit)
                {
                    nIsValid = ERROR_BAD_ADDRESS;
                    break;
                }

                // check for bit attributes - remove these attributes for MSG instruction tags
                string strBit = match.Groups["bit"].Value;                

                // A segment with a bit suffix ends the scan with acceptance, so segments after it
                // are not checked.
                if (strBit != string.Empty)
                {
                    nIsValid = VALIDATION_CONTINUE;
                    break;
                }
            }

            return nIsValid;
        }

        /// <summary>
        /// Advanced validation rules for the CompactLogix controller channel
        /// </summary>
        static int ProcessAdvancedRulesCompactLogix(string address, string ruleSettings, string addressFormat,
    EnumProtocol eProtocol, EnumController eController, string controllerSettings)
        {
            int nIsValid = VALIDATION_CONTINUE;

            // check for valid tag only, no settings to validate
            if (ruleSettings != "MAIN")
            {
                return ERROR_BAD_ADDRESS;
            }

            // Every segment is matched against the single NAMEARRAYBITARRAY pattern, and its name
            // part is then checked against the NAME pattern; First throws when either tag is
            // missing from the filtered view.
            var validNames = from rowView in m_dtRules.DefaultView.Cast<DataRowView>()
                             where (string)rowView.Row["Advanced"] == "NAME"
                             select rowView;

            string strNameAddressFormat = (string)validNames.First().Row["AddressFormat"];

            validNames = from rowView in m_dtRules.DefaultView.Cast<DataRowView>()
                         where (string)rowView.Row["Advanced"] == "NAMEARRAYBITARRAY"
                         select rowView;

            string strNameArrayWithBitsAddressFormat = (string)validNames.First().Row["AddressFormat"];

            char[] delimiters = new char[] { '.' };
            string[] tags = address.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            int nTags = tags.Length;

            for (int i = 0; i < nTags; i++)
            {
                Match match = Regex.Match(tags[i], strNameArrayWithBitsAddressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                // check for Name attributes
                string strName = match.Groups["name"].Value;
                string strBitArray = match.Groups["bitarr"].Value;

                // A segment with no name, or with a bit array, is allowed only in the last
                // position. For "A.B.C", such a B gives ERROR_BAD_ADDRESS, while such a C gives
                // VALIDATION_CONTINUE.
                if(string.IsNullOrEmpty(strName))
                {
                    if (i == nTags - 1)
                    {
                        nIsValid = VALIDATION_CONTINUE;
                    }
                    else
                    {
                        nIsValid = ERROR_BAD_ADDRESS;
                    }
                    break;
                }

                if (!string.IsNullOrEmpty(strBitArray))
                {
                    if (i == nTags - 1)
                    {
                        nIsValid = VALIDATION_CONTINUE;
                    }
                    else
                    {
                        nIsValid = ERROR_BAD_ADDRESS;
                    }
                    break;
                }

                // Unlike the CIP helper, the "Program:" test here looks at the whole segment,
                // while the spaces are still counted in the name alone.
                int nTagLimit = Regex.IsMatch(tags[i], "Program:", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant) ?
                    48 : 40;

                int nTagSpaces = Regex.Matches(strName, @"\s").Count;
                nTagLimit += nTagSpaces;

                if (!Regex.IsMatch(strName, strNameAddressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant) ||
                    strName.Length > nTagLimit)
                {
                    nIsValid = ERROR_BAD_ADDRESS;
                    break;
                }
            }

            return nIsValid;
        }

        /// <summary>
        /// Validate according to the MicroLogix rules
        /// </summary>
        static int ProcessAdvancedRulesMicroLogix(string address, string ruleSettings, string addressFormat,
            EnumProtocol eProtocol, EnumController eController, string controllerSettings)
        {
            int nConstraint = VALIDATION_CONTINUE;           
            controllerSettings = controllerSettings == null ? string.Empty : controllerSettings;
            char[] delimiters = new char[] { ',' };
            string[] settingLimits = controllerSettings.Split(delimiters);

            // Only CONTROLLOGIX_ETHERNET requires a non-empty first controller setting; DF1 and
            // DH485 MicroLogix rows skip this check.
            if (eProtocol == EnumProtocol.CONTROLLOGIX_ETHERNET)
            {
                if (settingLimits[0] == "")
                {
                    return ERROR_BAD_ADDRESS;
                }
            }

            if (string.IsNullOrEmpty(ruleSettings))
            {
                return VALIDATION_CONTINUE;
            }

            // The rule is "kind,max" read in decimal, and word and bit must both be present in the
            // format or the conversions throw.
            string[] limits = ruleSettings.Split(delimiters);

            Match match = Regex.Match(address, addressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            int word = Convert.ToInt32(match.Groups["word"].Value);
            int bit = Convert.ToInt32(match.Groups["bit"].Value);
            int nMax = Convert.ToInt32(limits[1]);

            if (limits[0] == "C")
            {
                // C compares an absolute bit index, for example word 3 bit 4 = 52, and A compares
                // word*2+bit; a value above max skips the row.
                if ((word * 16 + bit) > nMax)
                {
                    nConstraint = VALIDATION_SKIP;
                }
            }
            else if (limits[0] == "A")
            {
                if ((word * 2 + bit) > nMax)
                {
                    nConstraint = VALIDATION_SKIP;
                }
            }

            return nConstraint;
        }

        /// <summary>
        /// Validate the address according to the rules
        /// </summary>
        static int ProcessAdvancedRulesModbus(string address, string ruleSettings, string addressFormat,
            EnumProtocol eProtocol, EnumController eController, string controllerSettings)
        {
            int nConstraint = VALIDATION_CONTINUE;
            
            // Every Modbus variant needs controller settings, and an empty value returns
            // ERROR_BAD_ADDRESS rather than a skip. An empty rule, by contrast, skips the row,
            // unlike the other helpers, which accept it.
            if (string.IsNullOrEmpty(controllerSettings))
            {
                return ERROR_BAD_ADDRESS;
            }        
            
            if (string.IsNullOrEmpty(ruleSettings))
            {
                return VALIDATION_SKIP;
            }
        
            char[] delimiters = new char[] { ',' };
            // Controller fields are compared by position with rule fields: field 0 must be equal,
            // and field 1 must be equal unless the rule's field 1 is S or D. Field 2 is required
            // on Ethernet and serves as the numeric register limit for unsolicited.
            string[] strControllerSettings = controllerSettings.Split(delimiters);
            string[] strRuleSettings = ruleSettings.Split(delimiters);

            if (eProtocol == EnumProtocol.MODBUS_ETHERNET)
            {
                // Modbus Ethernet settings must have exactly three fields, and the third must not
                // be empty.
                if (strControllerSettings.Length == 3)
                {
                    if (strControllerSettings[2] == "")
                    {
                        return ERROR_BAD_ADDRESS;
                    }
                }
                else
                {
                    return ERROR_BAD_ADDRESS;
                }               
            }

            if (strRuleSettings[0] != strControllerSettings[0])
            {
                return VALIDATION_SKIP;
            }

            // A mismatched second field only marks the row as skipped, and the checks below can
            // add to that skip but never undo it.
            if (strRuleSettings.Length == 2 &&
                strRuleSettings[1] != "S" && strRuleSettings[1] != "D" &&
                strRuleSettings[1] != strControllerSettings[1])
            {
                nConstraint = VALIDATION_SKIP;
            }

            //Base 10 limit value for None option            
            int nMax = strControllerSettings[0] == "0" ? 65536 : 65535;         
                       
            Match matchAddress = Regex.Match(address, addressFormat, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            string strBase = matchAddress.Groups["base"].Value;

            // A base group of "H" in any case makes the address and bit parse as hexadecimal, so
            // "1F" is 31; anything else parses as decimal.
            int nBase = string.Compare(strBase, "H", true) == 0 ? 16 : 10; 

            //For Unsolicited option, model address, hex/dec addressing, limit
            if (eProtocol == EnumProtocol.MODBUS_UNSOLICITED)
            {
                // For example, with field 2 "100" and field 0 "1", the limit becomes 99, and a
                // rule "x,D" lowers it to 98; address 99 is then skipped. An address equal to the
                // limit under any other two-field rule is accepted only if its bit is 15 or less.
                int nAddress = Convert.ToInt32(matchAddress.Groups["address"].Value, nBase);

                nMax = Convert.ToInt32(strControllerSettings[2]);
                nMax = strControllerSettings[0] == "0" ? nMax : nMax - 1;
                nMax = strRuleSettings.Length == 2 ? strRuleSettings[1] == "D" ? nMax - 1 : nMax : nMax;
                
                if (nAddress > nMax)
                {
                    nConstraint = VALIDATION_SKIP;
                }
                else if (strRuleSettings.Length == 2 &&
                    strRuleSettings[1] != "S" && strRuleSettings[1] != "D" && nAddress == nMax)
                {
                    // check if within HR range but bit does not exceed the limit 15
                    int nBit = Convert.ToInt32(matchAddress.Groups["bit"].Value, nBase);
                    
                    if (nBit > 15)
                    {
                        nConstraint = VALIDATION_SKIP;
                    }
                }
            }
           
            // An S rule with three fields keeps a multi-register value within range. With a limit
            // of 100 and length 10, the last allowed start is 100-(10/2-1) = 96, so address 97 is
            // skipped. The length uses integer division, so length 9 allows the same start as
            // length 8.
            if (strRuleSettings.Length == 3 && strRuleSettings[1] == "S")
            {
                // Unsolicited keeps the limit computed above, while the other variants read the
                // rule's third field in the address's own base.
                nMax = eProtocol == EnumProtocol.MODBUS_UNSOLICITED ? nMax : Convert.ToInt32(strRuleSettings[2], nBase);

                int nAddress = Convert.ToInt32(matchAddress.Groups["address"].Value, nBase);
                int nAddressLength = Convert.ToInt32(matchAddress.Groups["length"].Value, nBase);
                
                if (nAddress > (nMax - ((nAddressLength / 2) - 1)))
                {
                    nConstraint = VALIDATION_SKIP;
                }
            }

            return nConstraint;
        }

        #endregion

        /// <summary>
        /// Makes EnumEx.GetDescriptionFromEnum callable as an extension on any enum value; a
        /// non-string result makes the cast throw InvalidCastException.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return (string)EnumEx.GetDescriptionFromEnum(value);
        }

        #region File Methods

        /// <summary>
        /// Selects the embedded rules text for each protocol. MODBUS and MODBUS_ETHERNET share one
        /// table, as do the two Micro800 protocols. An unlisted protocol returns an empty string,
        /// so LoadXML fails and ValidateAddress returns VALIDATION_FAILURE.
        /// </summary>
        static string GetXMLRules(EnumProtocol eProtocol)
        {
            string strValidationRules = string.Empty;
            
            switch (eProtocol)
            {
                case EnumProtocol.DF1:                    
                    strValidationRules = ValidationRulesRes.df1;
                    break;

                case EnumProtocol.CONTROLLOGIX_ETHERNET:
                    strValidationRules = ValidationRulesRes.controllogix_ethernet;
                    break;

                case EnumProtocol.MODBUS:                    
                case EnumProtocol.MODBUS_ETHERNET:
                    strValidationRules = ValidationRulesRes.modbus;
                    break;

                case EnumProtocol.MODBUS_UNSOLICITED:
                    strValidationRules = ValidationRulesRes.modbus_unsolicited;
                    break;

                case EnumProtocol.MODBUS_ASCII:
                    strValidationRules = ValidationRulesRes.modbus_ascii;
                    break;                                    

                case EnumProtocol.ALLENBRADLEY_DH485:
                    strValidationRules = ValidationRulesRes.dh485;
                    break;

                case EnumProtocol.ALLENBRADLEY_MICRO800_SERIAL:
                case EnumProtocol.ALLENBRADLEY_MICRO800_ETHERNET:
                    strValidationRules = ValidationRulesRes.allenbradley_cip;
                    break;

                case EnumProtocol.ALLENBRADLEY_ETHERNET:
                    strValidationRules = ValidationRulesRes.allenbradley_ethernet;
                    break;

            }
            return strValidationRules;
        }
        #endregion
    }
}
