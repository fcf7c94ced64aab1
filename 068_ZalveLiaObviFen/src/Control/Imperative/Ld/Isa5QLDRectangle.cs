/*
 * Sizes a ladder element from the pou called by its parent, counting input-side and output-side
 * variables, and caches the result in _size. Size.Empty marks the cache as unset. SetRectCore
 * clears it so the next read recomputes, and the SizeCore setter ignores writes.
 */
using System.Drawing;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative;
using System;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	public class Isa5QLDRectangle : AcfTextBufferLocationRectangle
	{
        private Size _size;

        public Isa5QLDRectangle() 
		{
			_size = Size.Empty;
		}

		private IAcfPou CalledPou
		{
			get
			{
				IAcfPouCall acfPouCall = this.Parent as IAcfPouCall;
				if (acfPouCall == null)
				{
					return null;
				}
				return acfPouCall.CalledPou;
			}
		}

		/// <summary>
		/// Example: 3 Input, 1 InOut, 2 Output and 1 EnableOutput variables give inputRows 5 and
		/// outputRows 3, so the size is (1, 1 + 5) = (1, 6). Without a parent pou call or a called
		/// pou, the size is (1, 1). Other variable kinds count toward neither side.
		/// </summary>
		private Size InitializeSize()
		{
			IAcfPou calledPou = this.CalledPou;
			if (calledPou == null)
			{
				this._size = new Size(1, 1);
			}
			else
			{
				int inputRows = 0;
				int outputRows = 0;
				foreach (IAcfVariable variable in calledPou.Variables)
				{
					switch (variable.Kind)
					{
						case AcfVariableKind.Input:
						case AcfVariableKind.InOut:
							{
								inputRows = checked(inputRows + 1);
								break;
							}
						case AcfVariableKind.Output:
						case AcfVariableKind.FunctionOutput:
							{
								outputRows = checked(outputRows + 1);
								break;
							}
						case AcfVariableKind.EnableOutput:
							{
								inputRows = checked(inputRows + 1);
								outputRows = checked(outputRows + 1);
								break;
							}
					}
				}
				this._size = new Size(1, checked(1 + Math.Max(inputRows, outputRows)));
			}
			return this._size;
		}

		private Size Size
		{
			get
			{
				if (!(this._size == Size.Empty))
				{
					return this._size;
				}
				return this.InitializeSize();
			}
		}

		protected override void SetRectCore(Rectangle rect)
		{
			this._size = Size.Empty;
			base.SetRectCore(rect);
		}

		protected override Size SizeCore
		{
			get
			{
				return this.Size;
			}
			set
			{
			}
		}
	}
}
