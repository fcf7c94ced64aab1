namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents a CIP data type made of several elements.
	/// </summary>
	public interface ICIPCompositeDataType : ICIPDataType
	{
		/// <summary>
		/// Gets the value of the element with the name.
		/// </summary>
		string GetValue(string elementName);

		/// <summary>
		/// Gets the value of the element at the index.
		/// </summary>
		string GetValue(uint elementIndex);

		/// <summary>
		/// Sets the value of the element with the name.
		/// </summary>
		void SetValue(string elementName, string value);

		/// <summary>
		/// Sets the value of the element at the index.
		/// </summary>
		void SetValue(uint elementIndex, string value);

		/// <summary>
		/// Gets the element at the index.
		/// </summary>
		ICIPDataType GetElement(uint elementIndex);

		/// <summary>
		/// Gets the element with the name.
		/// </summary>
		ICIPDataType GetElement(string elementName);

		/// <summary>
		/// Gets the index of the element.
		/// </summary>
		uint? GetElementIndex(ICIPDataType element);

		/// <summary>
		/// Gets the number of elements.
		/// </summary>
		uint ElementsCount { get; }
	}
}
