using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
	/// <summary>
	/// Port Class.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[TypeVersion("9.0")]
	public sealed class PortClass : CIPObject
	{
		#region Constructor

		/// <summary>
		/// Port Class
		/// </summary>
		public PortClass() : this(false, null)
		{
		}

		/// <summary>
		/// Port Class
		/// </summary>
		/// <param name="readCommsOnly">Read Communication information alone</param>
		public PortClass(bool readCommsOnly) : this(readCommsOnly, null)
		{
		}

		/// <summary>
		/// Port collection
		/// </summary>
		private GenericCollectionTypeDescriptor<PortInstance> portInstances_ = new GenericCollectionTypeDescriptor<PortInstance>();

		/// <summary>
		/// Port Class
		/// </summary>
		/// <param name="readCommsOnly">Read Communication information alone</param>
		/// <param name="data">Micro800 Controller data</param>
		public PortClass(bool readCommsOnly, IMicro800Data data)
            : base(244, 0, data)
		{
			// Handling the class-level get stores the returned object in the shared DeviceInfo
			// instance, so later lookups through DeviceInfo find this port class.
			ActionDictionary.Add(SuperTDBConstants.GUID_GetClass, delegate(IConfigAction action)
			{
				object go = PerformGet(action);
				DeviceInfo.Instance.SetObject(go as ICIPConfigObject);
			});
            // These are defaults that stand until the device answers; FromPacket overwrites each
            // one from class attributes 2, 3 and 8.
            MaxInstance = (ushort)9;
            NumInstances = (ushort)7;
            EntryPort = (ushort)3;
			ReadCommsOnly = readCommsOnly;
		}

		#endregion Constructor

		#region Attributes

		/// <summary>
		/// The maximum number of instances
		/// </summary>
		[ReadOnly(true)]
		public ushort MaxInstance
		{
			get;
			set;
		}

		/// <summary>
		/// The number of instances
		/// </summary>
		[ReadOnly(true)]
		public ushort NumInstances
		{
			get;
			set;
		}

		/// <summary>
		/// The entry port
		/// </summary>
		[ReadOnly(true)]
		public ushort EntryPort
		{
			get;
			set;
		}

		/// <summary>
		/// Port Instances
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public GenericCollectionTypeDescriptor<PortInstance> PortInstances
		{
			get
			{
				return this.portInstances_;
			}
		}

		/// <summary>
		/// Gets the entry port type.
		/// </summary>
		/// <returns></returns>
		public CIPTypeInfo GetEntryPortType()
		{
			PortInstance entryPortInstance = null;

			// The first port whose instance matches EntryPort wins; when none matches, the caller
			// gets null instead of a type.
			foreach (PortInstance portInstance in PortInstances)
			{
				if (portInstance.Instance == EntryPort)
				{
					entryPortInstance = portInstance;
					break;
				}
			}

			if (entryPortInstance != null)
			{
				return entryPortInstance.GetTypeInfo();
			}

			return null;
		}

		/// <summary>
		/// Gets or sets the read communications.
		/// </summary>
		/// <value>
		/// The read communications.
		/// </value>
		[ReadOnly(true)]
		public bool ReadCommsOnly
		{
			get;
			set;
		}

		#endregion Attributes

		/// <summary>
		/// Port Instance
		/// </summary>
		[Serializable()]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class PortInstance : CIPObject
		{
			#region Constructor

			/// <summary>
			/// Enumeration for object type
			/// </summary>
			private enum ObjectType
			{
				/// <summary>
				/// Modbus object type
				/// </summary>
				Modbus = 70,

				/// <summary>
				/// Serial port object type
				/// </summary>
				Serial = 111,

				/// <summary>
				/// USB object type
				/// </summary>
				USB = 826,

				/// <summary>
				/// DeviceNet object type
				/// </summary>
				DeviceNet = 3,

				/// <summary>
				/// Ethernet object type
				/// </summary>
				Ethernet_IP = 245,
			}

			/// <summary>
			/// m_link path
			/// </summary>
			private byte[] m_linkPath;

			/// <summary>
			/// Port Type
			/// </summary>
			[TypeConverterAttribute(typeof(HexTypeConverter))]
			public ushort Type
			{
				get;
				set;
			}

			/// <summary>
			/// Port Number
			/// </summary>
			public ushort Number
			{
				get;
				set;
			}

			/// <summary>
			/// Read Communication configuration alone
			/// </summary>
			public bool ReadCommsOnly
			{
				get;
				set;
			}

			/// <summary>
			/// Port instance
			/// </summary>
			/// <param name="type">Type of the port</param>
			/// <param name="number">Port Number</param>
			/// <param name="readCommsOnly">Read Communication information</param>
			/// <param name="data">Micro800 controller data</param>
            public PortInstance(ushort type, ushort number, bool readCommsOnly, IMicro800Data data)
                : base(244, number, data)
			{
				Type = type;
				Number = number;
				ReadCommsOnly = readCommsOnly;
			}

			#endregion Constructor

			/// <summary>
			/// Serves as a hash function for a particular type.
			/// </summary>
			/// <returns>
			/// A hash code for the current <see cref="T:System.Object"/>.
			/// </returns>
			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			/// <summary>
			/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
			/// </summary>
			/// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
			/// <returns>
			///   <c>true</c> if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, <c>false</c>.
			/// </returns>
			public override bool Equals(object obj)
			{
				if (ReferenceEquals(this, obj))
				{
					return true;
				}

				var otherPort = obj as PortInstance;

				if (otherPort == null)
				{
					return false;
				}

				// Two ports are equal only when type, number and instance all match;
				// PortClass.Equals relies on this to compare port lists in order.
				return (Type == otherPort.Type) && (Number == otherPort.Number) && (Instance == otherPort.Instance);
			}

			#region TypeInfo
			/// <summary>
			/// Parses the type from path.
			/// </summary>
			/// <param name="path">The path.</param>
			/// <returns></returns>
			private CIPTypeInfo ParseTypeFromPath(byte[] path)
			{
				byte[] tmp = null;
				ushort classCode = 0;
				ushort instance = 0;

				// An empty or null path, or one longer than 12 bytes, is not parsed, and the
				// result then has class code 0 and instance 0.
				if (path != null && path.Length > 0 && path.Length <= 12)
				{
					// The segment byte is split into a 2-bit format in bits 0-1, a 3-bit logical
					// type in bits 2-4 and a 3-bit segment type in bits 5-7. For example, 0x20
					// gives segment type 1, logical type 0 and format 0, which is an 8-bit class
					// id.
					BitVector32.Section format = BitVector32.CreateSection(3);
					BitVector32.Section logicalType = BitVector32.CreateSection(7, format);
					BitVector32.Section segmentType = BitVector32.CreateSection(7, logicalType);

					int index = 0;
					while (index < path.Length)
					{
						// first figure out the segment type
						BitVector32 pathElement = new BitVector32(path[index]);
						
						// Parsing stops at the first segment that is not a logical one, so only
						// the leading class and instance segments count.
						if (pathElement[segmentType] != 1)
						{
							break; // not a logical segment
						}
						else if (pathElement[logicalType] == 0)
						{
							// class id
							switch (pathElement[format])
							{
								case 0: // Class code 8 bit
								{
										// An 8-bit id uses two bytes, the segment byte and the
										// value. The index check covers only the segment byte, so
										// a path that ends right after it makes this read go past
										// the end of the array.
										classCode = path[index + 1];
										index = index + 2;
								}
								break;
								case 1: // class code 16 bit
								{
									tmp = new byte[2];
									// A 16-bit id skips one pad byte after the segment byte and
									// takes four bytes in all.
									Array.Copy(path, index + 2, tmp, 0, 2);

									classCode = BitConverter.ToUInt16(tmp, 0);

									index = index + 4;
								}
								break;
								case 2: //class code 32 bit
								{
									tmp = new byte[4];
									Array.Copy(path, index + 2, tmp, 0, 4);

									// A 32-bit class code is cut down to its low 16 bits to fit
									// CIPTypeInfo.
									classCode = (ushort)BitConverter.ToUInt32(tmp, 0);

									index = index + 6;
								}
								break;
								default: // format not handled, stop parsing
									index = path.Length;
								break;
							}
						}
						else if (pathElement[logicalType] == 1)
						{
							// instance id
							switch (pathElement[format])
							{
								case 0: // instance 8 bit
								{
									instance = path[index + 1];
									index = index + 2;
								}
								break;
								case 1: // instance 16 bit
								{
									tmp = new byte[2];
									Array.Copy(path, index + 2, tmp, 0, 2);

									instance = BitConverter.ToUInt16(tmp, 0);

									index = index + 4;
								}
								break;
								default: // format not handled, stop parsing
									index = path.Length;
								break;
							}
						}
						else
						{
							break;
						}
					}
				}

				return new CIPTypeInfo(classCode, instance);
			}

			/// <summary>
			/// Gets the Type info.
			/// </summary>
			/// <returns>Object Type Information</returns>
			public override CIPTypeInfo GetTypeInfo()
			{
				return ParseTypeFromPath(m_linkPath);
			}

			#endregion TypeInfo

			#region Serialization manager

			/// <summary>
			/// Sets the Object contents from the Packets received from the device
			/// </summary>
			/// <param name="cmd">CIP command</param>
			/// <param name="data">Readonly memory buffer.</param>
			public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
			{
				if (cmd.Instance() != Instance)
					return;

				var srbr = new BinaryReader(new MemoryStream(data)); // read only buffer
				ushort attrib = cmd.Attribute();

				// Only attribute 3 holds the link path. Its length is counted in 16-bit words, so
				// the byte count is twice that value.
				if(attrib == 3)
				{
					ushort lenOfLink = srbr.ReadUInt16();

					m_linkPath = new byte[lenOfLink * 2];
					srbr.Read(m_linkPath, 0, (lenOfLink * 2));
				}

				// Communication objects are created after every accepted reply, not only after
				// attribute 3. When no path has been read, the parse gives class code 0, which
				// matches no type below.
				if(!ReadCommsOnly)
				{
					CreateCommunicationObj();
				}
			}

			/// <summary>
			/// Creates the communication object.
			/// </summary>
			private void CreateCommunicationObj()
			{
				CIPTypeInfo linkPath = ParseTypeFromPath(m_linkPath);
				// The class code from the link path decides which communication objects this port
				// registers.
				ObjectType type = (ObjectType)linkPath.ClassCode;
				ushort port = linkPath.Instance;

				//Serial Port Object
				if (type == ObjectType.Serial || type == ObjectType.Modbus)
				{
					SerialPortObject serialObj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_SerialPort, port) as SerialPortObject;
					
					if(serialObj == null)
					{
						serialObj = new SerialPortObject(port);
						DeviceInfo.Instance.SetObject(serialObj);
					}
				}
				// Link Object for EtherNet/IP Port
				else if (type == ObjectType.Ethernet_IP)
				{
					EthernetLinkObject ethernetObj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_EthernetLink, port) as EthernetLinkObject;

					if(ethernetObj == null)
					{
                        ethernetObj = new EthernetLinkObject(port, null);
						DeviceInfo.Instance.SetObject(ethernetObj);
					}
				}

				// This second switch on the same type adds the protocol objects that sit on top of
				// the link objects created above.
				if(type == ObjectType.Serial)
				{
					DF1ComDriverObject df1Obj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_DF1, port) as DF1ComDriverObject;

					if (df1Obj == null)
					{
						df1Obj = new DF1ComDriverObject(port);
						DeviceInfo.Instance.SetObject(df1Obj);
					}

					//Micro 810 can have Modbus, DF1 and ASCII protocol so hide ASCII from Micro810 
					if(DeviceInfo.Instance.Controller != null && !DeviceInfo.Instance.Controller.IsMicro810()) 
					{
						ASCIIComDriverObject asciiObj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_ASCII, port) as ASCIIComDriverObject;

						if (asciiObj == null)
						{
							asciiObj = new ASCIIComDriverObject(port);
                            DeviceInfo.Instance.SetObject(asciiObj); 	
						}		
					}
				}
				//Modbus and serial ports share the same link path
				else if(type == ObjectType.Modbus)
				{
					ModbusSerialLinkObject modbusObj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_Modbus, port) as ModbusSerialLinkObject;

					if (modbusObj == null)
					{
						modbusObj = new ModbusSerialLinkObject(port, ControllerData);
						DeviceInfo.Instance.SetObject(modbusObj);
					}
				}
				else if(type == ObjectType.Ethernet_IP)
				{
					TCPIPObject tcpip = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_TCPIP, port) as TCPIPObject;

					if(tcpip == null)
					{
						tcpip = new TCPIPObject(port, ControllerData);
						DeviceInfo.Instance.SetObject(tcpip);
					}
				}
			}

			/// <summary>
			/// Action => CIP Service Conversion
			/// </summary>
			/// <param name="action">Guid for Action</param>
			/// <returns>CIP Command</returns>
			public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
			{
				var ret = new List<ICIPServiceCommand>();
				if (action == SuperTDBConstants.GUID_Get)
				{
					ret = GetLinkObject();
				}

				return ret;
			}

			/// <summary>
			/// Get the link path attribute
			/// </summary>
			/// <returns>CIP Command</returns>
			public List<ICIPServiceCommand> GetLinkObject()
			{
				return new List<ICIPServiceCommand>() { 
					this.GetAttributeSingle(this.Instance, 3, this.FromPacket), 
				};
			}

			/// <summary>
			/// Upload Download Canned Verb
			/// </summary>
			/// <param name="uploadDownloadType">Upload Download Type</param>
			/// <returns>Upload Download Info</returns>
			public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
			{
				if (uploadDownloadType == eUploadDownload.Upload)
				{
					// The port get runs at upload order 2, after the port class at order 1, whose
					// attribute 9 creates these instances.
					return new UploadDownloadInfo(eUploadDownload.Upload,
											  new List<Guid> { SuperTDBConstants.GUID_Get },
											  2);
				}

				return null;
			}

			/// <summary>
			/// To the packet, no need to implement.
			/// </summary>
			/// <param name="cmd">Service Command</param>
			/// <returns>Supported Exception</returns>
			public override byte[] ToPacket(ICIPServiceCommand cmd)
			{
				throw new NotImplementedException();
			}
			#endregion Serialization manager
		}

		#region Serialization manager

		/// <summary>
		/// Sets the Object contents from the Packets received from the device
		/// </summary>
		/// <param name="cmd">CIP Command</param>
		/// <param name="data">Readonly memory buffer.</param>
		public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
		{
			// Only class-level replies, addressed to instance 0, are handled here; instance
			// replies are handled by PortInstance.
			if (cmd.Instance() != 0x0)
				return;

			using (var ms = new MemoryStream(data))
			using (var srbr = new BinaryReader(ms))
			{
				ushort attrib = cmd.Attribute();

				switch (attrib)
				{
					case 0x1: //revision number
						// The minor revision byte comes first in the reply, then the major.
						MinorVer = srbr.ReadByte();
						MajorVer = srbr.ReadByte();
						break;
					case 0x2: //Max instance
						MaxInstance = srbr.ReadUInt16();
						break;
					case 0x3: //Num instance
						NumInstances = srbr.ReadUInt16();
						break;
					case 0x8: //Entry Port
						EntryPort = srbr.ReadUInt16();
						break;
					case 0x9: //IOI
						// Attribute 9 holds MaxInstance + 1 pairs of (type, number), so
						// MaxInstance has to come from attribute 2 before this reply is read.
						// GetAttributesAll asks for attribute 2 before attribute 9 for this
						// reason.
						for (int i = 0; i < MaxInstance + 1; ++i)
						{
                            var tmpPort = new PortInstance(srbr.ReadUInt16(), srbr.ReadUInt16(), ReadCommsOnly, ControllerData);

							// A pair with port number 0 is an empty slot and is skipped. Each real
							// port is added and its link path is fetched right away.
							if (tmpPort.Number != 0)
							{
								portInstances_.Add(tmpPort);

								// for port instance configuration
								CIPConnectionWrapper.ExecuteAction(tmpPort.GetUploadDownloadInfo(eUploadDownload.Upload).Verbs.FirstOrDefault(), tmpPort);
							}
						}
						break;
				}	
			}
		}

		/// <summary>
		/// To the packet, no need to implement.
		/// </summary>
		/// <param name="cmd">Service command</param>
		/// <returns>Supported exception</returns>
		public override byte[] ToPacket(ICIPServiceCommand cmd)
		{
			return null;
		}
		#endregion Serialization manager

		#region GetCIPObject

		/// <summary>
		/// Get Attribute Guid
		/// </summary>
		/// <returns>Settings attribute Guid</returns>
		public override Guid GetGuid()
		{
			return SuperTDBConstants.GUID_Port;
		}

		/// <summary>
		/// Action => CIP Service Conversion
		/// </summary>
		/// <param name="action">Guid for Action</param>
		/// <returns>CIP Command</returns>
		public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
		{
			var ret = new List<ICIPServiceCommand>();
			if (action == SuperTDBConstants.GUID_GetClass)
			{
				ret = GetAttributesAll();
			}

			return ret;
		}

		/// <summary>
		/// Get the Port class attributes
		/// </summary>
		/// <returns>CIP Command</returns>
		public List<ICIPServiceCommand> GetAttributesAll()
		{
			// The order of these requests matters: attribute 2 must be read before attribute 9, as
			// explained in FromPacket.
			return new List<ICIPServiceCommand>() { 
				this.GetAttributeSingle(0x0, 0x1, this.FromPacket),
				this.GetAttributeSingle(0x0, 0x2, this.FromPacket),
				this.GetAttributeSingle(0x0, 0x3, this.FromPacket),
                this.GetAttributeSingle(0x0, 0x8, this.FromPacket),
                this.GetAttributeSingle(0x0, 0x9, this.FromPacket)
			};
		}

		/// <summary>
		/// Upload Download Canned Verb
		/// </summary>
		/// <param name="uploadDownloadType">Upload Download Type</param>
		/// <returns>Upload Download Info</returns>
		public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
		{
			if (uploadDownloadType == eUploadDownload.Upload)
			{
				return new UploadDownloadInfo(eUploadDownload.Upload,
											  new List<Guid>() { SuperTDBConstants.GUID_GetClass }, 
											  1);
			}

			return null;
		}

		#endregion GetCIPObject

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, <c>false</c>.
		/// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            bool result = false;

            // Port lists are compared in order using PortInstance.Equals, so the same ports in a
            // different order are not equal.
            if (base.Equals(obj))
            {
                var otherPortClass = obj as PortClass;
                if (otherPortClass != null)
                {
                    result = (MaxInstance == otherPortClass.MaxInstance) &&
                             (NumInstances == otherPortClass.NumInstances) &&
                             (EntryPort == otherPortClass.EntryPort) &&
                             this.portInstances_.SequenceEqual(otherPortClass.portInstances_);
                }
            }
            
            return result;
        }
	}
}
