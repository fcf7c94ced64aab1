/*
 * Describes a call to an IAcfPou. The callee and the instance each appear twice: once as a
 * settable name string and once as a settable object. Arguments come through the inherited
 * argument collection.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	[System.CLSCompliant(false)]
	public interface IAcfPouCall : IAcfExpression, IAcfArgumentCollectionProvider
	{
		string CalledPouName
		{
			get;
			set;
		}

		string InstanceName
		{
			get;
			set;
		}

		IAcfPou CalledPou
		{
			get;
			set;
		}

		IAcfVariable Instance
		{
			get;
			set;
		}

		bool ForceAdditionalEN
		{
			get;
			set;
		}

		bool ForceAdditionalENO
		{
			get;
			set;
		}

		/// <summary>
		/// CalledPouEN and CalledPouENO are read-only, unlike the two settable force flags above
		/// them.
		/// </summary>
		IAcfVariable CalledPouEN
		{
			get;
		}

		IAcfVariable CalledPouENO
		{
			get;
		}

		bool IsUnionOutputPorts
		{
			get;
			set;
		}

		/// <summary>
		/// Takes only the callee name; the overload below also takes an input argument count.
		/// </summary>
		void RebuildArguments(string calledPouName);

		/// <summary>
		/// The count is a uint, which is not CLS-compliant; this matches the attribute on the
		/// interface.
		/// </summary>
		void RebuildArguments(string calledPouName, uint inputArgumentsNumber);
	}
}
