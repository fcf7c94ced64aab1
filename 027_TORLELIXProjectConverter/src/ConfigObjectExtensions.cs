using System;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ProjectConverter
{
    public static class ConfigObjectExtensions
    {
        #region Private Methods
        private static GSRLogger logger_;

        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #endregion

        #region Public Methods

        public static void MergeTo(this IConfigObject srcObject, IConfigObject desObject)
        {
            if (srcObject == null || desObject == null)
            {
                throw new ArgumentNullException();
            }
            if (!srcObject.Key.EqualsOrdinal(desObject.Key))
            {
                var msg = $@"Config objects are mismatch. Source:{srcObject.Key} Target:{desObject.Key}";
                Logger.Error(msg);
                throw new Exception(msg);
            }

            for (var i = 0; i < srcObject.DataTypeFullNames.Count; i++)
            {
                var srcCipDataType = srcObject.GetCIPDataType(srcObject.DataTypeFullNames[i]);
                var desCipDataType = desObject.GetCIPDataType(desObject.DataTypeFullNames[i]);
                if (desCipDataType != null && !desCipDataType.IsReadOnly)
                {
                    try
                    {
                        srcCipDataType.CopyTo(desCipDataType);
                    }
                    catch (Exception ex)
                    {
                        Logger.DebugFormat(@"MergeTo failed:{0}.", ex.Message);
                        throw;
                    }
                }
            }
        }
        #endregion
    }
}
