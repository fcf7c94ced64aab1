/*
 * A WinForms user control that lists the results of an application validation in a grid, filters
 * them, and shows whether the current application is valid and saved. The constructor subscribes
 * to validation started and complete events, to the application-saved event and to the
 * application-invalid event, all obtained from global services. When validation starts, the grid
 * is cleared and a cycling progress bar starts. When it completes, the bar stops and the status
 * label is set from the project organizer's state. SetValidationResults turns messages into
 * localized rows, each with a sequential internal id kept in m_ValidationMsgs, and UpdateResults
 * binds them through location and type filters. Button-column clicks map that id back to the
 * message and run a help action chosen by its message id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Resources;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcScreenEditorPackage;
using JALROTIX.PVcTagEditorPackage;
using JALROTIX.PVcValidationUIPackage.Interfaces;

namespace JALROTIX.PVcValidationUIPackage
{
	public class ValidationControl : UserControl
	{
		/// <summary>
		/// Saved and valid flags for the current application, refreshed from the project organizer
		/// service on construction, on save and when validation stops; both are cleared when the
		/// application-invalid event fires.
		/// </summary>
		private bool m_bAppSaved;
		private bool m_bAppValid;

		/// <summary>
		/// Status kinds accepted by SetInfoMessage; NONE leaves the label blank.
		/// </summary>
		private const int MSG_APP_VALID = 0;
		private const int MSG_APP_INVALID = 1;
		private const int MSG_APP_MODIFIED = 2;
		private const int NONE = 3;

		/// <summary>
		/// Only a MsgType of 0 is shown as an error; any other value is shown as a warning.
		/// </summary>
		private const int MSG_TYPE_ERROR = 0;
		private const int MSG_TAGCONV_WRONG_SIZE_DEFINED_1 = 3015;

		/// <summary>
		/// Maps a message id to an action that receives the message's raw argument string.
		/// </summary>
		private static readonly Dictionary<int, Action<string>> FlashActions;

		static ValidationControl()
		{
			FlashActions = new Dictionary<int, Action<string>>();

			FlashActions.Add(MSG_TAGCONV_WRONG_SIZE_DEFINED_1, FlashTag3015Action);

		}

		/// <summary>
		/// Help actions keyed by message id, run from the grid's button column; ids with no entry
		/// do nothing on click.
		/// </summary>
		private static readonly Dictionary<int, Action<ValidationMsg>> HelpActions = new Dictionary<int, Action<ValidationMsg>>();

		private delegate bool UpdateResultsDelegate(DataTable masterData);

		private readonly Timer tmrUpdateProgress = new Timer();
		/// <summary>
		/// Maps the InternalID column value of each row to the message it was built from; cleared
		/// and rebuilt on each call to SetValidationResults.
		/// </summary>
		private readonly Dictionary<int, ValidationMsg> m_ValidationMsgs = new Dictionary<int, ValidationMsg>();
		private IContainer components;
		private Panel panel2;
		private ToolStripContainer toolStripContainer1;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripErrorsCheck;
		private ToolStripButton toolStripWarningsCheck;
		private Panel panel3;
		private DataGridView dataGridViewValidation;
		private ToolStripLabel toolStripLabel1;
		private ToolStripComboBox toolStripValidationFilter;
		private ToolStripSeparator toolStripSeparator1;
		private Label lblValidationStatus;
		private ProgressBar progressValidation;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripPrintButton;
		private DataGridViewImageColumn Icon;
		private DataGridViewTextBoxColumn Location;
		private DataGridViewTextBoxColumn Description;
		private DataGridViewTextBoxColumn No;
		private DataGridViewTextBoxColumn Type;
		private DataGridViewTextBoxColumn InternalID;
		private DataGridViewButtonColumn Action;

		public ValidationControl()
		{
			// The designer controls must exist before ResetUI and the settings below touch them.
			this.InitializeComponent();
			this.ResetUI();

			var validationUiService = Package.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;  //As a global service
			if (null != validationUiService)
			{
				EventHandler<EventArgs> helper = OnValidationStarted;
				validationUiService.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationStarted, helper);

				helper = OnValidationComplete;
				validationUiService.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationComplete, helper);
			}

			var prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;  //As a global service
			if (null != prjOrgService)
			{
				EventHandler<EventArgs> onSaved = OnApplicationSaved;
				prjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved, onSaved);
				
				//Project or Application may already be open, so set variables appropriately
				m_bAppValid = prjOrgService.IsApplicationValid();
				m_bAppSaved = !prjOrgService.IsApplicationModified();
			}

			var bridgeService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
			if (null != bridgeService)
			{
				EventHandler<EventArgs> onInvalid = OnAppInvalid;
				bridgeService.SubscribePVcApplicationManagerEvent(PVcApplicationManagerEventType.ApplicationInvalid, onInvalid);
			}

			// With a 500 ms tick and a maximum of 5, the bar advances one block every half second
			// and wraps back to its minimum after about two seconds, so it loops rather than
			// measuring real progress.
			this.tmrUpdateProgress.Interval = 500;
			this.tmrUpdateProgress.Tick += tmrUpdateProgress_Tick;
			this.progressValidation.Style = ProgressBarStyle.Blocks;
			this.progressValidation.Visible = false;
			this.progressValidation.Maximum = 5;

			this.dataGridViewValidation.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

			// Starts with an empty status label until a validation or save sets one.
			this.SetInfoMessage(NONE);
		}



		/// <summary>
		/// Restores the toolbar to show every message: the location filter is set to All and both
		/// type toggles are checked. Setting Checked raises CheckStateChanged, which calls
		/// UpdateResults on whatever table is bound at that moment.
		/// </summary>
		private void ResetUI()
		{
			this.dataGridViewValidation.AutoGenerateColumns = false;

			// Ensure message text is wrapped.
			this.dataGridViewValidation.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

			// Ensure message text is shown.
			this.dataGridViewValidation.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

			// Reset the validation filter and make sure all messages are displayed.
			this.toolStripValidationFilter.SelectedItem = PVcValidationUIPkgStrRes.All;

			this.toolStripErrorsCheck.Checked = true;
			this.toolStripWarningsCheck.Checked = true;
			this.toolStripErrorsCheck.Text = PVcValidationUIPkgStrRes.Errors;
			this.toolStripWarningsCheck.Text = PVcValidationUIPkgStrRes.Warnings;
		}


		/// <summary>
		/// The six column names must match the DataPropertyName of the grid columns so that binding
		/// fills them; the Action button column has no data column and stays unbound.
		/// </summary>
		private DataTable InitializeDataTable()
		{
			this.m_ValidationMsgs.Clear();

			var dataTable = new DataTable();
			dataTable.Columns.AddRange(new[]
					{
						 new DataColumn("Icon", typeof(Image)), 
						 new DataColumn("Location", typeof(string)), 
						 new DataColumn("Description", typeof(string)), 
						 new DataColumn("No", typeof(string)), 
						 new DataColumn("Type", typeof(string)),
						 new DataColumn("InternalID", typeof(string)),
					});

			return dataTable;
		}


		/// <summary>
		/// Applies the location and type filters to the table's default view and binds it to the
		/// grid. Off the UI thread, the call is re-posted with BeginInvoke and returns true at
		/// once. On the UI thread it returns false, including for a null table, and any exception
		/// is swallowed.
		/// </summary>
		private bool UpdateResults(DataTable masterData)
		{
			if (this.InvokeRequired)  // If StartBackgroundWork is not executed on the UI Thread 
			{
				this.BeginInvoke(new UpdateResultsDelegate(this.UpdateResults), new object[] { masterData });
				return true;
			}

			try
			{
				if (null == masterData)
				{
					return false;
				}

				// Clearing an earlier filter first means each call rebuilds the filter from the
				// current toolbar state rather than adding to it.
				if (string.Empty != masterData.DefaultView.RowFilter)
				{
					masterData.DefaultView.RowFilter = string.Empty;
				}

				//Count number of errors and warnings using DataTable.Select
				int errorCount = masterData.Select("Type = 'Error'").Length;

				// The counts cover the whole table, whatever filter is applied afterwards, so the
				// button captions show totals.
				int warningCount = masterData.Select("Type = 'Warning'").Length;


				// Prepare filter by location.
				string filterByLocationMessage = this.toolStripValidationFilter.SelectedItem.ToString();
				string locationRowFilter = "Location LIKE '*'";

				// Prepare filter by message type.
				string errorsFilter = string.Empty;
				string warningsFilter = string.Empty;

				// An unchecked Warnings toggle restricts rows to errors, and an unchecked Errors
				// toggle restricts them to warnings. With both unchecked, the filter asks for Type
				// to equal both values, so no rows show.
				if (!this.toolStripWarningsCheck.Checked)
				{
					errorsFilter = "AND Type = 'Error'";
				}

				this.toolStripWarningsCheck.Text = warningCount + " " + PVcValidationUIPkgStrRes.Warnings;

				if (!this.toolStripErrorsCheck.Checked)
				{
					warningsFilter = "AND Type = 'Warning'";
				}

				this.toolStripErrorsCheck.Text = errorCount + " " + PVcValidationUIPkgStrRes.Errors;

				
				if (filterByLocationMessage != PVcValidationUIPkgStrRes.All)
				{
					// Single quotes in the location are doubled so that the filter expression
					// stays well formed; for example, Main's becomes Location = 'Main''s'.
					locationRowFilter = string.Format("Location = '{0}'", filterByLocationMessage.Replace("'", "''"));
				}

				masterData.DefaultView.RowFilter = locationRowFilter + errorsFilter + warningsFilter;
				dataGridViewValidation.DataSource = masterData;
			}
			catch (Exception)
			{
			}

			return false;
		}


		/// <summary>
		/// Clears the label first, so a missing project organizer service or an unknown msgType
		/// leaves it blank. The application name from the current application info is inserted into
		/// the localized format string.
		/// </summary>
		private void SetInfoMessage(int msgType)
		{
			this.lblValidationStatus.Text = string.Empty;

			if (null == (Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService)) return;

			ApplicationInfo appInfo;
			(Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService).GetCurrentApplicationInfo(out appInfo);
			var appName = appInfo.Name;


			switch (msgType)
			{
				case MSG_APP_INVALID:
					lblValidationStatus.ForeColor = Color.Red;
					lblValidationStatus.Text = String.Format(PVcValidationUIPkgStrRes.MsgAppInvalid, appName);
					break;
				case MSG_APP_MODIFIED:
					lblValidationStatus.ForeColor = Color.Blue;
					lblValidationStatus.Text = String.Format(PVcValidationUIPkgStrRes.MsgAppModified, appName);
					break;
				case MSG_APP_VALID:
					lblValidationStatus.ForeColor = Color.Blue;
					lblValidationStatus.Text = String.Format(PVcValidationUIPkgStrRes.MsgAppValid, appName);
					break;
				case NONE:
					this.lblValidationStatus.Text = string.Empty;
					break;
			}
			
			
		}

		/// <summary>
		/// Fills the localized format msgRaw with the comma-separated args. Returns false, leaving
		/// msgProcessed empty, on any exception, such as a null format, a null args string or too
		/// few arguments. The caller then drops the message.
		/// </summary>
		private bool BuildMessageString(string msgRaw, string args, int msgId, out string msgProcessed)
		{
			msgProcessed = string.Empty;

			try
			{
				var argList = ResolveArgList(args);

				// Resolve certain messages referencing tags / events
				if (msgId == 3019 || msgId == 3020)
				{
					var resMgr = PVcValidationUIPkgStrRes.ResourceManager;
					var rs = resMgr.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true);
					string tagName = argList[1];
					foreach (System.Collections.DictionaryEntry entry in rs)
					{
						string key = entry.Key.ToString();
						string value = entry.Value.ToString();
						if (value == tagName)
						{
							tagName = PVcValidationUIPkgStrRes.ResourceManager.GetString(key);
							break;
						}
					}
					argList[1] = "'" + tagName + "'";
				}

				msgProcessed = string.Format(msgRaw, argList.ToArray());

			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Turns an argument of the form {"enum":{"TypeName":value}} into display text through the
		/// matching type converter; for example, {"enum":{"enEdgeDetect":1}} yields the converter's
		/// string for 1. Any argument that is not a parseable JSON object, whose first key is not
		/// enum (compared case-insensitively), or whose type name is not listed is returned
		/// unchanged.
		/// </summary>
		private static string ResolveEnumeration(string arg)
		{
			string parsedArg = arg;
			if (!(arg.StartsWith("{") || arg.StartsWith("[")))
			{
				return parsedArg;
			}

			Newtonsoft.Json.Linq.JObject o;
			try
			{
				o = Newtonsoft.Json.Linq.JObject.Parse(arg);
			}
			catch
			{
				return parsedArg;
			}

			if (!o.HasValues)
			{
				return parsedArg;
			}

			var firstKey = ((Newtonsoft.Json.Linq.JProperty)o.First).Name;
			if (firstKey.ToLower() != "enum")
			{
				return parsedArg;
			}

			var propObj = o[firstKey];

			if (propObj == null)
			{
				return parsedArg;
			}

			var enumType = ((Newtonsoft.Json.Linq.JProperty)propObj.First).Name;
			var enumValueToken = ((Newtonsoft.Json.Linq.JProperty)propObj.First).Value;
			var val = (Newtonsoft.Json.Linq.JValue)enumValueToken;
			switch (enumType)
			{
				case "enDeadBandType":
					var converter = new DeadBandTypeEnumConverter();
					parsedArg = (string)converter.ConvertTo(Convert.ToInt32(val.Value), typeof(string));
					break;
				case "enEdgeDetect":
					var converterTwo = new EdgeDetectEnumConverter();
					parsedArg = (string)converterTwo.ConvertTo(Convert.ToInt32(val.Value), typeof(string));
					break;
				case "EnumLanguage":
					var converterThree = new LanguageEnumConverter();
					parsedArg = (string)converterThree.ConvertTo(Convert.ToInt32(val.Value), typeof(string));
					break;
				// For this type the JSON value is used as it stands, without a converter.
				case "eGlbConnCaptions":
					parsedArg = val.Value.ToString();
					break;
			}

			return parsedArg;
		}

		/// <summary>
		/// Rebuilds the grid from scratch. Each message whose text can be built becomes one row;
		/// the rest are skipped. Returns false only if building the table throws, and the exception
		/// message is written to the trace.
		/// </summary>
		public bool SetValidationResults(List<ValidationMsg> valResultList)
		{
			try
			{
				var dataTable = this.InitializeDataTable();

				foreach (var valMsg in valResultList)
				{
					string msgProcessed;
					var success = BuildMessageString(PVcValidationUIPkgStrRes.ResourceManager.GetString(valMsg.MsgId.ToString()), valMsg.Args, valMsg.MsgId, out msgProcessed);

					if (success == false)
					{
						continue;
					}

					var row = new object[6];
					var dataRows = dataTable.Rows;

					if (valMsg.MsgType == MSG_TYPE_ERROR)
					{
						row[0] = Resources.Errors;
					}
					else
					{
						row[0] = Resources.Warnings;
					}

					row[1] = PVcValidationUIPkgStrRes.ResourceManager.GetString(valMsg.LocationID);
					row[2] = msgProcessed;

					// The MsgId is stored even though the column is typed string; DataTable
					// converts it on insert.
					row[3] = valMsg.MsgId;

					if (valMsg.MsgType == MSG_TYPE_ERROR)
					{
						row[4] = "Error";
					}
					else
					{
						row[4] = "Warning";
					}

					// The id is the dictionary size before the add, so the ids are 0, 1, 2 and so
					// on over the rows actually added. Skipped messages use up no id, which keeps
					// keys unique within one call.
					var internalIdNum = this.m_ValidationMsgs.Count;
					row[5] = internalIdNum;
					this.m_ValidationMsgs.Add(internalIdNum, valMsg);

					dataRows.Add(row);
				}

				UpdateResults(dataTable);

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				return false;
			}

			return true;
		}

		public void StartProgress()
		{
			this.tmrUpdateProgress.Start();
			this.progressValidation.Visible = true;
		}

		/// <summary>
		/// Besides stopping the bar, re-reads validity and saved state. A valid but modified
		/// application shows the modified message, a valid saved one the valid message, and an
		/// invalid one the invalid message.
		/// </summary>
		public void StopProgress()
		{
			this.tmrUpdateProgress.Stop();
			this.progressValidation.Value = this.progressValidation.Minimum;
			this.progressValidation.Visible = false;

			IPVcPrjOrgService _prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;  //As a global service
			if (null != _prjOrgService)
			{
				this.m_bAppValid = _prjOrgService.IsApplicationValid();
				this.m_bAppSaved = !_prjOrgService.IsApplicationModified();
				if (this.m_bAppValid)
				{
					if (!this.m_bAppSaved)
					{
						this.SetInfoMessage(MSG_APP_MODIFIED);
						
					}
					else
					{
						this.SetInfoMessage(MSG_APP_VALID);
					}
				}
				else
				{
					this.SetInfoMessage(MSG_APP_INVALID);
				}
			}
		}

		/// <summary>
		/// DataSource is set to null before ResetUI, so the CheckStateChanged handlers that ResetUI
		/// triggers get a null table and UpdateResults returns without binding.
		/// </summary>
		public void ClearResults()
		{
			var data = dataGridViewValidation.DataSource as DataTable;
			if (null != data)
			{
				data.Clear();
				data.Columns.Clear();
			}
			dataGridViewValidation.DataSource = null;

			this.ResetUI();
		}

		public bool CanCopy()
		{
			if (dataGridViewValidation.GetCellCount(DataGridViewElementStates.Selected) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds tab-separated text by hand instead of using the grid's own copy. In each selected
		/// row, the final column (the Action button) is left out and the first column, the icon, is
		/// replaced by the Type text. With seven columns this gives Type, Location, Description,
		/// No, Type and InternalID.
		/// </summary>
		public void Copy()
		{
			if (dataGridViewValidation.GetCellCount(DataGridViewElementStates.Selected) > 0)
			{
				try
				{
					string rowDelimiter = Environment.NewLine;
					string colDelimiter = "\t";
					string clipboardText = "";

					foreach (DataGridViewRow row in dataGridViewValidation.Rows)
					{
						if (row.Selected)
						{
							var columnCount = row.Cells.Count;

							// col1 is the column count minus one, so the loop stops before the
							// last column and the cell at col1 - 1 ends the line.
							for (int col1 = columnCount - 1, col = 0; col < col1; col++)
							{

								string cell;
								if (col == 0)
								{
									cell = row.Cells["Type"].Value.ToString();
								}
								else
								{
									cell = row.Cells[col].Value.ToString();
								}
								// Depending on where we are, we put a delimiter after this cell in
								// either the end-of-row state, or the normal cell-delimited state
								if (col == col1 - 1)
								{
									clipboardText = clipboardText + cell + rowDelimiter;
								}
								else
								{
									clipboardText = clipboardText + cell + colDelimiter;
								}
							}
						}


					}

					Clipboard.SetDataObject(clipboardText, true);
				}
				catch (System.Runtime.InteropServices.ExternalException)
				{
					// Copying to Clipboard can fail in which case just don't do anything.
				}
			}
		}

		/// <summary>
		/// Enabled only when at least one printer is installed and the grid currently shows at
		/// least one row, so a filter that hides every row also disables printing.
		/// </summary>
		public void RefreshPrintButton()
		{
			this.toolStripPrintButton.Enabled = ((PrinterSettings.InstalledPrinters.Count > 0) && (this.dataGridViewValidation.Rows.Count > 0));
		}

		/// <summary>
		/// The saved flag is set after the status is shown, and it is set even when the service is
		/// missing.
		/// </summary>
		private void OnApplicationSaved(object sender, EventArgs args)
		{
			var service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (null != service)
			{
				this.m_bAppValid = service.IsApplicationValid();
				if (this.m_bAppValid)
				{
					this.SetInfoMessage(MSG_APP_VALID);
				}
				else
				{
					this.SetInfoMessage(MSG_APP_INVALID);
				}

			}
			
			this.m_bAppSaved = true;
		}


		private void OnValidationStarted(object sender, EventArgs args)
		{
			this.ClearResults();

			this.StartProgress();

			this.RefreshPrintButton();
		}


		private void OnValidationComplete(object sender, EventArgs args)
		{
			this.StopProgress();

			this.RefreshPrintButton();
		}

		/// <summary>
		/// An invalid application also blanks the status label, because the earlier valid or
		/// modified message no longer holds.
		/// </summary>
		private void OnAppInvalid(object sender, EventArgs args)
		{
			this.m_bAppSaved = false;
			this.m_bAppValid = false;
			this.SetInfoMessage(NONE);
		}

		/// <summary>
		/// The bar is reset when it reaches Maximum, so it cycles through the steps below the
		/// maximum.
		/// </summary>
		private void tmrUpdateProgress_Tick(object sender, EventArgs e)
		{
			this.progressValidation.Value++;
			if (this.progressValidation.Value >= this.progressValidation.Maximum)
			{
				this.progressValidation.Value = this.progressValidation.Minimum;
			}
		}

		/// <summary>
		/// All three toolbar handlers reapply filters to the table that is already bound; with no
		/// results the cast gives null and nothing happens.
		/// </summary>
		private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateResults((DataTable)(this.dataGridViewValidation.DataSource));
		}

		private void toolStripButton2_CheckStateChanged(object sender, EventArgs e)
		{
			UpdateResults((DataTable)(this.dataGridViewValidation.DataSource));
		}

		private void toolStripButton1_CheckStateChanged(object sender, EventArgs e)
		{
			UpdateResults((DataTable)(this.dataGridViewValidation.DataSource));
		}

		private void dataGridViewValidation_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
		}

		/// <summary>
		/// Expects the device name as the first argument and the screen name as the second. Brings
		/// that screen to the front, then flashes the first device with that name on that screen;
		/// it does nothing if the screen editor service or the device is not found.
		/// </summary>
		private static void FlashDeviceAction(string msgArgs)
		{
			var argList = ResolveArgList(msgArgs);

			var screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			if (null == screenEditorService) 
				return;
			ShowScreen(argList[1]);
			var panelDevice = FindMetaObjectOnScreen(argList[0], argList[1]);

			if (null == panelDevice) 
				return;

			screenEditorService.FlashDevice(panelDevice.Id);	
		}

		private static void FlashTagAction(string msgArgs)
		{
			var tagEditorService = Package.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
			if (null != tagEditorService)
			{
				tagEditorService.ValidationFlash(msgArgs);
			}
		}

		/// <summary>
		/// Passes only the first comma-separated argument, after enum resolution, to the tag
		/// editor's flash.
		/// </summary>
		private static void FlashTag3015Action(string msgArgs)
		{
			var argList = ResolveArgList(msgArgs);
			FlashTagAction(argList[0]);
		}


		/// <summary>
		/// Prints with an empty application name when the project organizer service is unavailable.
		/// </summary>
		private void toolStripPrintButton_Click(object sender, EventArgs e)
		{
			var appName = string.Empty;
			var service = Package.GetGlobalService(typeof (SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (null != service)
			{
				ApplicationInfo appInfo;
				service.GetCurrentApplicationInfo(out appInfo);
				appName = appInfo.Name;
			}

			PrintValidationResults.Print_DataGridView(this.dataGridViewValidation, appName);
		}

		/// <summary>
		/// The space character is kept out of mnemonic handling, so pressing space goes to the base
		/// handling and is not taken as an access key.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogChar(char charCode)
		{
			// If we're the top-level form or control, we need to do the mnemonic handling
			if (charCode != ' ' && ProcessMnemonic(charCode))
			{
				return true;
			}
			return base.ProcessDialogChar(charCode);
		}

		protected override bool CanEnableIme
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reacts only to clicks in a button column on a data row; a header click has RowIndex -1.
		/// The row's hidden InternalID cell finds the original message, and a message whose id has
		/// no help action is ignored.
		/// </summary>
		private void dataGridViewValidation_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			var dataGridView = (DataGridView) sender;
			var currentColumn = dataGridView.Columns[e.ColumnIndex];

			if (currentColumn is DataGridViewButtonColumn && e.RowIndex >= 0)
			{
				int internalId = int.Parse(dataGridViewValidation.Rows[e.RowIndex].Cells["InternalID"].Value.ToString());

				if (!this.m_ValidationMsgs.ContainsKey(internalId))
				{
					return;
				}

				var msg = this.m_ValidationMsgs[internalId];

				if (HelpActions.ContainsKey(msg.MsgId))
				{
					HelpActions[msg.MsgId](msg);
				}
			}
		}

		/// <summary>
		/// Arguments are the device name and then the screen name. After showing and flashing the
		/// matching entry device, its write tag is set to the system clock date variable; a device
		/// that is not an Entry is left untouched.
		/// </summary>
		private static void SelectWriteTagHelpAction(ValidationMsg msg)
		{
			var CLOCK_DAY_SYS_VAR = "$SysClockDate";
			var argList = ResolveArgList(msg.Args);

			var screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			if (null == screenEditorService)
				return;

			ShowScreen(argList[1]);
			var pdBtn = FindMetaObjectOnScreen(argList[0], argList[1]) as Entry;

			if (null == pdBtn)
				return;

			screenEditorService.FlashDevice(pdBtn.Id);

			pdBtn.WriteTag = CLOCK_DAY_SYS_VAR;

		}

		/// <summary>
		/// Shows the first screen whose name matches exactly; with no match, nothing changes.
		/// </summary>
		private static void ShowScreen(string screenName)
		{
			var screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			if (null == screenEditorService)
				return;

			List<ScreenMetaObject> screenList;

			screenEditorService.GetScreens(out screenList);

			foreach (var screen in screenList)
			{
				if (screen.Name != screenName)
				{
					continue;
				}

				screenEditorService.ShowScreen(screen.ScreenNum);
				return;
			}
		}

		/// <summary>
		/// The service returns devices and their screen names as two parallel lists, which are
		/// paired by position; Zip stops at the shorter list. The first device matching both the
		/// name and the screen is returned, or null if there is none.
		/// </summary>
		private static MetaObject FindMetaObjectOnScreen(string panelDeviceName, string screenName)
		{
			var screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			if (null == screenEditorService)
				return null;

			List<MetaObject> panelDevices;
			List<string> screenNames;
			screenEditorService.GetPannelDeviceMetaObjectFromScreen(out panelDevices, out screenNames);

			foreach (var tuple in panelDevices.Zip(screenNames, Tuple.Create))
			{
				if (tuple.Item1.Name == panelDeviceName && tuple.Item2 == screenName)
				{
					return tuple.Item1;
				}
			}

			return null;
		}

		/// <summary>
		/// Empty entries are dropped, so "a,,b" gives two arguments and later indexes shift. Each
		/// remaining piece then goes through ResolveEnumeration.
		/// </summary>
		private static string[] ResolveArgList(string args)
		{
			var charArr = new char[] {','};
			var argList = args.Split(charArr, StringSplitOptions.RemoveEmptyEntries);

			for (var i = 0; i < argList.Length; ++i)
			{
				argList[i] = ResolveEnumeration(argList[i]);
			}

			return argList;
		}


		/// <summary>
		/// Disposes the designer component container before the base control disposes its children.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout. The filter combo's items come from resources, and UpdateResults
		/// treats the item equal to the All resource string as no location filter.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidationControl));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripValidationFilter = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripErrorsCheck = new System.Windows.Forms.ToolStripButton();
			this.toolStripWarningsCheck = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripPrintButton = new System.Windows.Forms.ToolStripButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.dataGridViewValidation = new System.Windows.Forms.DataGridView();
			this.lblValidationStatus = new System.Windows.Forms.Label();
			this.progressValidation = new System.Windows.Forms.ProgressBar();
			this.Icon = new System.Windows.Forms.DataGridViewImageColumn();
			this.Location = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.No = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.InternalID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Action = new System.Windows.Forms.DataGridViewButtonColumn();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewValidation)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.toolStrip1);
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.TopToolStripPanelVisible = false;
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripValidationFilter,
            this.toolStripSeparator1,
            this.toolStripErrorsCheck,
            this.toolStripWarningsCheck,
            this.toolStripSeparator2,
            this.toolStripPrintButton});
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			// 
			// toolStripValidationFilter
			// 
			this.toolStripValidationFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripValidationFilter.DropDownWidth = 150;
			this.toolStripValidationFilter.Items.AddRange(new object[] {
            resources.GetString("toolStripValidationFilter.Items"),
            resources.GetString("toolStripValidationFilter.Items1"),
            resources.GetString("toolStripValidationFilter.Items2"),
            resources.GetString("toolStripValidationFilter.Items3"),
            resources.GetString("toolStripValidationFilter.Items4"),
            resources.GetString("toolStripValidationFilter.Items5"),
            resources.GetString("toolStripValidationFilter.Items6"),
            resources.GetString("toolStripValidationFilter.Items7"),
            resources.GetString("toolStripValidationFilter.Items8"),
            resources.GetString("toolStripValidationFilter.Items9")});
			this.toolStripValidationFilter.Margin = new System.Windows.Forms.Padding(1, 0, 4, 0);
			this.toolStripValidationFilter.Name = "toolStripValidationFilter";
			resources.ApplyResources(this.toolStripValidationFilter, "toolStripValidationFilter");
			this.toolStripValidationFilter.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripErrorsCheck
			// 
			this.toolStripErrorsCheck.CheckOnClick = true;
			resources.ApplyResources(this.toolStripErrorsCheck, "toolStripErrorsCheck");
			this.toolStripErrorsCheck.Name = "toolStripErrorsCheck";
			this.toolStripErrorsCheck.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.toolStripErrorsCheck.CheckStateChanged += new System.EventHandler(this.toolStripButton2_CheckStateChanged);
			// 
			// toolStripWarningsCheck
			// 
			this.toolStripWarningsCheck.CheckOnClick = true;
			resources.ApplyResources(this.toolStripWarningsCheck, "toolStripWarningsCheck");
			this.toolStripWarningsCheck.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.toolStripWarningsCheck.Name = "toolStripWarningsCheck";
			this.toolStripWarningsCheck.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.toolStripWarningsCheck.CheckStateChanged += new System.EventHandler(this.toolStripButton1_CheckStateChanged);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripPrintButton
			// 
			this.toolStripPrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripPrintButton, "toolStripPrintButton");
			this.toolStripPrintButton.Name = "toolStripPrintButton";
			this.toolStripPrintButton.Click += new System.EventHandler(this.toolStripPrintButton_Click);
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Controls.Add(this.toolStripContainer1);
			this.panel2.Name = "panel2";
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.dataGridViewValidation);
			this.panel3.Name = "panel3";
			// 
			// dataGridViewValidation
			// 
			this.dataGridViewValidation.AllowUserToAddRows = false;
			this.dataGridViewValidation.AllowUserToDeleteRows = false;
			this.dataGridViewValidation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewValidation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Icon,
            this.Location,
            this.Description,
            this.No,
            this.Type,
            this.InternalID,
            this.Action});
			resources.ApplyResources(this.dataGridViewValidation, "dataGridViewValidation");
			this.dataGridViewValidation.Name = "dataGridViewValidation";
			this.dataGridViewValidation.ReadOnly = true;
			this.dataGridViewValidation.RowHeadersVisible = false;
			this.dataGridViewValidation.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridViewValidation.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewValidation.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewValidation_CellContentClick);
			this.dataGridViewValidation.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewValidation_CellMouseDoubleClick);
			// 
			// lblValidationStatus
			// 
			resources.ApplyResources(this.lblValidationStatus, "lblValidationStatus");
			this.lblValidationStatus.ForeColor = System.Drawing.Color.Red;
			this.lblValidationStatus.Name = "lblValidationStatus";
			// 
			// progressValidation
			// 
			resources.ApplyResources(this.progressValidation, "progressValidation");
			this.progressValidation.Name = "progressValidation";
			// 
			// Icon
			// 
			this.Icon.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.Icon.DataPropertyName = "Icon";
			resources.ApplyResources(this.Icon, "Icon");
			this.Icon.Name = "Icon";
			this.Icon.ReadOnly = true;
			this.Icon.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Location
			// 
			this.Location.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.Location.DataPropertyName = "Location";
			resources.ApplyResources(this.Location, "Location");
			this.Location.Name = "Location";
			this.Location.ReadOnly = true;
			this.Location.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Description
			// 
			this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Description.DataPropertyName = "Description";
			this.Description.FillWeight = 300F;
			resources.ApplyResources(this.Description, "Description");
			this.Description.Name = "Description";
			this.Description.ReadOnly = true;
			// 
			// No
			// 
			this.No.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.No.DataPropertyName = "No";
			resources.ApplyResources(this.No, "No");
			this.No.Name = "No";
			this.No.ReadOnly = true;
			this.No.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Type
			// 
			this.Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Type.DataPropertyName = "Type";
			resources.ApplyResources(this.Type, "Type");
			this.Type.Name = "Type";
			this.Type.ReadOnly = true;
			this.Type.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// InternalID
			// 
			this.InternalID.DataPropertyName = "InternalID";
			resources.ApplyResources(this.InternalID, "InternalID");
			this.InternalID.Name = "InternalID";
			this.InternalID.ReadOnly = true;
			// 
			// Action
			// 
			this.Action.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			resources.ApplyResources(this.Action, "Action");
			this.Action.Name = "Action";
			this.Action.ReadOnly = true;
			// 
			// ValidationControl
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.progressValidation);
			this.Controls.Add(this.lblValidationStatus);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Name = "ValidationControl";
			resources.ApplyResources(this, "$this");
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewValidation)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
