/*
 * Holds one COM object and releases it through the interop runtime when disposed, so a using block
 * bounds the reference. An implicit conversion lets a bare object stand where the wrapper is
 * expected, and equality and hashing defer to the wrapped object.
 */
using System;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    ///    Wraps a COM object and releases it when disposed.
    /// </summary>
    public sealed class MarshalRef<T> 
        :IDisposable, IEquatable<MarshalRef<T>> where T: class
    {
        public T ComObj { get; private set; }

        public MarshalRef(T comObj)
        {
            ComObj = comObj;
        }

        public static implicit operator MarshalRef<T>(T comObj)
        {
            return new MarshalRef<T>(comObj);
        }

        public void Dispose()
        {
            if (ComObj.IsNotNull())
            {
                Marshal.ReleaseComObject(ComObj);
            }
        }

        public bool Equals(MarshalRef<T> other)
        {
            if (other.IsNull())
            {
                return false;
            }
            // This calls the static object.Equals, so two wrappers around null also compare equal.
            return Equals(ComObj, other.ComObj);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MarshalRef<T>);
        }

        public override int GetHashCode()
        {
            if (ComObj.IsNull())
            {
                return 0;
            }
            return ComObj.GetHashCode();
        }
    }
}
