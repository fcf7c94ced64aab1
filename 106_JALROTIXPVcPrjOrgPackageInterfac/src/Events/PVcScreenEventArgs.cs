/*
 * Plain event argument classes carrying a screen or item id, together with a number, a name or
 * both. Every value is set through the constructor. Every setter is public, so a handler can
 * change the values after the event is raised.
 */
using System;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces.Events
{
    public class PVcScreenEventArgs : EventArgs
    {
        public PVcScreenEventArgs(
            int id,
            int number,
            string name)
        {
            this.Id = id;
            this.Number = number;
            this.Name = name;
        }

        public int Id { get; set; }

        public int Number { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Carries only an id, for events that need to say which item changed and nothing more.
    /// </summary>
    public class PVcIdEventArgs : EventArgs
    {
        public PVcIdEventArgs(int id)
        {
            this.Id = id;
        }

        public int Id { get; set; }
    }

    public class PVcNameEventArgs : EventArgs
    {
        public PVcNameEventArgs(
            int id,
            string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class PVcNumberEventArgs : EventArgs
    {
        public PVcNumberEventArgs(
            int id,
            int number)
        {
            this.Id = id;
            this.Number = number;
        }

        public int Id { get; set; }

        public int Number { get; set; }
    }

    /// <summary>
    /// Has the same members as PVcNameEventArgs but is a separate type, so the two cannot be
    /// swapped as the T of EventHandler&lt;T&gt;.
    /// </summary>
    public class PVcTagEventArgs : EventArgs
    {
        public PVcTagEventArgs(
            int id,
            string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
