using System.ComponentModel;
using System.IO;
using log4net.ObjectRenderer;
using log4net.Util;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// A custom log4net renderer for online messages
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class OnlineMessageRenderer : IObjectRenderer
	{
		#region IObjectRenderer Members

		/// <summary>
		/// Renders the object into a text writer
		/// </summary>
		/// <param name="rendererMap">the outer renderer map</param>
		/// <param name="obj">the object to render</param>
		/// <param name="writer">the writer to render the object into</param>
		public void RenderObject(RendererMap rendererMap, object obj, TextWriter writer)
		{
			// Null or non-OnlineMessage objects are written as log4net's null text.
			OnlineMessage response = obj as OnlineMessage;
			if (response == null)
			{
				writer.Write(SystemInfo.NullText);
				return;
			}

			response.WriteLoggingMessage(writer);
		}

		#endregion
	}
}
