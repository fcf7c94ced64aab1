using ZalveLia.Acf.Core.Authoring;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ZalveLia.Acf.VsxBase.Utility;

namespace ZalveLia.Acf.ProjectType.Concrete
{
	#region Class AcfStyle
	/// <summary>
	/// This class represent the style information for AcfElement. It's used when the Element is visualized into a control, like
	/// a tree
	/// </summary>
	[Serializable]
	class AcfStyle : IAcfStyle
	{
		/// <summary>
		/// Index is the position of this style's icon in the service's icon list and in each cached
		/// image list.
		/// </summary>
		Guid _code;
		string _name;
		string _description;
		int _index;
		AcfStyleService _styleService;

		private object _syncRoot = new object();

		/// <summary>
		/// Constructor
		/// </summary>
		public AcfStyle(AcfStyleService styleService)
		{
			_styleService = styleService;
		}

		[System.ComponentModel.Browsable(false)]
		public object SyncRoot
		{
			get { lock (_syncRoot) { return _syncRoot; } }
			// Assigning null installs a fresh lock object, so SyncRoot never returns null.
			set { lock (_syncRoot) { _syncRoot = value ?? new object();} }
		}

		#region IAcfStyle Members

		/// <summary>
		/// Gets the code of the style
		/// </summary>
		public Guid Code
		{
			get
			{
				return _code;
			}
			internal set
			{
				_code = value;
			}
		}

		/// <summary>
		/// Gets the name of the style
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Gets the description 
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		/// <summary>
		/// Gets the image 16x16
		/// </summary>
		public Image Image16x16
		{
			get
			{
				return this.GetImage(new Size(16, 16));
			}
			set { }
		}

		/// <summary>
		/// Gets the index 16x16
		/// </summary>
		public int Index16x16
		{
			get
			{
				return this.Index;
			}
		}

		/// <summary>
		/// Gets the Icon representation
		/// </summary>
		public Icon Icon
		{
			get
			{
				return _styleService.GetIcon(this);
			}
			set
			{
				_styleService.UpdateIcon(this , value);
			}
		}

		/// <summary>
		/// Gets the index
		/// </summary>
		public int Index
		{
			get
			{
				return _index;
			}
			internal set
			{
				_index = value;
			}
		}

		/// <summary>
		/// Gets the image
		/// </summary>
		/// <param name="size">The size of the image</param>
		/// <returns>Returns the image of the specified size</returns>
		public Image GetImage(Size size)
		{
			// The icon is resized to the requested size and then drawn into a bitmap of that size.
			Icon newIcon = new Icon(Icon , size);
			return new Bitmap(newIcon.ToBitmap() , size);
		}

		#endregion
	}
	#endregion

	#region Class AcfStyleService
	/// <summary>
	/// This is the implementation of the IAcfStyleManager
	/// </summary>
	public class AcfStyleService : AcfService , IAcfStyleManager
	{
		int _imageOffset;
		List<Icon> _icons = new List<Icon>();
		Dictionary<Size, List<Bitmap>> _imageLists = new Dictionary<Size, List<Bitmap>>();
		SortedList<Guid, IAcfStyle> _styles = new SortedList<Guid, IAcfStyle>();
		SortedList<string, Guid> _extStyles = new SortedList<string, Guid>();
		public event EventHandler OnStyleRegistered;

		/// <summary>
		/// Constructor
		/// </summary>
		public AcfStyleService(IServiceProvider provider) : base(provider) { }

		/// <summary>
		/// Gets or sets the offset
		/// </summary>
		public int ImageOffset
		{
			get
			{
				return _imageOffset;
			}
			set
			{
				_imageOffset = value;
			}
		}

		/// <summary>
		/// Gets the image list the size of 16x16
		/// </summary>
		/// <returns>Returns the image list</returns>
		public ImageList GetImageList16x16()
		{
			return GetImageList(new Size(16, 16));
		}

		/// <summary>
		/// Gets the image list by specifying the size
		/// </summary>
		/// <param name="size">The size of the image</param>
		/// <returns>Returns the image list</returns>
		public ImageList GetImageList(Size size)
		{
			List<Bitmap> images = null;
			
			// Bitmaps are cached per size and only extended, so icons registered since the last
			// call are converted and earlier bitmaps are reused.
			_imageLists.TryGetValue(size, out images);

			if (images == null)
			{
				images = new List<Bitmap>();
				_imageLists.Add(size, images);
			}

			Icon[] iconList = null;
			lock (SyncRoot)
			{
				iconList = _icons.ToArray();
			}

			// The icons are copied under the lock so that registrations made while bitmaps are
			// built do not change the list being read.
			if (iconList.Length > images.Count)
			{
				for (int i = images.Count; i < iconList.Length; i++)
				{
					Icon icon = new Icon(iconList[i], size);
					Bitmap image = new Bitmap(icon.ToBitmap(), size);
					images.Add(image);
				}
			}
			// A new ImageList is built on every call; the positions of its images match each
			// style's Index.
			ImageList imageList = new ImageList();
			imageList.ImageSize = size;
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.Images.AddRange(images.ToArray());
			return imageList;
		}

