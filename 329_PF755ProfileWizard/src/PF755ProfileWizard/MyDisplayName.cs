/*
 * Display-name attribute whose getter uses the given name as a key into the resource manager and
 * returns the string found there.
 */
namespace PF755ProfileWizard
{
	public class MyDisplayName : System.ComponentModel.DisplayNameAttribute
	{
		public MyDisplayName(string name) : base(name)
		{
		}
		
		public override string DisplayName
		{
			get { return (string) My.Resources.Resources.ResourceManager.GetObject(base.DisplayName); }
		}
	}
}
