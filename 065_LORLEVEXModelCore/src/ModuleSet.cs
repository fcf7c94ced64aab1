/*
 * Sub-element container holding children keyed by slot. It passes owner setup, node-tree moves and
 * disposal on to every child. Its own initialization only returns a Version0 result, and cloning
 * throws NotSupportedException.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
	[System.Diagnostics.DebuggerStepThrough]
	public sealed class ModuleSet : SubElement, IModuleSet
	{
		private ModuleCollection m_subElements;

		IModuleSet IModuleSet.Owner => (IModuleSet)this.Owner;

		public ModuleSet()
		{
			m_subElements = new ModuleCollection(this);
			this.BaseInitialize();
		}

		protected internal override CacheableObject CloneWithoutData() => throw new System.NotSupportedException();

		public ModuleCollection SubElements
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Only the field read is inside the lock; the returned collection itself is not
				// guarded by it.
				lock (this)
				{
					return m_subElements;
				}
			}
		}

		internal override InitResult InternalInitialize()
		{
			return new InitResult(Math2.Version0);
		}

		internal override void InitializeOwner(INodeCacheable owner)
		{
			// This set's owner is set first, then each child gets this set as its owner.
			base.InitializeOwner(owner);

			foreach (var mod in m_subElements.Values)
			{
				mod.InitializeOwner(this);
			}
		}

		protected internal override void MovedInNodeTree()
		{
			base.MovedInNodeTree();

			m_subElements.MovedInNodeTree();
		}

		/// <summary>
		/// Places the element in the slot without calling InitializeOwner on it.
		/// </summary>
		public void AddSubElement_NoInit(int slot, SubElement element)
		{
			m_subElements.Add(slot, element);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Children are disposed before the base disposal runs.
				m_subElements.Dispose(disposing);
			}

			base.Dispose(disposing);
		}
	}
}
