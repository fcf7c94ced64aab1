/*
 * A COM-visible settings page named MDB with a single Project Name property; binding does nothing
 * and applying always reports S_OK.
 */
using Microsoft.VisualStudio;
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using ZalveLia.Acf.VsxBase.Utility;

namespace ZalveLia.Acf
{
	[Guid("71ded35a-34c8-44dd-a1c7-982bcc03917b")]
	[ComVisible(true)]
	public class MDBPropertyPage : SettingsPage
	{
		string _projectName;

		public MDBPropertyPage()
		{
			this.Name = "MDB";
		}

		protected override void BindProperties()
		{
		}

		protected override int ApplyChanges()
		{
			return VSConstants.S_OK;
		}

		[DisplayName("Project Name")]
		public string ProjectName
		{
			get
			{
				// The default is filled in on the first read, and setting null brings it back on
				// the next read.
				if (this._projectName == null)
				{
					// initialize with default value.
					this._projectName = "aaa";
				}
				return this._projectName;
			}
			set
			{
					this._projectName = value;
			}
		}
	}
}
