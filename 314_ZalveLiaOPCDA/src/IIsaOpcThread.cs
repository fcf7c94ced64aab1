using System;

namespace ZalveLia.OPC.DA
{
    // IIsaOpcThread interface is specifying prototype of related tcp ip server communication thread implementation. 
    // These implementation could support different TCP/IP protocols..
    public interface IIsaOpcThread
    {
        /// <summary>
        /// Run is the thread body, while StartWorking is a separate call, so creating the thread
        /// does not start communication by itself.
        /// </summary>
        void Run();
        void StartWorking();
        void KillThread();
        Boolean IsIsaThreadStarted();
        /// <summary>
        /// Resources are added to the thread one at a time through their descriptors.
        /// </summary>
        void AddResource(ResourceDescriptor theResourceDescriptor);
    }
}
