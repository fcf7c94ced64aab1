// Stands in for the structured storage of the Windows OLE library (ole32: StgIsStorageFile,
// StgOpenStorage and the IStorage and IStream objects they hand out) for compound files on disk,
// read with OpenMcdf. The objects are COM objects, so that their callers can release them with
// Marshal.ReleaseComObject, and are made for whichever declaration of IStorage and IStream the
// caller has: each member is answered by its name. Files are opened for reading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using OpenMcdf;

namespace Ole32StandIn
{
    public static class Ole32
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int STG_E_FILENOTFOUND = unchecked((int)0x80030002);
        public const int STG_E_ACCESSDENIED = unchecked((int)0x80030005);
        public const int STG_E_INVALIDFUNCTION = unchecked((int)0x80030001);

        private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        /// <summary>S_OK for a compound file, S_FALSE for another file.</summary>
        public static int StgIsStorageFile(string pwcsName)
        {
            if (!File.Exists(pwcsName)) return STG_E_FILENOTFOUND;
            byte[] head = new byte[8];
            using (FileStream f = File.OpenRead(pwcsName))
                if (f.Read(head, 0, 8) < 8) return S_FALSE;
            for (int i = 0; i < 8; i++)
                if (head[i] != Signature[i]) return S_FALSE;
            return S_OK;
        }

        /// <summary>Opens a compound file's root storage as the caller's IStorage declaration.</summary>
        public static int StgOpenStorage<TStorage>(string pwcsName, int grfMode, out TStorage ppstgOpen) where TStorage : class
        {
            ppstgOpen = null;
            if (StgIsStorageFile(pwcsName) != S_OK) return STG_E_FILENOTFOUND;
            if ((grfMode & 3) != 0) return STG_E_ACCESSDENIED;
            RootStorage root = RootStorage.Open(new MemoryStream(File.ReadAllBytes(pwcsName), false));
            ppstgOpen = (TStorage)ComObjects.Make(typeof(TStorage), new StorageNode(root));
            return S_OK;
        }

