namespace LORLEVEX.Model.DPI.Parameters
{
	using System.Collections.Generic;

	using LORLEVEX.Model.StdDrive.Parameters;
	using LORLEVEX.Utilities;

	using Core;
	using DPI.BasicParameters;

	/// <summary>
	/// Defines the interface for DPI's parameter item.
	/// </summary>
	public interface IDpiParameterItem : IStdDriveParameterItem, IDpiBasicParameterItem
	{
		/// <summary>
		/// Gets the parameter manager.
		/// </summary>
		IDpiParametersClass Manager { get; }

		/// <summary>
		/// Gets the parameter's internal value.
		/// </summary>
		IDpiParameterInternalValue InternalValue { get; }

		/// <summary>
		/// Gets the parameter's online read full object.
		/// </summary>
		IDpiOnlineReadFull OnlineReadFull { get; }

		/// <summary>
		/// Gets the parameter's help object instance.
		/// </summary>
		ushort HelpObjectInstance { get; }

		/// <summary>
		/// Gets the parameter formula number.
		/// </summary>
		byte FormulaNumber { get; }

		/// <summary>
		/// Gets the link associated with the parameter.
		/// </summary>
		IDpiLinkValue Link { get; }

		/// <summary>
		/// Gets the parameter's scaled value.
		/// </summary>
		IDpiParameterScaledValue ScaledValue { get; }

		/// <summary>
		/// Gets the object for minimum for which this parameter might get set in its internal values.
		/// </summary>
		IDpiParameterMMDInternalValue MinimumInternalData { get; }

		/// <summary>
		/// Gets the object for maximum for which this parameter might get set in its internal values.
		/// </summary>
		IDpiParameterMMDInternalValue MaximumInternalData { get; }

		/// <summary>
		/// Gets the object for default which this parameter might get set in its internal values.
		/// </summary>
		IDpiParameterMMDInternalValue DefaultInternalData { get; }

		/// <summary>
		/// Gets the object for minimum for which this parameter might get set in its scaled values.
		/// </summary>
		IDpiParameterMMDScaledValue MinimumScaledData { get; }

		/// <summary>
		/// Gets the object for maximum for which this parameter might get set in its scaled values.
		/// </summary>
		IDpiParameterMMDScaledValue MaximumScaledData { get; }

		/// <summary>
		/// Gets the object for default which this parameter might get set in its scaled values.
		/// </summary>
		IDpiParameterMMDScaledValue DefaultScaledData { get; }

		/// <summary>
		/// Gets the scaling multiplier of the parameter.
		/// </summary>
		IDpiScalingValue<ushort> Multiplier { get; }

		/// <summary>
		/// Gets the scaling base of the parameter.
		/// </summary>
		IDpiScalingValue<ushort> Base { get; }

		/// <summary>
		/// Gets the scaling divisor of the parameter.
		/// </summary>
		IDpiScalingValue<ushort> Divisor { get; }

		/// <summary>
		/// Gets the scaling offset of the parameter.
		/// </summary>
		IDpiScalingValue<short> Offset { get; }
	}

	/// <summary>
	/// Defines the drive's parameter item whose values are chosen from a list of texts.
	/// </summary>
	public interface IDpiParameterItemEnum : IDpiParameterItem, IDpiBasicParameterItemEnum
	{
	}

	/// <summary>
	/// Defines the interface for drive's parameter that has value type ENUM.
	/// </summary>
	public interface IDpiParameterItemBit : IDpiParameterItemEnum, IDpiBasicParameterItemBit
	{
		/// <summary>
		/// Gets the enum mask of the parameter.
		/// </summary>
		uint BitEnumMask { get; }
	}

	/// <summary>
	/// Defines the drive's parameter item that referes to some other parameter or parameters.
	/// </summary>
	public interface IDpiParameterItemParRef : IDpiParameterItem
	{
		/// <summary>
		/// Returns a collection of Dpi Indirects that are associated with this parameter.
		/// </summary>
		/// <returns>Dpi indirects associated with this parameter.</returns>
		ICollection<DpiIndirect> GetAllAvailableReferences();

		/// <summary>
		/// Gets the text that is used when there is no values in the indirect list.
		/// NULL if the item is not DIRECT TYPE or DIGITAL INDIRECT.
		/// </summary>
		string ZeroText { get; }

		/// <summary>
		/// Gets the text that is to be displayed when the value of a set of a param link is zero.
		/// </summary>
		/// <returns>Text when the value is none.</returns>
		string GetTextForZero();

		/// <summary>
		/// Gets a value indicating whether the indirect parameter is a digital that is a selector for displaying text.
		/// </summary>
		bool IsDigitalIndirect { get; }
	}

	/// <summary>
	/// Defines the hand-made drive's parameter item that referes to some other parameter via link mechanism,
	/// or does not refer to any parameter, being considered a link dependent.
	/// </summary>
	public interface IDpiParameterItemExtParRef : IDpiParameterItemParRef
	{
		/// <summary>
		/// Gets internal value for external pararmeter reference.
		/// </summary>
		/// <param name="referencedItem">Referenced item.</param>
		/// <returns>External referenced value.</returns>
		Datum<DpiParameterData> GetInternalValue(IDpiBasicParameterItem referencedItem);

		/// <summary>
		/// Gets scaled value for external pararmeter reference.
		/// </summary>
		/// <param name="referencedItem">Referenced item.</param>
		/// <returns>External referenced value.</returns>
		Datum<DpiParameterData> GetScaledValue(IDpiBasicParameterItem referencedItem);
	}
}