		/// <summary>
		/// Checks if a style is registered for the specified code
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public bool ContainsStyle(Guid guid)
		{
			lock (SyncRoot)
			{
				return _styles.ContainsKey(guid);
			}
		}

		public IAcfStyle GetStyle(Guid guid)
		{
			lock (SyncRoot)
			{
				// The SortedList indexer throws KeyNotFoundException for an unregistered code;
				// ContainsStyle can be checked first.
				return _styles[guid];
			}
		}

		public void RegisterStyle(Guid guid, string name, string description, Image image16x16)
		{
			if (image16x16 == null)
			{
				throw new ArgumentNullException("The image16x16 is null");
			}

			Icon icon = this.GetIconFromImage(image16x16);
			RegisterStyle(guid, name, description, icon);
		}

		private Icon GetIconFromImage(Image image16x16)
		{
			Bitmap newBitmap = image16x16 as Bitmap;

			if (newBitmap == null)
			{
				newBitmap = new Bitmap(image16x16);
			}

			// GetHicon creates a native icon handle that Icon.FromHandle wraps without owning it.
			return Icon.FromHandle(newBitmap.GetHicon());
		}

		public void RegisterStyle(Guid guid, string name, string description, Icon icon)
		{
			if (icon == null)
			{
				throw new ArgumentNullException("The icon is null");
			}

			AcfStyle newStyle = null;
			lock (SyncRoot)
			{
				// A second registration of the same code is ignored: the first name, description
				// and icon stay in place and no event is raised.
				if (_styles.ContainsKey(guid)) return;

				_icons.Add(icon);
				newStyle = new AcfStyle(this);
				newStyle.Code = guid;
				newStyle.Name = name;
				newStyle.Description = description;
				// The icon was just appended, so its position is Count - 1; styles and icons are
				// only appended, which keeps every earlier Index valid.
				newStyle.Index = _icons.Count - 1;
				_styles[guid] = newStyle;
			}

			// The event is raised outside the lock, so handlers can call back into the service.
			if (OnStyleRegistered != null)
			{
				OnStyleRegistered(newStyle, EventArgs.Empty);
			}
		}

		public IAcfStyle GetExtensionStyle(string fileName)
		{
			string fileExtension = Path.GetExtension(fileName);
			Guid guid = Guid.Empty;

			lock (SyncRoot)
			{
				// Each file extension gets one style with a new random code; the icon is read from
				// the shell only for the first file seen with that extension, and later files
				// reuse it.
				if (!_extStyles.ContainsKey(fileExtension))
				{
					guid = Guid.NewGuid();
					_extStyles[fileExtension] = guid;

				    Icon fileicon = IconReader.GetFileIcon(fileName, IconReader.IconSize.Small, false);
                // This nested RegisterStyle takes the same lock again, which is allowed because
                // Monitor locks are reentrant on the same thread.
                RegisterStyle(guid, fileExtension, fileExtension, (Image)fileicon.ToBitmap());
					
				}

				guid = _extStyles[fileExtension];
			}

			return GetStyle(guid);
		}

		/// <summary>
		/// Updates the specified style
		/// </summary>
		/// <param name="style"></param>
		public void Update(IAcfStyle style)
		{
		}

		internal Icon GetIcon(IAcfStyle style)
		{
			return _icons[style.Index];
		}

		internal void UpdateIcon(IAcfStyle style, Icon icon)
		{
			Icon newIcon;
			Bitmap newBitmap;
			lock (SyncRoot)
			{
				// Only images already cached for a size are replaced; sizes not yet built pick up
				// the new icon the next time GetImageList runs.
				_icons[style.Index] = icon;
				foreach (Size size in _imageLists.Keys)
				{
					if (style.Index >= 0 && style.Index < _imageLists[size].Count)
					{
						newIcon = new Icon(icon, size);
						newBitmap = new Bitmap(newIcon.ToBitmap(), size);
						_imageLists[size][style.Index] = newBitmap;
					}
				}
			}

			if (OnStyleRegistered != null)
			{
				OnStyleRegistered(style, EventArgs.Empty);
			}
		}
		#region IEnumerable<IAcfStyle> Members

		public IEnumerator<IAcfStyle> GetEnumerator()
		{
			List<IAcfStyle> list;
			lock (SyncRoot)
			{
				list = new List<IAcfStyle>(_styles.Values);
			}
			return list.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<IAcfStyle>)this).GetEnumerator();
		}

		#endregion
	}
	#endregion
}
