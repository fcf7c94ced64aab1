/*
 * Finds and launches device-connection browsers. GetBrowserList builds a cached, lock-guarded list
 * of browser instances from an XML config file, while RetrieveApplicationSelectedBrowser loads the
 * one browser type whose names were stored earlier by ConfigureApplicationSelectedBrowser.
 * BrowseAndConnect runs the derived Browse on the caller's thread, then queues PerformConnect,
 * which creates a connection through CreateComm, opens it on the chosen path and reports a
 * Response through the callback. BrowserItemDependency lets callers judge a device selection, and
 * its defaults accept every selection with no message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LORLEVEX.Comm;
using LORLEVEX.Comm.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm
{
	public abstract class BrowserItemDependency
	{
		protected BrowserItemDependency()
		{
		}

		/// <summary>
		/// The default accepts every selection by returning true.
		/// </summary>
		public virtual bool IsDeviceSelectedOK(string deviceName, string assignedName, string selectionPath)
		{
			return true;
		}

		/// <summary>
		/// The default reports acceptance with an empty message and no image.
		/// </summary>
		public virtual bool DeviceSelectionMessage(string deviceName, string assignedName, string selectionPath,
		                                           out string statusMsg, out Image statusImage)
		{
			statusMsg = string.Empty;
			statusImage = null;
			return true;
		}
	}

	public abstract class CommBrowser
	{
		private static object s_lockObject = new object();

		/// <summary>
		/// Built once by GetBrowserList and then shared by every caller; it stays null until a load
		/// finishes.
		/// </summary>
		private static ReadOnlyCollection<CommBrowser> s_browserList;

		protected CommBrowser()
		{
		}

		public ReadOnlyDictionary<string, BrowserItemDependency> ItemSelectedDependencyDictionary
		{
			get { return m_itemSelectedDependencyDictionary; }
		}

		/// <summary>
		/// Null until AddDependencyDictionary runs; each call replaces it rather than merging into
		/// it.
		/// </summary>
		private ReadOnlyDictionary<string, BrowserItemDependency> m_itemSelectedDependencyDictionary;

		public abstract string MenuText { get; }

		public abstract Response<string> Browse(IWin32Window parentWindow, TaskToken token = null);
		public abstract Response<string> Browse(IWin32Window parentWindow,
		                                        Dictionary<string, BrowserItemDependency> itemDependencyDictionary);

		public abstract CommConnection CreateComm();

		public abstract IEmbeddedPanel CreateEmbeddedPanel();

		protected void AddDependencyDictionary(Dictionary<string, BrowserItemDependency> dependencyDictionary)
		{
			Guard.ArgumentNotNull(dependencyDictionary, "dependencyDictionary");

			var channelProtocolItemDependencyDictionary = new Dictionary<string, BrowserItemDependency>();

			foreach (string key in dependencyDictionary.Keys)
			{
				// Each key is cut to its first 12 characters, so keys that share that prefix
				// collapse into one entry; a key shorter than 12 characters throws.
				string newKey = key.Remove(12);
				// Among colliding keys, the one enumerated first keeps its dependency and later
				// ones are dropped.
				if (!channelProtocolItemDependencyDictionary.ContainsKey(newKey))
				{
					channelProtocolItemDependencyDictionary.Add(newKey, dependencyDictionary[key]);
				}
			}

			m_itemSelectedDependencyDictionary = new ReadOnlyDictionary<string, BrowserItemDependency>(
				channelProtocolItemDependencyDictionary);
		}

		/// <summary>
		/// Only stores the names; nothing is loaded or checked until
		/// RetrieveApplicationSelectedBrowser runs.
		/// </summary>
		public static void ConfigureApplicationSelectedBrowser(string assemblyName, string typeName)
		{
			s_assemblySimpleName = assemblyName;
			s_typeSimpleName = typeName;
		}

		private static string s_assemblySimpleName;
		private static string s_typeSimpleName;

		public static Response<CommBrowser> RetrieveApplicationSelectedBrowser()
		{
			// Copies the executing assembly's full identity (version, culture and public key
			// token) and swaps only the simple name, so the target must match all the rest.
			var executingAssemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
			executingAssemblyName.Name = s_assemblySimpleName;

			Assembly assembly = Assembly.Load(executingAssemblyName.FullName);
			foreach (Type type in assembly.ExportedTypes)
			{
				// Matches on the simple type name, so the first exported type with that name wins
				// whatever its namespace.
				if (type.Name == s_typeSimpleName)
				{
					LORLEVEX.Utilities.TypeInfo typeInfo = new LORLEVEX.Utilities.TypeInfo(type.FullName, executingAssemblyName.FullName);
					return typeInfo.GetObject<CommBrowser>();
				}
			}
			// Reached when no exported type has the configured name.
			return new Response<CommBrowser>(new Result("Failed to obtain communications browser.",
			                                            Resources.Failed_to_obtain_communications_browser));
		}

		public static ReadOnlyCollection<CommBrowser> GetBrowserList()
		{
			lock (s_lockObject)
			{
				// Built lazily. If reading or parsing throws, the field stays null and the next
				// call tries again, while an empty list is cached like any other.
				if (s_browserList == null)
				{
					string directory = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
					string comm3Path = Path.Combine(directory, "Fenlevio\\IDF\\Config4\\CommConfig.xml");

					using (XmlReader reader = XmlReader.Create(comm3Path))
					using (XmlReader readerEx = new XmlReaderEx(reader))
					{
						var comm3Document = new XmlDocument();
						comm3Document.Load(readerEx);
						var browserList = new List<CommBrowser>();

						// Applications, Application, CommBrowser
						foreach (XmlNode nodeApplications in comm3Document.ChildNodes)
						{
							if (nodeApplications.Name == "Applications")
							{
								foreach (XmlNode nodeApplication in nodeApplications.ChildNodes)
								{
									if (nodeApplication.Name == "Application")
									{
										if (nodeApplication.Attributes.Count > 0)
										{
											foreach (XmlAttribute attribute in nodeApplication.Attributes)
											{
												// An Application is selected when any of its
												// attributes, whatever its name, has the value
												// Default; each such attribute walks its CommBrowser
												// children again.
												if (attribute.Value == "Default")
												{
													foreach (XmlNode nodeCommBrowser in nodeApplication.ChildNodes)
													{
														if (nodeCommBrowser.Name == "CommBrowser")
														{
															AssemblyName assemblyName = null;
															string typeName = string.Empty;
															// If an attribute repeats, its last value wins;
															// attributes with other names are ignored.
															foreach (XmlAttribute attributeBrowserElement in nodeCommBrowser.Attributes)
															{
																switch (attributeBrowserElement.Name)
																{
																	case "Assembly":
																		assemblyName = new AssemblyName(attributeBrowserElement.Value);
																		// The token is overwritten with the executing
																		// assembly's, so the name only matches an assembly
																		// that carries that same token.
																		assemblyName.SetPublicKeyToken(
																			Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken());
																		break;
																	case "Type":
																		typeName = attributeBrowserElement.Value;
																		break;
																}
															}

															// An entry missing either attribute is skipped
															// without an error.
															if ((assemblyName != null) && (!string.IsNullOrEmpty(typeName)))
															{
																CommBrowser browser = (CommBrowser) BasicFactory.GetObject(typeName, assemblyName);

																// A null result from the factory is left out of the
																// list.
																if (browser != null)
																{
																	browserList.Add(browser);
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
						s_browserList = new ReadOnlyCollection<CommBrowser>(browserList);
					}
				}

				return s_browserList;
			}
		}

		public virtual void BrowseAndConnect(object userToken, IWin32Window parentWindow,
		                                     Dictionary<string, BrowserItemDependency> itemDependencyList, Action<Response<CommConnection>> connectedCallback)
		{
			// Replaces the stored dependency dictionary before browsing. A null dictionary throws
			// here from the guard and never reaches the callback.
			AddDependencyDictionary(itemDependencyList);
			BrowseAndConnect(userToken, parentWindow, connectedCallback);
		}

		public virtual void BrowseAndConnect(object userToken, IWin32Window parentWindow, Action<Response<CommConnection>> connectedCallback)
		{
			try
			{
				// Browse runs synchronously on the calling thread; only the connect step is
				// queued.
				var browseResponse = Browse(parentWindow);
				browseResponse.UserToken = userToken;
				// A failed browse sends its Result to the callback with no Data.
				if (!browseResponse.Result.IsSuccess())
				{
					// No connection is going to be made.
					ThreadInvoker.BeginInvoke(connectedCallback, new Response<CommConnection>(userToken, browseResponse.Result));
					return;
				}

				ThreadInvoker.BeginInvoke(PerformConnect, userToken, browseResponse.Data, connectedCallback);
			}
			catch (Exception ex)
			{
				// No connection is going to be made.
				ThreadInvoker.BeginInvoke(connectedCallback, new Response<CommConnection>(userToken, ex));
			}
		}

		private void PerformConnect(object userToken, string path, Action<Response<CommConnection>> connectedCallback)
		{
			// Starts as a success, so only a failed Open or an exception changes it; Data stays
			// unset unless Open succeeds.
			Response<CommConnection> ccr = new Response<CommConnection>(userToken, Result.GetSuccessResult());

			try
			{
				CommConnection connection = CreateComm();
				ccr.Result = connection.Open(path);				
				if (ccr.Result.IsSuccess())
				{
					ccr.Data = connection;
				}
			}
			catch (Exception ex)
			{
				// Exceptions from CreateComm or Open become the Result instead of escaping the
				// worker.
				ccr.Result = ex.GetAsResult();
			}
			finally
			{
				// The finally block makes each attempt post exactly one callback, stamped with the
				// UTC completion time.
				ccr.ReceiveTimeStamp = DateTime.UtcNow;
				ThreadInvoker.BeginInvoke(connectedCallback, ccr);
			}
		}
	}
}