        /// <summary>Called from the class constructor of each storage object class: its
        /// instances get an IUnknown of their own when created.</summary>
        public static void Register()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(outer => Marshal.GetIUnknownForObject(new object()));
        }
    }

    /// <summary>A storage: its sub-storages and streams by name.</summary>
    public class StorageNode
    {
        private readonly Storage storage;

        internal StorageNode(Storage storage)
        {
            this.storage = storage;
        }

        /// <summary>OpenStorage(name, priority, mode, exclude, reserved, out storage).</summary>
        public int OpenStorage(object[] a)
        {
            Storage child;
            if (!storage.TryOpenStorage((string)a[0], out child)) return Ole32.STG_E_FILENOTFOUND;
            a[5] = new StorageNode(child);
            return Ole32.S_OK;
        }

        /// <summary>OpenStream(name, reserved, mode, reserved, out stream).</summary>
        public int OpenStream(object[] a)
        {
            CfbStream child;
            if (!storage.TryOpenStream((string)a[0], out child)) return Ole32.STG_E_FILENOTFOUND;
            using (child)
            {
                MemoryStream data = new MemoryStream();
                child.CopyTo(data);
                a[4] = new StreamNode(data.ToArray());
            }
            return Ole32.S_OK;
        }

        public int Commit(object[] a) { return Ole32.S_OK; }
        public int Revert(object[] a) { return Ole32.S_OK; }
    }

    /// <summary>A stream's bytes and its position.</summary>
    public class StreamNode
    {
        private readonly byte[] data;
        private long position;

        internal StreamNode(byte[] data)
        {
            this.data = data;
        }

        /// <summary>Read(buffer, count, out read).</summary>
        public int Read(object[] a)
        {
            byte[] buffer = (byte[])a[0];
            int n = (int)Math.Max(0, Math.Min(Math.Min((uint)a[1], buffer.Length), data.Length - position));
            Array.Copy(data, position, buffer, 0, n);
            position += n;
            a[2] = (uint)n;
            return Ole32.S_OK;
        }

        /// <summary>Seek(move, origin, out new position); origin 0 start, 1 here, 2 end.</summary>
        public int Seek(object[] a)
        {
            long move = (long)a[0];
            uint origin = (uint)a[1];
            long target = (origin == 0 ? 0 : origin == 1 ? position : data.Length) + move;
            if (target < 0 || origin > 2) return Ole32.STG_E_INVALIDFUNCTION;
            position = target;
            a[2] = (ulong)position;
            return Ole32.S_OK;
        }

        /// <summary>Stat(out statstg, flag): the size.</summary>
        public int Stat(object[] a)
        {
            a[0] = new System.Runtime.InteropServices.ComTypes.STATSTG { type = 2, cbSize = data.Length };
            return Ole32.S_OK;
        }

        public int Write(object[] a) { return Ole32.STG_E_ACCESSDENIED; }
        public int SetSize(object[] a) { return Ole32.STG_E_ACCESSDENIED; }
        public int Commit(object[] a) { return Ole32.S_OK; }
        public int Revert(object[] a) { return Ole32.S_OK; }
    }

    [ComImport, Guid("A5E4B7C2-6D1F-4E0A-9C3B-2F8E1D7A6B50")]
    public class StorageComObject
    {
    }

    /// <summary>The base of the storage objects; its one constructor is the only caller of the
    /// COM class's.</summary>
    public class StorageObject : StorageComObject
    {
        [ThreadStatic]
        internal static object Pending;

        /// <summary>The node the object answers for; set while it is made (a COM object's fields
        /// can be reached from its own members only).</summary>
        public readonly object Target;

        public StorageObject()
        {
            Target = Pending;
        }
    }

    /// <summary>Makes COM objects that implement a caller's interface by calling, for each member,
    /// the node's method of that name with the arguments in an array; an out argument that the
    /// node sets to a node is handed out as a COM object of the out parameter's interface.</summary>
    public static class ComObjects
    {
        private static readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
        private static ModuleBuilder module;

        public static object Make(Type iface, object node)
        {
            Type type;
            lock (types)
                if (!types.TryGetValue(iface, out type))
                    types[iface] = type = Build(iface);
            StorageObject.Pending = node;
            try
            {
                return Activator.CreateInstance(type);
            }
            finally
            {
                StorageObject.Pending = null;
            }
        }

        public static object Invoke(object target, RuntimeMethodHandle method, RuntimeTypeHandle iface, object[] args)
        {
            MethodInfo m = (MethodInfo)MethodBase.GetMethodFromHandle(method, iface);
            MethodInfo impl = target.GetType().GetMethod(m.Name, new[] { typeof(object[]) });
            int hr = impl == null ? Ole32.STG_E_INVALIDFUNCTION : (int)impl.Invoke(target, new object[] { args });
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : null;
                if (t == null) continue;
                if (args[i] is StorageNode || args[i] is StreamNode) args[i] = Make(t, args[i]);
                else if (args[i] == null && t.IsValueType) args[i] = Activator.CreateInstance(t);
            }
            if (m.ReturnType == typeof(int)) return hr;
            if (hr != Ole32.S_OK) throw new COMException(m.Name, hr);
            return null;
        }

        private static Type Build(Type iface)
        {
            if (module == null)
                module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Ole32StandIn.Objects"), AssemblyBuilderAccess.Run).DefineDynamicModule("Objects");
            TypeBuilder tb = module.DefineType("Ole32StandIn.Objects." + iface.Name, TypeAttributes.Public | TypeAttributes.Class, typeof(StorageObject), new[] { iface });
            ILGenerator init = tb.DefineTypeInitializer().GetILGenerator();
            init.Emit(OpCodes.Call, typeof(Ole32).GetMethod("Register"));
            init.Emit(OpCodes.Ret);
            tb.DefineDefaultConstructor(MethodAttributes.Public);
            List<Type> all = new List<Type>(iface.GetInterfaces()) { iface };
            foreach (Type i in all)
                foreach (MethodInfo m in i.GetMethods())
                    Implement(tb, i, m);
            return tb.CreateType();
        }

        private static void Implement(TypeBuilder tb, Type iface, MethodInfo m)
        {
            ParameterInfo[] ps = m.GetParameters();
            Type[] types = Array.ConvertAll(ps, p => p.ParameterType);
            MethodBuilder mb = tb.DefineMethod(iface.Name + "." + m.Name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot, m.ReturnType, types);
            ILGenerator il = mb.GetILGenerator();
            LocalBuilder args = il.DeclareLocal(typeof(object[]));
            il.Emit(OpCodes.Ldc_I4, ps.Length);
            il.Emit(OpCodes.Newarr, typeof(object));
            il.Emit(OpCodes.Stloc, args);
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = types[i].IsByRef ? types[i].GetElementType() : types[i];
                if (types[i].IsByRef && ps[i].IsOut) continue;
                il.Emit(OpCodes.Ldloc, args);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldarg, i + 1);
                if (types[i].IsByRef) il.Emit(OpCodes.Ldobj, t);
                if (t.IsValueType) il.Emit(OpCodes.Box, t);
                il.Emit(OpCodes.Stelem_Ref);
            }
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, typeof(StorageObject).GetField("Target"));
            il.Emit(OpCodes.Ldtoken, m);
            il.Emit(OpCodes.Ldtoken, iface);
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Call, typeof(ComObjects).GetMethod("Invoke"));
            for (int i = 0; i < ps.Length; i++)
            {
                if (!types[i].IsByRef) continue;
                Type t = types[i].GetElementType();
                il.Emit(OpCodes.Ldarg, i + 1);
                il.Emit(OpCodes.Ldloc, args);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldelem_Ref);
                il.Emit(OpCodes.Unbox_Any, t);
                il.Emit(OpCodes.Stobj, t);
            }
            if (m.ReturnType == typeof(void)) il.Emit(OpCodes.Pop);
            else il.Emit(OpCodes.Unbox_Any, m.ReturnType);
            il.Emit(OpCodes.Ret);
            tb.DefineMethodOverride(mb, m);
        }
    }
}
