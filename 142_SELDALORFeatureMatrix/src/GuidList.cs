/*
 * GUID strings; the package one feeds FeatureMatrixPackage's Guid attribute.
 */
namespace SELDALOR.FeatureMatrix
{
    static class GuidList
    {
        public const string guidRA_CCW_FeatureMatrixPkgString = "6f2dcb76-36b3-4adb-91b0-0658d0134ba3";
        public const string guidRA_CCW_FeatureMatrixCmdSetString = "e96565a7-c4ab-452f-a9bc-2850b39aa273";
    }
}
