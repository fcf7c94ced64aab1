/*
 * Gives a POU definition the display name, images and anchor used to show it, looked up by the
 * definition's name. The constructor takes a display name mapping from the mapper and a block
 * shape entry from WbBlockShapeInfo.BlockShapeInfos. DisplayName chooses between these depending
 * on whether a mapping set provider export exists, while the image and anchor properties read only
 * the shape entry. The mapper and provider are static, so the first instance that resolves them
 * fills them for every later instance.
 */
namespace ZalveLia.Workbench.Controls
{
	using System;
	using System.ComponentModel.Composition;
	using System.Drawing;
	using System.Windows.Media;

	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.ComponentModel.Composition.Hosting;
	using ZalveLia.Workbench.DisplayNameMapper.Internal;
	using ZalveLia.Workbench.DisplayNameMappingSetProvider.Internal;
	using ZalveLia.Workbench.Controls.BlockLibrary;

	public class WbPouAdditionalInfo
	{
		[Import(typeof(IWbDisplayNameMapper))]
		private static IWbDisplayNameMapper _displayNameMapper;
		[Import(typeof(IWbDisplayNameMappingSetProvider))]
		private static IWbDisplayNameMappingSetProvider _displayNameMappingSetProvider;
		private readonly IWbDisplayNameMapping _displayNameMapping;
		/// <summary>
		/// Records that the provider lookup has run, so a null result is kept instead of being
		/// looked up again on every call.
		/// </summary>
		private static bool _isDisplayNameMappingSetProviderSet;
		private readonly ZalveLia.Acf.Control.IAcfPouDefinition _acfPouDefinition;
		private readonly WbBlockShapeInfo _blockShapeInfo;

		public WbPouAdditionalInfo(ZalveLia.Acf.Control.IAcfPouDefinition acfPouDefinition)
		{
			if (acfPouDefinition == null)
			{
				throw new ArgumentException("acfPouDefinition");
			}
			this._acfPouDefinition = acfPouDefinition;
			if (DisplayNameMapper != null)
			{
				// Reaching DisplayNameMapper throws InvalidOperationException when the definition
				// offers no IAcfComponentModel service.
				_displayNameMapping = DisplayNameMapper.GetDisplayNameMapping(_acfPouDefinition.Name);
			}
			// Leaves _blockShapeInfo null when no entry has this name; the properties below then
			// fall back to the definition name, null images or WbAnchor.NONE.
			WbBlockShapeInfo.BlockShapeInfos.TryGetValue(_acfPouDefinition.Name, out _blockShapeInfo);
		}

		private IWbDisplayNameMapper DisplayNameMapper
		{
			get
			{
				if (_displayNameMapper != null)
				{
					return _displayNameMapper;
				}

				IAcfComponentModel model = _acfPouDefinition.GetService(typeof(IAcfComponentModel)) as IAcfComponentModel;
				if (model == null)
				{
					throw new InvalidOperationException("componentModel");
				}
				_displayNameMapper = model.DefaultExportProvider.GetExportedValue<IWbDisplayNameMapper>();

				return _displayNameMapper;
			}
		}

		private IWbDisplayNameMappingSetProvider DisplayNameMappingSetProvider
		{
			get
			{
				if (_isDisplayNameMappingSetProviderSet)
				{
					return _displayNameMappingSetProvider;
				}
				// The flag is set before the lookup, so if the lookup throws, later calls return
				// the stored value without trying again.
				_isDisplayNameMappingSetProviderSet = true;

				IAcfComponentModel model = _acfPouDefinition.GetService(typeof(IAcfComponentModel)) as IAcfComponentModel;
				if (model == null)
				{
					throw new InvalidOperationException("componentModel");
				}
				_displayNameMappingSetProvider = model.DefaultExportProvider.GetExportedValueOrDefault<IWbDisplayNameMappingSetProvider>();

				return _displayNameMappingSetProvider;
			}
		}

		public string DisplayName
		{
			get
			{
				// Example: with a provider present and no mapping for "TON", the result is "TON";
				// without a provider, a shape entry whose DisplayName is empty yields its POUName.
				if (DisplayNameMappingSetProvider != null)
				{
					if (_displayNameMapping != null)
					{
						return _displayNameMapping.DisplayName;
					}
					return _acfPouDefinition.Name;
				}
				else
				{
					if (_blockShapeInfo != null)
					{
						if (!string.IsNullOrEmpty(_blockShapeInfo.DisplayName))
						{
							return _blockShapeInfo.DisplayName;
						}
						return _blockShapeInfo.POUName;
					}
					return _acfPouDefinition.Name;
				}
			}
		}

		public Bitmap Image
		{
			get
			{
				if (_blockShapeInfo != null)
				{
					return _blockShapeInfo.Image;
				}
				return null;
			}
		}

		public ImageSource WpfImage
		{
			get
			{
				if (_blockShapeInfo != null)
				{
					return _blockShapeInfo.WpfImage;
				}
				return null;
			}
		}

		public WbAnchor Anchor
		{
			get
			{
				if (_blockShapeInfo != null)
				{
					return _blockShapeInfo.Anchor;
				}
				return WbAnchor.NONE;
			}
		}
	}
}
