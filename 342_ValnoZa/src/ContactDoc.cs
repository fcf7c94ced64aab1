/*
 * Models one diagram contact. Deserialize reads its settings from a binary stream, and
 * UpdateEnergized_Pic turns the active parameter value and those settings into energized, active
 * and closed flags. Each setting setter and each active-value change reruns that evaluation. The
 * evaluation raises Contact_InfoChanged when a flag or a display setting changed, and its first
 * run marks the parameters as handled for ParametersUpdated_Handled. Contact_ActiveBackColor
 * derives a highlight color, converting through a 0 to 255 HLS scale when the contact is disabled.
 */
namespace ValnoZa
{
	using System;
	using ZenmeTro;
	using DALMELIO.DrvAPI;
	using System.Drawing;

	#region Docs Class - ContactDoc.

	public class ContactDoc : ParameterDoc
		, IContactDoc
		, System.IDisposable
	{

		#region Fields                                              

		private bool m_bToggleWhenEnergized;
		private bool m_bBitOnly;
		private int m_nCompareValue;
		private DisplayValuePosition m_DisplayValPosition;
		private bool m_InternalbEnergizedEvaluatedOnce;
		private bool m_bIsActive;
		private bool m_bIsClosed;
		private bool m_bIsEnergized;
		/// <summary>
		/// Set by the bit-only, compare value, compare bit and value position setters so that an
		/// evaluation raises Contact_InfoChanged even when active and closed are unchanged; this
		/// class never resets it.
		/// </summary>
		private bool m_bRequireUI_Update_Changed;
		#region Properties

		/// <summary>
		/// Only a real change is stored, so OnParametersRead_HandledChanged fires once per
		/// transition, such as false to true on the first evaluation after Deserialize clears it.
		/// </summary>
		private bool m_bEnergizedEvaluatedOnce
		{
			get { return m_InternalbEnergizedEvaluatedOnce; }
			set
			{
				if (m_InternalbEnergizedEvaluatedOnce == value)
					return;
				m_InternalbEnergizedEvaluatedOnce = value;
				OnParametersRead_HandledChanged(EventArgs.Empty);
			}
		}

		public bool Contact_IsActive { get { return m_bIsActive; } }
		public bool Contact_IsClosed { get { return m_bIsClosed; } }
		public bool Contact_IsEnergized { get { return m_bIsEnergized; } }
		/// <summary>
		/// Handled only after UpdateEnergized_Pic has completed once since the last Deserialize and
		/// the base class also reports handled.
		/// </summary>
		public override bool ParametersUpdated_Handled { get { return m_bEnergizedEvaluatedOnce && base.ParametersUpdated_Handled; } }
		#endregion
		private bool m_bNormallyOpen = true;
		#endregion



		#region Properties

		/// <summary>
		/// Like every setter below, this ignores an unchanged value and otherwise re-evaluates at
		/// once, so the flags never lag the settings.
		/// </summary>
		public bool Contact_NormallyOpen
		{ get { return m_bNormallyOpen; }
			set
			{
				if (m_bNormallyOpen == value)
					return;
				m_bNormallyOpen = value;
				UpdateEnergized_Pic();
			}
		}

		public bool Contact_ToggleWhenEnergized
		{ get { return m_bToggleWhenEnergized; }
			set
			{
				if (m_bToggleWhenEnergized == value)
					return;
				m_bToggleWhenEnergized = value;
				UpdateEnergized_Pic();
			}
		}

		public bool Contact_ShowBitNumberOnly
		{ get { return m_bBitOnly; }
			set
			{
				if (m_bBitOnly == value)
					return;
				m_bBitOnly = value;
				m_bRequireUI_Update_Changed = true;
				UpdateEnergized_Pic();
			}
		}

		public int Contact_CompareValue
		{ get { return m_nCompareValue; }
			set
			{
				if (m_nCompareValue == value)
					return;
				m_nCompareValue = value;
				m_bRequireUI_Update_Changed = true;
				UpdateEnergized_Pic();
			}
		}

		public int Contact_CompareBit
		{ get { return m_nCompareBit; }
			set
			{
				if (m_nCompareBit == value)
					return;
				m_nCompareBit = value;
				m_bRequireUI_Update_Changed = true;
				UpdateEnergized_Pic();
			}
		}

		public DisplayValuePosition Contact_DisplayValuePosition
		{ get { return m_DisplayValPosition; }
			set
			{
				if (m_DisplayValPosition == value)
					return;
				m_DisplayValPosition = value;
				m_bRequireUI_Update_Changed = true;
				UpdateEnergized_Pic();
			}
		}
		public EnergizedContactMode Contact_EnergizeMode
		{ get { return m_EnergizedMode; }
			set
			{
				if (m_EnergizedMode == value)
					return;
				m_EnergizedMode = value;
				UpdateEnergized_Pic();
			}
		}
		/// <summary>
		/// -1 means no bit selected; BitTrue and BitFalse then treat the contact as not energized.
		/// </summary>
		private int m_nCompareBit = -1;
		private EnergizedContactMode m_EnergizedMode = EnergizedContactMode.Never;
		#endregion

		protected internal ContactDoc(DiagramDoc diagramDocOwner,  int nDrawObjID)
			: base(diagramDocOwner,  nDrawObjID)
		{}
		/// <summary>
		/// The base part is read first. The stream then holds normally open, toggle, value
		/// position, mode and compare value, plus the bit-only flag only for set version 4 or
		/// later.
		/// </summary>
		public override void Deserialize(CArchive archive, System.IO.BinaryReader reader)
		{
			base.Deserialize(archive, reader);

			DefaultParameter = new ParameterID(DiagramDocOwner.Port, m_DDO_ParameterNumber, ParameterType.RealParameter);

			// The anchor is the integer midpoint of Position: Left 10 and Right 31 give X 20.
			UnscaledLocation = new Point((Position.Left + Position.Right) / 2, (Position.Top + Position.Bottom) / 2);
			// Cleared through the property, so the contact counts as unhandled until it is
			// evaluated with the new settings.
			m_bEnergizedEvaluatedOnce = false;

			m_bNormallyOpen = reader.ReadInt32() != 0;
			m_bToggleWhenEnergized = reader.ReadInt32() != 0;
			m_DisplayValPosition = (DisplayValuePosition)reader.ReadInt32();
			m_EnergizedMode = (EnergizedContactMode)reader.ReadInt32();
			m_nCompareValue = (int)reader.ReadUInt32();
			if ((archive as DiagramArchive).DiagramAccess.DeviceDiagramSetVersion >= 4)
			{
				m_bBitOnly = reader.ReadInt32() != 0;
			}
			// Assigned through the property, so a bit differing from the current one triggers an
			// evaluation; the fields above were set directly and triggered none.
			Contact_CompareBit = m_DDO_ParameterBit;
		}

		protected override void OnActive_ParameterValueChanged(EventArgs e)
		{
			base.OnActive_ParameterValueChanged(e);
			UpdateEnergized_Pic();
		}


		protected virtual void OnContact_InfoChanged(EventArgs e)
		{
			ThreadInvoker.InvokeEvent<EventArgs>(Contact_InfoChanged, this, e);
		}

		/// <summary>
		/// Value-dependent modes need an active value. Without one the method returns before
		/// touching any flag, keeping the previous state and handled mark.
		/// </summary>
		private void UpdateEnergized_Pic()
		{
			bool bWasActive = Contact_IsActive;
			bool bWasClosed = Contact_IsClosed;
			ParameterValue_ID activeValue = Active_ParameterValue;
			if (activeValue == null
				&& m_EnergizedMode != EnergizedContactMode.Never
				&& m_EnergizedMode != EnergizedContactMode.Always)
				return;

			switch (m_EnergizedMode)
			{
				case EnergizedContactMode.ValueEqualTo:
					m_bIsEnergized = activeValue.InternalValue == Contact_CompareValue;
					break;
				case EnergizedContactMode.ValueNotEqualTo:
					m_bIsEnergized = !(activeValue.InternalValue == Contact_CompareValue);
					break;
				case EnergizedContactMode.BitTrue:
					if (Contact_CompareBit < 0)
						m_bIsEnergized = false;
					else
						m_bIsEnergized = (activeValue.InternalValue & (1 << Contact_CompareBit)) != 0;
					break;
				case EnergizedContactMode.BitFalse:
					if (Contact_CompareBit < 0)
						m_bIsEnergized = false;
					else
						m_bIsEnergized = (activeValue.InternalValue & (1 << Contact_CompareBit)) == 0;
					break;
				case EnergizedContactMode.Always:
					m_bIsEnergized = true;
					break;
				case EnergizedContactMode.Never:
				default:
					m_bIsEnergized = false;
					break;
			}

			// A normally open contact is active when energized with a nonzero parameter number. A
			// normally closed one is active otherwise.
			m_bIsActive = (Contact_IsEnergized && Active_Parameter.Number != 0) == Contact_NormallyOpen;
			// Normally open, toggle on and energized give false ^ true, so closed. With toggle
			// off, energizing never changes the result.
			m_bIsClosed = !Contact_NormallyOpen ^ (Contact_IsEnergized && Contact_ToggleWhenEnergized);

			if (m_bRequireUI_Update_Changed || bWasActive != Contact_IsActive || bWasClosed != Contact_IsClosed)
				OnContact_InfoChanged(EventArgs.Empty);

			// Set after the info event, so the handled notification follows Contact_InfoChanged.
			m_bEnergizedEvaluatedOnce = true;
		}

		#region EventHandlers

		public event EventHandler<EventArgs> Contact_InfoChanged;
		#endregion

		// HLS color fun
		#region HLSColor Functions                                                   



		public Color Contact_ActiveBackColor
		{
			get
			{
				Color clrActive = Color.Lime;
				Color clrDefault = SystemColors.Control;
				// Sums the per-channel differences between lime and the system control color.
				// Below 70 the two look alike, so cyan is used instead.
				if (Math.Abs(clrActive.R - clrDefault.R) + Math.Abs(clrActive.G - clrDefault.G) + Math.Abs(clrActive.B - clrDefault.B) < 70)
				{   
					//if both clrs are sufficently close to grey, press it into service.
					clrActive = Color.Cyan;
				}
				if (!Enabled)
				{   
					//create a diabled examination with a similar shade of Hue, but different Sat and Lum

					float Hue = (float)Math.Round(clrActive.GetHue() * 0.7058);
					float Sat = clrActive.GetSaturation() * 255f / 2f;
					float Lum = (clrActive.GetBrightness() * 255f + 255f) / 2f;

					clrActive = Color_FromHLS(Hue, Lum, Sat);
				}
				return clrActive;
			}
		}

		#region Color Support

		private const float HLSMAX = 255f;
		private const float RGBMAX = 255f;
		private const float UNDEFINED = 170f; // (HLSMAX*2/3)

		/// <summary>
		/// All inputs are on a 0 to 255 scale. For the lime trace (Lum 191.25, Sat 127.5), Magic2
		/// is 222.625 and Magic1 is 159.875, giving RGB (160, 223, 160).
		/// </summary>
		private Color Color_FromHLS(float hue, float lum, float sat)
		{
			float Magic1, Magic2;

			// if saturation is 0, then it is a shade of gray.  Assign grey level to Lum, and end quick.
			if (sat == 0f)
			{
				int level = (int)(lum * RGBMAX / HLSMAX);
				return Color.FromArgb(level, level, level);
			}

			// else calculate some stuff
			if (lum <= HLSMAX / 2f)
				Magic2 = (lum * (HLSMAX + sat) + (HLSMAX / 2f)) / HLSMAX;
			else
				Magic2 = lum + sat - ((lum * sat) + (HLSMAX / 2f)) / HLSMAX;

			Magic1 = 2f * lum - Magic2;

			// find Red, Green and Blue values

			int R = (int)(((HueToRGB(Magic1, Magic2, hue + (HLSMAX / 3f))) * RGBMAX + (HLSMAX / 2f)) / (HLSMAX));
			int G = (int)(((HueToRGB(Magic1, Magic2, hue)) * RGBMAX + (HLSMAX / 2f)) / (HLSMAX));
			int B = (int)(((HueToRGB(Magic1, Magic2, hue - (HLSMAX / 3f))) * RGBMAX + (HLSMAX / 2f)) / (HLSMAX));

			return Color.FromArgb(R, G, B);
		}

		/// <summary>
		/// Wraps the hue once into 0 to 255. It then ramps from n1 to n2 below 42.5, holds n2 below
		/// 127.5, ramps back below 170 and returns n1 beyond; magic equals 1.
		/// </summary>
		private float HueToRGB(float n1, float n2, float hue)
		{
			const float magic = HLSMAX / 255;

			if (hue < 0)
				hue += HLSMAX;
			if (hue > HLSMAX)
				hue -= HLSMAX;

			if (hue < magic * 42.5f)
				return (n1 + (((n2 - n1) * hue + magic * 21.25f) / (magic * 42.5f)));
			if (hue < magic * 127.5f)
				return (n2);
			if (hue < UNDEFINED)
				return (n1 + (((n2 - n1) * (UNDEFINED - hue) + magic * 21.25f) / (magic * 42.5f)));
			return (n1);
		}

		#endregion

		#endregion



	}
	#endregion Docs Class

}
