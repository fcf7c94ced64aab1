/*
 * Loads a .ico image, from a file or a stream, as one Icon per directory entry, and records the
 * entry with the largest area. Loading parses the header, the directory and each image's bytes.
 * Each image is then rewritten in memory as a single-entry icon file and handed to the Icon
 * constructor. Save works the other way round: it saves each Icon, parses the result again, and
 * writes a combined header, directory and data section. GetIconClosestTo chooses an entry for a
 * target size, and the three Draw methods paint that entry stretched, unstretched, or scaled with
 * alignment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities
{
  [Serializable()]
  public sealed class MultiIcon : IDisposable
  {
    private List<Icon> m_icons = new List<Icon>();
    private Icon m_largest;

    private class IconInstanceFileInfo
    {
      public IconDirectory IconDirectory { get; set; }
      public byte[] IconInfo { get; set; }
    }

    /// <summary>
    /// Mirrors the 16-byte ICO directory entry, in which a width or height byte of 0 stands for 256
    /// pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct IconDirectory
    {
      public byte Width;
      public byte Height;
      public byte ColorCount;
      public byte Reserved;
      public ushort ColorPlanes;
      public ushort BitsPerPixel;
      public uint Size;
      public uint Offset;
    }

    /// <summary>
    /// Mirrors the 6-byte ICO file header; Count is the number of directory entries that follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct IconHeader
    {
      public ushort Reserved;
      public ushort Type;
      public ushort Count;
    }

    private static readonly uint s_HeaderOffset = (uint)Marshal.SizeOf(typeof(IconHeader));
    private static readonly uint s_DirectoryOffset = (uint)Marshal.SizeOf(typeof(IconDirectory));
    /// <summary>
    /// 6 + 16 = 22 bytes, where the image data starts in a file with a single entry.
    /// </summary>
    private static readonly uint s_OneDataOffset = (uint)Marshal.SizeOf(typeof(IconHeader)) + (uint)Marshal.SizeOf(typeof(IconDirectory));

  #region Properties

    public List<Icon> Icons
    {
      get { return m_icons; }
    }

    public Icon LargestIcon
    {
      get { return m_largest; }
    }

  #endregion

  #region Methods

    /// <summary>
    /// A null MultiIcon converts to a null Icon; an instance with no entries also gives null,
    /// because LargestIcon is never set.
    /// </summary>
    public static implicit operator Icon(MultiIcon icon)
    {
      return icon == null ? (Icon)null : icon.LargestIcon;
    }

    public MultiIcon(string fileName)
    {
      var info = new FileInfo(fileName);
      if (!info.Exists) throw new FileNotFoundException();
      // The extension check is case-sensitive, so a file named ".ICO" throws FileLoadException.
      if (info.Extension != ".ico") throw new FileLoadException();

      using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        ReadStream(stream);
    }

    public MultiIcon(Stream stream)
    {
      ReadStream(stream);
    }

    public static MultiIcon FromStream(Stream stream)
    {
      return new MultiIcon(stream);
    }

    /// <summary>
    /// Reads every directory entry before any image data, then seeks to each stored offset, so the
    /// stream must be seekable and the offsets count from the start of the stream.
    /// </summary>
    private static List<IconInstanceFileInfo> GetIconInfo(Stream s)
    {
      BinaryReader reader = new BinaryReader(s);
      IconHeader header = reader.ReadStruct<IconHeader>();
      if (header.Reserved != 0) throw new FileLoadException();
      // Type 1 marks an icon file in the ICO format; any other value is rejected.
      if (header.Type != 1) throw new FileLoadException();

      List<IconInstanceFileInfo> infos = new List<IconInstanceFileInfo>(header.Count);
      for (int i = 0; i < header.Count; i++)
      {
        IconDirectory dir = reader.ReadStruct<IconDirectory>();
        IconInstanceFileInfo info = new IconInstanceFileInfo();
        info.IconDirectory = dir;
        infos.Add(info);
      }
      for (int i = 0; i < infos.Count; i++)
      {
        IconInstanceFileInfo info = infos[i];
        s.Seek(info.IconDirectory.Offset, SeekOrigin.Begin);
        // BinaryReader.ReadBytes returns fewer bytes than Size if the stream ends early.
        info.IconInfo = reader.ReadBytes((int)info.IconDirectory.Size);
      }
      return infos;
    }

    private void ReadStream(Stream stream)
    {
      MidStream ms = new MidStream(stream);
      int maxSize = 0;
      List<IconInstanceFileInfo> infos = GetIconInfo(ms);
      IconHeader header = new IconHeader
      {
        Reserved = 0,
        Count = 1,
        Type = 1,
      };

      using (MemoryStream memStream = new MemoryStream())
      {
        BinaryWriter writer = new BinaryWriter(memStream);
        // The header, with Count 1, is written once and reused, because each entry overwrites the
        // buffer only from offset 6 onward.
        writer.Write(header);
        foreach (IconInstanceFileInfo info in infos)
        {
          memStream.Position = s_HeaderOffset;
          var dir = info.IconDirectory;
          // Rewrites the entry's offset so its data sits directly after this single entry, at byte
          // 22.
          dir.Offset = s_OneDataOffset;
          info.IconDirectory = dir;
          writer.Write(info.IconDirectory);
          memStream.Write(info.IconInfo, 0, info.IconInfo.Length);
          memStream.Position = 0;
          m_icons.Add(new Icon(memStream));

          int size;
          // Width and height of 0 count as 256. A 0x0 entry therefore scores 65536 and beats a
          // 48x48 entry at 2304; on a tie the earlier entry stays the largest.
          if ((size = (info.IconDirectory.Height == 0 ? 256 : info.IconDirectory.Height)
            * (info.IconDirectory.Width == 0 ? 256 : info.IconDirectory.Width)) > maxSize)
          {
            m_largest = m_icons[m_icons.Count - 1];
            maxSize = size;
          }
        }
      }
    }

    public void Dispose()
    {
      foreach (Icon icon in m_icons) icon.Dispose();
      m_icons.Clear();
    }

    public void Save(Stream saveStream)
    {
      IconHeader header = new IconHeader
      {
        Reserved = 0,
        Type = 1,
        Count = (ushort)m_icons.Count,
      };

      List<IconInstanceFileInfo> infos = new List<IconInstanceFileInfo>();

      using (MemoryStream memStream = new MemoryStream())
      {
        foreach (Icon icon in m_icons)
        {
          // Each Icon is saved over the start of the same buffer and parsed from position 0, so
          // only its own header and directory are read.
          memStream.Position = 0;
          icon.Save(memStream);
          memStream.Position = 0;
          infos.AddRange(GetIconInfo(memStream));
        }
      }

      uint offset;
      // Data starts after the header and all directory entries. With 3 entries that is 6 + 3 * 16
      // = 54, and each entry's data follows the previous one.
      offset = (uint)(s_HeaderOffset + infos.Count * s_DirectoryOffset);

      // Disposing the BinaryWriter also closes saveStream.
      using (BinaryWriter stream = new BinaryWriter(saveStream))
      {
        stream.Write(header);
        foreach (IconInstanceFileInfo info in infos)
        {
          var dir = info.IconDirectory;
          dir.Offset = offset;
          info.IconDirectory = dir;
          offset += (uint)info.IconInfo.Length;
          stream.Write(info.IconDirectory);
        }

        foreach (IconInstanceFileInfo info in infos)
          stream.Write(info.IconInfo);
      }
    }

    /// <summary>
    /// Returns an exact size match at once. Otherwise it prefers the largest entry that fits inside
    /// the size, and while the current choice is too big, any entry smaller in both dimensions
    /// replaces it. For a 32x32 target with entries 16, 48 and 24, the 16 is taken first, the 48 is
    /// skipped, and the 24 wins. With no entries it returns null.
    /// </summary>
    public Icon GetIconClosestTo(Size size)
    {
      Icon closest = null;
      foreach (Icon icon in m_icons)
      {
        if (icon.Width == size.Width && icon.Height == size.Height)
          return icon;

        if (closest == null)
          closest = icon;
        else if (icon.Width <= size.Width && icon.Height <= size.Height
          && icon.Width * icon.Height > closest.Width * closest.Height)
        {
          closest = icon;
        }
        else if (closest.Width > size.Width || closest.Height > size.Height)
        {
          if (icon.Width < closest.Width && icon.Height < closest.Height)
            closest = icon;
        }
      }
      return closest;
    }

    public void Draw(Graphics g, Rectangle rectangle)
    {
      // A null result means there are no entries, so nothing is drawn.
      Icon closest = GetIconClosestTo(rectangle.Size);
      if (closest == null) return;

      g.DrawIcon(closest, rectangle);
    }

    public void DrawUnstretched(Graphics g, Rectangle rectangle)
    {
      Icon closest = GetIconClosestTo(rectangle.Size);
      if (closest == null) return;

      g.DrawIconUnstretched(closest, rectangle);
    }

    public void DrawScaled(Graphics g, Rectangle rectangle, ContentAlignment alignment)
    {
      Icon closest = GetIconClosestTo(rectangle.Size);
      if (closest == null) return;

      // Uses the smaller of the two ratios so the icon keeps its aspect and fits. For a 100x50
      // rectangle and a 32x32 icon the ratio is min(3.125, 1.5625) = 1.5625, giving 50x50, which
      // MiddleCenter places 25 pixels in from rectangle.X.
      double ratio = Math.Min(1.0 * rectangle.Width / closest.Width,
        1.0 * rectangle.Height / closest.Height);
      Rectangle r = new Rectangle(rectangle.X, rectangle.Y,
        (int)(closest.Width * ratio), (int)(closest.Height * ratio));

      // Set y
      if (alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.MiddleLeft
        || alignment == ContentAlignment.MiddleRight)
      {
        // Alignment offsets are measured from rectangle.Y;
        // top alignments keep rectangle.Y.
        r.Y = rectangle.Y + (rectangle.Height - r.Height) / 2;
      }
      else if (alignment == ContentAlignment.BottomCenter || alignment == ContentAlignment.BottomLeft
        || alignment == ContentAlignment.BottomRight)
      {
        // Bottom alignments put the scaled icon's bottom edge on the rectangle's bottom edge.
        r.Y = rectangle.Y + rectangle.Height - r.Height;
      }

      // Set x.
      if (alignment == ContentAlignment.BottomCenter
        || alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.TopCenter)
      {
        // As with y, centred and right positions are measured from rectangle.X.
        r.X = rectangle.X + (rectangle.Width - r.Width) / 2;
      }
      else if (alignment == ContentAlignment.BottomRight
        || alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.TopRight)
      {
        // Right alignments put the scaled icon's right edge on the rectangle's right edge; left
        // alignments keep rectangle.X.
        r.X = rectangle.X + rectangle.Width - r.Width;
      }

      g.DrawIcon(closest, r);
    }

    #endregion
  }
}
