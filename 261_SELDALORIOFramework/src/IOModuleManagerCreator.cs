/*
 * Builds an IO module manager from a module keeper, wraps it in the shared exception-handling
 * decorator, and hands later callers that same decorator.
 */
using SELDALOR.MSP.ModuleProfileLoader;

namespace SELDALOR.IOFramework
{
    public class IOModuleManagerCreator
    {
        public static IIOModuleManager CreateIOModuleManager(IModuleKeeper keeper)
        {
            return IOModuleManagerExceptionDecorator.AttachModuleManager(IOModuleManager.CreateIOModuleManager(keeper));
        }

        public static IIOModuleManager GetIOModuleManagerInstance()
        {
            return IOModuleManagerExceptionDecorator.Instance;
        }
    }
}
