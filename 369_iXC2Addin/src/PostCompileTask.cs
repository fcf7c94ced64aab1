/*
 * MSBuild task that walks the authoring solution's projects, configurations, resources and I/O
 * device instances, skipping projects without a CamProject, and checks that no two devices map
 * overlapping address ranges. For each device it derives a type code and word length from
 * direction and data type. It then reads the device id, start address and direction-swap flag from
 * OEM parameters and adds a range to the shared MbMapping. After each configuration the map is
 * sorted, checked and cleared, so overlaps are only sought between devices of the same
 * configuration. The task returns false if any configuration fails its check.
 */
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Forms;

namespace iXC2Addin
{
	public class PostCompileTask : Task
	{
		//Mapping Object
		private MbMapping objMbMap;

		public string ProjectDir { get; set; }
		public string SelectionName { get; set; }
		public string ResourceNumber { get; set; }
		public string ResourcePaths { get; set; }

		public PostCompileTask()
		{
			this.objMbMap = new MbMapping();
		}

		public override bool Execute()
		{
			//Declarations
			bool blnRet = true;

			int intDevId = 0;
			int intMbType = 0;

			int intStartAddr = 0;
			int intFlag = 0;

			int intWordLength = 0;
			int intTotalLength = 0;
			int intParaComplete = 0;

			//Clear Visual Studio Output Window
			VsOutput.ClearOutputWindow("iXC2 Addin");

			//Recurse Solution to find all Resources and connected IO
			// - as compilation Post-build event, it will analyze the whole solution

			//		Solution
			//		  <- Project
			//				<- Configuration
			//						<- Resource
			//										<- IO

			IEnumerable<IAcfProject> lstProjs;

			IEnumerable<IAcfConfiguration> lstConfigs;
			IIsa5Configuration objConfig;

			IEnumerable<IAcfResource> lstResources;
			IIsa5Resource objRes;

			IBindingList lstIos;
			IIsa5IODeviceInstance objIo;

			IBindingList lstParas;
			IIsa5OemParameterValue objPara;

			// Needs the add-in to have stored the DTE in BuildHelper during connection; otherwise
			// GetSolution returns null.
			IAcfSolution objSolution = AddinAamUtil.GetSolution();

			//Projects in Solution
			lstProjs = objSolution.Projects;
			foreach (IAcfProject objProj in lstProjs)
			{
				//Configurations in Project
				if (objProj.CamProject == null)
					continue;
				// The cast throws InvalidCastException for a project whose CamProject is not an
				// IIsa5Library.
				lstConfigs = ((IIsa5Library)objProj.CamProject).Configurations;
				foreach (IAcfConfiguration objIterConfig in lstConfigs)
				{
					objConfig = (IIsa5Configuration)objIterConfig;

					//Resources in Configuration
					lstResources = objConfig.Resources;
					foreach (IAcfResource objIterRes in lstResources)
					{
						objRes = (IIsa5Resource)objIterRes;

						//IOs in Resource
						lstIos = objRes.IoDeviceInstances.BindingList;
						foreach (object objSingleIo in lstIos)
						{
							objIo = (IIsa5IODeviceInstance)objSingleIo;

							//Parameters in IO_Device
							//Direction
							switch(objIo.IODevice.Direction)
							{
								case Isa5Direction.Output:
									switch(objIo.IODevice.DataType.StandardDataType)
									{
										case AcfStandardDataType.Bool:
											intMbType = 1;
											intWordLength = 1;
											break;
										case AcfStandardDataType.DInt:
										case AcfStandardDataType.UDInt:
											intMbType = 3;
											intWordLength = 1;
											break;
										case AcfStandardDataType.Int:
										case AcfStandardDataType.String:
										case AcfStandardDataType.UInt:
										case AcfStandardDataType.WString:
											intMbType = 3;
											intWordLength = 2;
											break;
										// LReal takes 4 words per channel, so a device with 8
										// channels gives a range length of 32.
										case AcfStandardDataType.LReal:
											intMbType = 3;
											intWordLength = 4;
											break;
										case AcfStandardDataType.Real:
										// Real32 and the other types leave the type and word
										// length as set by the previous device.
										default:
											break;
									}
									break;
								case Isa5Direction.Input:
									switch(objIo.IODevice.DataType.StandardDataType)
									{
										case AcfStandardDataType.Bool:
											intMbType = 0;
											intWordLength = 1;
											break;
										case AcfStandardDataType.DInt:
										case AcfStandardDataType.UDInt:
											intMbType = 4;
											intWordLength = 1;
											break;
										case AcfStandardDataType.Int:
										case AcfStandardDataType.String:
										case AcfStandardDataType.UInt:
										case AcfStandardDataType.WString:
											intMbType = 4;
											intWordLength = 2;
											break;
										case AcfStandardDataType.LReal:
											intMbType = 4;
											intWordLength = 4;
											break;
										case AcfStandardDataType.Real:
										default:
											break;
									}
									break;
								case Isa5Direction.None:
								default:
									break;
							}

							//Calculate Length
							intTotalLength = intWordLength * objIo.NbOfChannels;

							//OEM Parameter
							intParaComplete = 0;
							// Each of DeviceID, Address and one direction flag adds 1, but any
							// other parameter name resets the count to 0. So an unrecognised
							// parameter listed after the three keeps this device out of the map.
							lstParas = objIo.OemParameterValues.BindingList;
							foreach (object objSinglePara in lstParas)
							{
								objPara = (IIsa5OemParameterValue)objSinglePara;
								string paraName = objPara.OemParameter.Name;
								switch(paraName)
								{
									case "DeviceID":
										// int.Parse throws a FormatException for non-numeric text.
										intDevId = int.Parse(objPara.Value);
										intParaComplete += 1;
										break;
									case "Address":
										intStartAddr = int.Parse(objPara.Value);
										intParaComplete += 1;
										break;
									case "OutputToInput":
									case "InputToOutput":
										intParaComplete += 1;
										// Accepts either a number or "True"/"False"; "1" gives
										// flag 1, and "True" gives 1 through Convert.ToInt32.
										if(!int.TryParse(objPara.Value, out intFlag))
										{
											intFlag = System.Convert.ToInt32(bool.Parse(objPara.Value));
										}
										break;
									default:
										intParaComplete = 0;
										break;
								}
							}

							//shift Mb_Type for OutputToInput/InputToOutput
							if(0 != intFlag)
							{
								// A non-zero flag swaps the type between the two members of each
								// pair, CS/IS and IR/HR; other codes stay unchanged.
								switch((MbType)intMbType)
								{
									case MbType.MBType_CS: //Coil
										intMbType = (int)MbType.MBType_IS;
										break;
									case MbType.MBType_IS:
										intMbType = (int)MbType.MBType_CS;
										break;
									case MbType.MBType_IR:
										intMbType = (int)MbType.MBType_HR;
										break;
									case MbType.MBType_HR:
										intMbType = (int)MbType.MBType_IR;
										break;
								}
							}

							//Add to Array
							if(3 == intParaComplete)
							{
								this.objMbMap.AddMap(objRes.Number, objIo.Index, 
									intDevId, intMbType, intStartAddr, intTotalLength);
							}
						}
					}

					this.objMbMap.Sort();
					// &= keeps the result false once any configuration has an overlap, while the
					// remaining configurations are still checked.
					blnRet &= this.objMbMap.Check();
					this.objMbMap.Clear();
				}
			}

			return blnRet;
		}
	}
}
