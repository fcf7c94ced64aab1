/*
 * Creates an SLE data model from a class name through ReflectionHelper and returns it as
 * ISafetyLogicEditorModelBase.
 */
using System.Runtime.CompilerServices;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;

namespace TORLELIX.SLE.Model
{
   public static class SLEDataModelCreator
   {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static ISafetyLogicEditorModelBase CreateDataModel(string dataModelClassName)
      {
         return ReflectionHelper.CreateInstance<ISafetyLogicEditorModelBase>(dataModelClassName);
      }
   }
}
