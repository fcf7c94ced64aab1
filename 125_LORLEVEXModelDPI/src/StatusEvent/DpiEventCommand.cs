/*
 * A boolean command value whose description is fixed when it is built. TryGetValue parses text
 * input, and Validate checks writes: it rejects false and hands true to the data manager.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	internal class DpiEventCommand : BasicChangingData<bool, IDpiStatusEventClass>
	{
		public DpiEventCommand(IDpiStatusEventItem owner, string pathID, string description)
			: base(owner.Manager, pathID)
		{
			m_owner = owner;
			m_description = description;
		}

		public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
		{
			return new Datum<bool>(value,
				value.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
		}


		public override string Description
		{
			get { return m_description; }
		}

		public IDpiStatusEventItem Owner
		{
			get { return m_owner; }
		}

		public override Datum<bool> Default
		{
			// The default is false, with DateTime.MinValue as its timestamp.
			get { return GetData(false, DateTime.MinValue); }
		}

		public ValidateResponse<bool> TryGetValue(string valueString)
		{
			bool data;
			// bool.TryParse accepts "true" or "false" in any case. If that fails, a byte of 0 or 1
			// is accepted, so "1" gives true, while "2" or "-1" falls through to the error result.
			if (bool.TryParse(valueString, out data))
			{
				return new ValidateResponse<bool>(data, Result.GetSuccessResult());
			}
			byte byteData;
			if (byte.TryParse(valueString, out byteData))
			{
				if (byteData == 0 || byteData == 1)
				{
					data = byteData == 1;
					return new ValidateResponse<bool>(data, Result.GetSuccessResult());
				}
			}
			var error = new Result("string was not a boolean or a '0' or '1'.",
				DescriptionHelper.InvalidValueHeader(this),
				String.Format(CultureInfo.CurrentCulture, Resources.ErrorParseBoolean_Msg, valueString), 109);
			return new ValidateResponse<bool>(false, error);
		}

		private IDpiStatusEventItem m_owner;
		private string m_description;
		public IWritable<bool> WriteSource { get; set; }

		public ValidateResponse<bool> Validate(bool value)
		{
			// A false write is rejected at once with code 130; true goes on to the manager's
			// validation.
			if (value == false)
			{
				return new ValidateResponse<bool>(value, new Result("Can only write true", 130));
			}
			return ((IDataManager)Manager).Validate((IValidateData<bool>)this, true);
		}

		public Result CanWrite
		{
			get { return ((IDataManager)Manager).CanWrite(this); }
		}
	}
}
