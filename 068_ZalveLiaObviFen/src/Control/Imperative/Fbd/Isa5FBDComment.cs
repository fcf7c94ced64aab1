/*
 * Represents a text comment placed in a function block diagram, with a box number like the other
 * FBD elements. It evaluates to no value and accepts plain text only. Its text is guarded by the
 * SyncRoot lock: the Documentation setter takes the lock and hands off to SetDocumentationCore.
 * That method checks for a change, demands the edit feature, and raises change notifications
 * around the write.
 */
using System;
using System.Threading;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using System.ComponentModel.Design;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	public class Isa5FBDComment : AcfExpression, IAcfComment, IAcfHelpLinkedPart, IIsa5BoxNumber
	{
		/// <summary>
		/// This stays null until the first accepted set. After that it is never null, since null
		/// input is stored as an empty string.
		/// </summary>
		private string _text;

        private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();

        public int BoxNumber
        {
            get { return _boxNumber.BoxNumber; }
            set { _boxNumber.BoxNumber = value; }
        }

		protected override IAcfValue GetValueCore()
		{
			return AcfValue.NoValue;
		}

		private void SetDocumentationCore(string documentation)
		{
			// An unchanged value returns before the feature demand, so no notifications are
			// raised.
			if (String.Equals(this.Documentation, documentation))
			{
				// no change
				return;
			}

			// A refused demand drops the new text without an error.
			if (DemandFeature("SetDocumentationCore", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty) == false)
			{
				return;
			}

			NotifyPropertyChanging("documentation");

			_text = documentation ?? String.Empty;

			NotifyPropertyChanged("documentation");
		}

        protected override void Dispose(bool disposing)
        {
            _boxNumber = null;
            base.Dispose(disposing);
        }

		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}

		public override XElement GetXmlElement()
		{
			var ele = base.GetXmlElement();
            ele.Add(_boxNumber.GetXmlElement());
			return ele;
		}

		public string Documentation
		{
			get
			{
				// Passing lockTaken to Monitor.Enter lets the finally block release the lock only
				// if it was actually acquired.
				bool lockTaken = false;
				string returnValue;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					returnValue = _text;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
				return returnValue;
			}
			set
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					// The whole compare, demand and write runs inside the lock, including both
					// notifications.
					SetDocumentationCore(value);
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
			}
		}

		public bool IsRtfAccepted
		{
			get { return false; }
		}

		protected override AcfPersistId CreateIdCore()
		{
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}

        #region IAcfHelpLinkedPart Members
        public string HelpLink
        {
            get
            {
                var links = this.GetService<IAcfHelpLinkProvider>();
                if (links == null)
                {
                    return String.Empty;
                }
                // Unlike coils and contacts, no modifier is passed, so every comment of one
                // runtime type gets the same topic.
                string link = links.GetHelpLink(this.GetType(), null).HelpLink;
                return link ?? String.Empty;
            }
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get { return AcfHelpLinkFormat.Topic; }
        }
        #endregion IAcfHelpLinkedPart Members

        public IAcfId ExpressionId 
        { 
            get 
            {
                return _boxNumber == null
                ? null
                : new Isa5FBDExpressionId(_boxNumber.BoxNumber.ToString());
            }
        }
	}
}
