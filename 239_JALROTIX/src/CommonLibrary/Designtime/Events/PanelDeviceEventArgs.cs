/*
 * Three small EventArgs types carry an id alone, an id with a name, or an id with a number. Every
 * value is set by the constructor and stays publicly settable.
 */
using System;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    public class IdEventArgs : EventArgs
    {
        public IdEventArgs(int id)
        {
            Id = id;
        }

        public int Id { get; set; }
    }

    public class NameEventArgs : EventArgs
    {
        public NameEventArgs(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class NumberEventArgs : EventArgs
    {
        public NumberEventArgs(int id, int number)
        {
            Id = id;
            Number = number;
        }

        public int Id { get; set; }
        public int Number { get; set; }
    }
}
