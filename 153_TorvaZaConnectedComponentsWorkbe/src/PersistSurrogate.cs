/*
 * Deserialization surrogate that rebuilds an object of one given type by calling that type's
 * constructor taking SerializationInfo and StreamingContext, public or not. Before the call it
 * reads the values array from info's m_data member through ReflectionUtility and, when a slot
 * check matches, rewrites stored method-name strings from the b__0 and b__1 forms to the b__5_0
 * and b__5_1 forms. Two layouts are told apart: one with the int 8 at index 5, the other with 8 at
 * index 4.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Surrgate to help with loading delegate - Just to help the loading of delegates in classes that are serialized 
    /// and did not provide the serialization constructor with the list of parameters on the right order
    /// </summary>
    public class PersistSurrogate : ISerializationSurrogate
    {
        /// <summary>
        /// The type created by every SetObjectData call, fixed at construction.
        /// </summary>
        private Type type;
        /// <summary>
        /// Constructor signature searched for; built on first use and shared by all instances.
        /// </summary>
        static Type[] s_SICtorParamTypes;

        /// <summary>
        /// Only constructor for the only object in this class
        /// </summary>
        /// <param name="type">type</param>
        public PersistSurrogate(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// This function is responsable for the serialization
        /// of an object
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">context</param>
        public void GetObjectData(object obj, SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            //// Not used since only use for De-Serialization
        }

        /// <summary>
        /// This function is responsable for the deserialization of an object
        /// </summary>
        /// <param name="obj">object to be deserialized</param>
        /// <param name="info">serialization info</param>
        /// <param name="context">context</param>
        /// <param name="selector">surrogate selector</param>
        /// <returns>the deserialized object</returns>
        public object SetObjectData(object obj, SerializationInfo info, System.Runtime.Serialization.StreamingContext context, ISurrogateSelector selector)
        {
            if (s_SICtorParamTypes == null)
            {
                s_SICtorParamTypes = new Type[] { typeof(System.Runtime.Serialization.SerializationInfo), typeof(System.Runtime.Serialization.StreamingContext) };
            }
            //Get a SerializationInfo constructor
            ConstructorInfo ctor = type.GetConstructor(
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
                null, CallingConventions.Any, s_SICtorParamTypes, null);
            // Argument array for the constructor; context is put in just before the call.
            object[] paramList = new object[2];
            paramList[0] = info;

            // Null when the member is missing or not an object array; both layout checks then
            // return false and nothing is renamed.
            var signatureValue = ReflectionUtility.GetMemberValue(info, "m_data") as object[];
            // Checked first; when this branch renames, slot 4 is left holding a string, so the
            // slot-4 check below fails its int cast and returns false.
            if (IsCcwR8FormatProject(signatureValue))
            {
                // Ordinal exact match; any other method name is left as it is.
                if (((string)signatureValue[3]).Equals("Void <.ctor>b__0(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)",
                                                                                                StringComparison.Ordinal))
                {
                    // Renames slot 0 and the signatures in slots 3 and 4, keeping 8 at index 5 so
                    // the layout still reads the same.
                    signatureValue[0] = "<.ctor>b__5_0";
                    signatureValue[3] = "Void <.ctor>b__5_0(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)";
                    signatureValue[4] = "System.Void <.ctor>b__5_0(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)";
                    signatureValue[5] = 8;
                }
                // Tests slot 3 as it stands after a possible b__0 rename, which cannot match b__1,
                // so at most one rename happens here.
                if (((string)signatureValue[3]).Equals("Void <.ctor>b__1(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)",
                                                                                                   StringComparison.Ordinal))
                {
                    signatureValue[0] = "<.ctor>b__5_1";
                    signatureValue[3] = "Void <.ctor>b__5_1(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)";
                    signatureValue[4] = "System.Void <.ctor>b__5_1(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)";
                    signatureValue[5] = 8;
                }
            }
            // Same renaming for the layout with 8 at index 4, where only slots 0 and 3 carry the
            // name.
            if (IsCcwR1FormatProject(signatureValue))
            {
                if (((string)signatureValue[3]).Equals("Void <.ctor>b__0(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)",
                                                                                               StringComparison.Ordinal))
                {
                    signatureValue[0] = "<.ctor>b__5_0";
                    signatureValue[3] = "Void <.ctor>b__5_0(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)";
                    // Keeps the marker 8 at index 4.
                    signatureValue[4] = 8;
                }
                if (((string)signatureValue[3]).Equals("Void <.ctor>b__1(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)",
                                                                                                   StringComparison.Ordinal))
                {
                    signatureValue[0] = "<.ctor>b__5_1";
                    signatureValue[3] = "Void <.ctor>b__5_1(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IConfigAction)";
                    signatureValue[4] = 8;
                }
            }

            paramList[1] = context;
            // If the type has no such constructor, ctor is null and this call fails.
            obj = ctor.Invoke(paramList);
            return obj;
        }

        /// <summary>
        /// True only when index 5 holds the int 8; a null array gives false, and a short array such
        /// as length 5 or a non-int value throws inside the try and also gives false.
        /// </summary>
        private bool IsCcwR8FormatProject(object[] signatureValue)
        {
            try
            {
                if (signatureValue == null)
                {
                    return false;
                }

                if ((signatureValue[5] != null) && ((int)signatureValue[5]) == 8)
                {
                    return true;
                }
            }
            catch (System.Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same test at index 4; a string there, as after an index-5 rename, fails the cast and
        /// gives false.
        /// </summary>
        private bool IsCcwR1FormatProject(object[] signatureValue)
        {
            try
            {
                if (signatureValue == null)
                {
                    return false;
                }

                if ((signatureValue[4] != null) && ((int)signatureValue[4]) == 8)
                {
                    return true;
                }
            }
            catch (System.Exception)
            {
                return false;
            }

            return false;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool CanHandle(Type type)
        {
            return true;
        }
    }
}
