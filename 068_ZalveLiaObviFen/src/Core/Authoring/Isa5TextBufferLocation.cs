/*
 * Stores a source position as a character index, a column and a line. Each property setter takes
 * the SyncRoot lock, skips an unchanged value, writes through a virtual Core method and records
 * the property name with DeferPropertyChanged. It then calls NotifyPropertiesChanged after the
 * lock is released. Equality compares all three values against any IAcfTextBufferLocationPart.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Core.Authoring
{
	/// <summary>
	/// [Isa 專屬特徵。]<br/>
	/// 提供 []Isa5 原始碼[] 元件的文字區塊位置元件實作。<br/>
	/// 具備 []Isa5 原始碼[] 元件的 [文字區塊位置][] 的功能。<br/>
	/// </summary>
	public class Isa5TextBufferLocation : AcfElement, IAcfTextBufferLocationPart
	{
		
		private int _textBufferCharIndex;
		private int _textBufferColumn;
		private int _textBufferLine;
		
		public int TextBufferCharIndex
		{
			get
			{
				return this._textBufferCharIndex;
			}
			set
			{
				// Only the comparison, the write and the deferral run under the lock; the notify
				// call below runs outside it, on every set, even when the value was equal.
				lock (SyncRoot)
				{
					SetTextBufferCharIndex(value);
				}
				NotifyPropertiesChanged();
			}
		}
		
		private void SetTextBufferCharIndex(int textBufferCharIndex)
		{
			// An equal value returns early, so no name is deferred and the Core override is not
			// called.
			if (textBufferCharIndex == _textBufferCharIndex) return;

			SetTextBufferCharIndexCore(textBufferCharIndex);
			DeferPropertyChanged("TextBufferCharIndex");
		}
		
		/// <summary>
		/// [繼承並覆載。]<br/>
		/// 設定 []Isa5 原始碼[] 元件的 [文字區塊字元索引][]。<br/>
		/// 可覆載此方法，需於呼叫基本的 []IAcfTextBufferLocation.SetTextBufferCharIndex(Int32)[] 方法後，再覆載此函數。<br/>
		/// 此函數只能於成員函式內呼叫。<br/>
		/// </summary>
		/// <param name="textBufferCharIndex">要設定的 [文字區塊字元索引][]。<br/></param>
		protected virtual void SetTextBufferCharIndexCore(int textBufferCharIndex)
		{
			this._textBufferCharIndex = textBufferCharIndex;
		}
		
		
		
		public int TextBufferColumn
		{
			get
			{
				return this._textBufferColumn;
			}
			set
			{
				lock (SyncRoot)
				{
					SetTextBufferColumn(value);
				}
				NotifyPropertiesChanged();
			}
		}
		
		private void SetTextBufferColumn(int textBufferColumn)
		{
			if (textBufferColumn == _textBufferColumn) return;

			// The name is deferred after the Core method returns, so overrides of the Core method
			// still trigger the notification.
			SetTextBufferColumnCore(textBufferColumn);
			DeferPropertyChanged("TextBufferColumn");
		}
		
		/// <summary>
		/// [繼承並覆載。]<br/>
		/// 設定 []Isa5 原始碼[] 元件的 [文字區塊欄][]。<br/>
		/// 可覆載此方法，需於呼叫基本的 []IAcfTextBufferLocation.SetTextBufferColumn(Int32)[] 方法後，再覆載此函數。<br/>
		/// 此函數只能於成員函式內呼叫。<br/>
		/// </summary>
		/// <param name="textBufferColumn">要設定的 [文字區塊欄][]。<br/></param>
		protected virtual void SetTextBufferColumnCore(int textBufferColumn)
		{
			this._textBufferColumn = textBufferColumn;
		}
		
		
		
		public int TextBufferLine
		{
			get
			{
				return this._textBufferLine;
			}
			set
			{
				lock (SyncRoot)
				{
					SetTextBufferLine(value);
				}
				NotifyPropertiesChanged();
			}
		}
		
		private void SetTextBufferLine(int textBufferLine)
		{
			if (textBufferLine == _textBufferLine) return;

			SetTextBufferLineCore(textBufferLine);
			DeferPropertyChanged("TextBufferLine");
		}
		
		/// <summary>
		/// [繼承並覆載。]<br/>
		/// 設定 []Isa5 原始碼[] 元件的 [文字區塊行][]。<br/>
		/// 可覆載此方法，需於呼叫基本的 []IAcfTextBufferLocation.SetTextBufferLine(Int32)[] 方法後，再覆載此函數。<br/>
		/// 此函數只能於成員函式內呼叫。<br/>
		/// </summary>
		/// <param name="textBufferLine">要設定的 []文字區塊行[]。<br/></param>
		protected virtual void SetTextBufferLineCore(int textBufferLine)
		{
			this._textBufferLine = textBufferLine;
		}

		public override int GetHashCode()
		{
			return _textBufferColumn ^ _textBufferLine;
		}

		public override bool Equals(object obj)
		{
			if(ReferenceEquals(obj, this)) return true;
			if(obj == null) return false;

			var castedOther = obj as IAcfTextBufferLocationPart;
			if((Object)castedOther == null) return false;

			if (castedOther is Isa5TextBufferLocation && castedOther.GetHashCode() != GetHashCode()) return false;

			return castedOther.TextBufferLine == _textBufferLine
				&& castedOther.TextBufferColumn == _textBufferColumn
				&& castedOther.TextBufferCharIndex == _textBufferCharIndex;
		}
	}

}
