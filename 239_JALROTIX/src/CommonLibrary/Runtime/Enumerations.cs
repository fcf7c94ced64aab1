/*
 * Declares numeric codes for variable types, access rights, application load status, application
 * mode and complex-controller support, each with an explicit value.
 */
using System;

namespace JALROTIX.CommonLibrary.Runtime
{
	
	public enum VarTypeEnum : int
	{
		MvVT_I2 = 2,
		MvVT_I4 = 3,
		MvVT_R4 = 4,
		MvVT_BSTR = 8,
		MvVT_BOOL = 11,
		MvVT_I1 = 16,
		MvVT_UI1 = 17,
		MvVT_UI2 = 18,
		MvVT_UI4 = 19,
	}

	public enum AccessTypeEnum : int
	{
		MvDE_Reading = 1,
		MvDE_Writing = 2,
		/// <summary>
		/// Each combined member equals the sum of its parts: ReadingWriting 3 is Reading 1 plus
		/// Writing 2, and ReadingWritingHidden 7 adds Hidden 4.
		/// </summary>
		MvDE_ReadingWriting = 3,
		MvDE_Hidden = 4,
		MvDE_ReadingHidden = 5,
		MvDE_WritingHidden = 6,
		MvDE_ReadingWritingHidden = 7
	}

	public enum ApplicationStatusEnum : int
	{
		APPLICATION_STATUS_UNLOADED = 0,
		APPLICATION_STATUS_LOADED = 1,
		APPLICATION_STATUS_UNLOADING = 2,
		APPLICATION_STATUS_LOADING = 3,
		APPLICATION_STATUS_UNLOADED_EX = 4
	}

	public enum ApplicationModeEnum : int
	{
		/// <summary>
		/// Declaration order differs from numeric order, since STOPPED is 10 while INITIAL is 0, so
		/// compare modes by value, not position.
		/// </summary>
		APPLICATION_MODE_STOPPED = 10,	
		APPLICATION_MODE_EDIT = 1,
		APPLICATION_MODE_RUN = 2,
		APPLICATION_MODE_TEST = 3,
		APPLICATION_MODE_INITIAL = 0,
		APPLICATION_MODE_STARTING_RUN_MODE = 4,
		APPLICATION_MODE_STOPPING_RUN_MODE = 5,
		APPLICATION_MODE_STARTING_EDIT_MODE = 6,
		APPLICATION_MODE_STOPPING_EDIT_MODE = 7,
		APPLICATION_MODE_STARTING_TEST_MODE = 8,
		APPLICATION_MODE_STOPPING_TEST_MODE = 9
	}


    /// <summary>
    /// Type of complex controller supported.
    /// </summary>
    public enum CMXSupport
    {
        NoController_Support = 0,
        L1Controller_Support = 1
    }
}
