namespace GalroLia
{
	/// <summary>
	/// Results of the browser's listing calls (ListWizardsHWND, GetCompatibleWizards,
	/// EncodeListOfWizardsToString): 0 is success, and the callers take any negative value as a
	/// failure.
	/// </summary>
	public enum ErrorReturn
	{
		ErrorDeviceAccessIsNull = -1,
		ErrorCompatibleWizardsIsNull = -2,
		ErrorGetCompatibleWizardsFailed = -3,
		ErrorGetCompatibleWizardsExceptionThrown = -4,
		ErrorLaunchingWizardExceptionThrown = -5,
	}

	/// <summary>
	/// Results of LaunchModalFormHWND: 0 is success, and the callers take any positive value as a
	/// failure.
	/// </summary>
	public enum ErrorReturnStatus
	{
		ErrorDeviceAccessIsNull = 1,
		ErrorAssemblyFileDoesNotExist,
		ErrorExceptionThrownAssemblyMissing,
		ErrorCantLoadAssemblyFile,
		ErrorExceptionThrownCanNotLoadAssemblyFile,
		ErrorCanNotGetClassTypeFromAssembly,
		ErrorExceptionThrownCantGetClassTypeFromAssembly,
		ErrorClassInstanceIsNull,
		ErrorCanNotCreateClassInstance,
		ErrorExceptionThrownCanNotCreateClassInstance,
		ErrorFormIsNull,
		ErrorLaunchingWizardCaughtException,
		ErrorLaunchingWizardFinalCatch,
	}

	/// <summary>
	/// The generic messages the browser sends to read the data endpoint table and the active
	/// entry port of an inline connection. PARAMETER_VALUE is service 2 (the parameter table);
	/// the other values are not given by the code and are chosen.
	/// </summary>
	public enum Service
	{
		GET_AND_SAVE = 1,
		PARAMETER_VALUE = 2,
	}

	public enum TableID
	{
		DataEndpointTable = 1,
	}
}
