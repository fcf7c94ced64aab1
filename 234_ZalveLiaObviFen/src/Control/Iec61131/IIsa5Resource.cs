namespace ZalveLia.ObviFen.Control.Iec61131
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using System;
    using ZalveLia.ObviFen.Control;
    using System.Collections.Generic;
    using ZalveLia.ObviFen.DeviceManagement;

    /// <summary>
    /// Defines the Isa5Resource interface.
    /// The Isa5Resource class represents in the ZalveLia V5 model an IEC 61131-3 CONFIGURATION object,
    /// i.e. a declarative part including visible and private variables and a hierarchy of imperative parts.
    /// The Resource element handles variables of two distinct scopes: <see cref="IAcfVariableScope.Public"/> 
    /// and <see cref="IAcfVariableScope.Private"/>.
    /// <para></para>
    /// <para>Note: CONFIGURATION object 
    /// = the unit of the ZalveLia V5 model that appears as an application in an ACF device tree.</para>
    /// <para></para>
    /// The IIsa5Resource interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    /// <seealso cref="ZalveLia.Acf.Control.Iec61131.IAcf61131Resource"/>
    /// <seealso cref="ZalveLia.Acf.Control.Iec61131.IAcfTask"/>
    /// <seealso cref="ZalveLia.Acf.Control.Iec61131.IAcfResourceProgram"/>
    /// <seealso cref="ZalveLia.Acf.Control.IAcfPou"/>
    /// <see cref="ZalveLia.Acf.Fieldbus.IAcfIODeviceBindable"/>
    /// <seealso cref="ZalveLia.ObviFen.DeviceManagement.IIsa5ResourceTargetParameterValueCollectionProvider"/>
    /// <seealso cref="ZalveLia.ObviFen.DeviceManagement.IIsa5ResourceNetworkParameterValueCollectionProvider"/>
    /// <seealso cref="ZalveLia.ObviFen.Control.IIsa5CodeTypeCollectionProvider"/>
    /// <seealso cref="ZalveLia.ObviFen.Control.IIsa5TypedElementCollectionProvider"/>
    /// <seealso cref="IIsa5ComplexInstanceListCollectionProvider"/>
    /// <seealso cref="IIsa5CollectionItem"/>
    /// <seealso cref="IIsa5ImportedBindingGroupCollector"/>
    /// <seealso cref="IIsa5ExportedBindingGroupCollector"/>
    /// <seealso cref="IIsa5BindingVariableErrorCollector"/>
    /// <seealso cref="IIsa5IODeviceInstanceCollectionProvider"/>
    public interface IIsa5Resource : IAcf61131Resource, IAcfPouCollectionProvider,
          IIsa5CollectionItem
        , IIsa5ImportedBindingGroupCollector
        , IIsa5ExportedBindingGroupCollector
        , IIsa5BindingVariableErrorCollector
        , IIsa5IODeviceInstanceCollectionProvider
        , ZalveLia.ObviFen.DeviceManagement.IIsa5ResourceNetworkParameterValueCollectionProvider
        , ZalveLia.ObviFen.DeviceManagement.IIsa5ResourceTargetParameterValueCollectionProvider
        , IIsa5CodeTypeCollectionProvider
        , IIsa5TypedElementCollectionProvider
        , ZalveLia.ObviFen.Core.Authoring.IIsa5GuidPart
        , IIsa5ComplexInstanceListCollectionProvider

    {
        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must start the cpu with the
        /// option that starts the scheduling of the cycles.
        /// Prevents you from stopping the cpu if the appropriate runtime debug option cannot be disabled.
        /// </summary>
        /// <value>true if cycles must be triggered; false otherwise.</value>
        bool IsTriggeringgCycles { get; set; }

        // The resource's own data types (068's library references gather them from every resource).
        ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Control.IAcfDataType> DataTypes { get; }

        /// <summary>
        /// Provides access to the value to set to cpu parameter : cycle duration.
        /// It's the  desired duration of a cycle in milliseconds.
        /// 4 ms is the minimum.
        /// 4999 ms is the maximum.  
        /// </summary>
        int CycleTime { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must detect run time errors
        /// (division by 0, bad index) and log their location.
        /// </summary>
        /// <value>true if the ZalveLia target kit must detect errors; false otherwise.</value>
        bool IsDetectingErrors { get; set; }

        /// <summary>
        /// Provides access to the option that indicates how many run-time error occurences are stored on the target.
        /// </summary>
        int NumberOfStoredErrors { get; set; }

        /// <summary>
        /// Provides access to the value to set to cpu parameter : cpu execution mode.
        /// Executed step by step or in a loop.
        /// </summary>
        Isa5ExecutionMode ExecutionMode { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must embed the source code
        /// of the resource into the target.
        /// </summary>
        /// <value>true if the source will be embedded; false otherwise.</value>
        bool IsTableEmbedded { get; set; }

        /// <summary>
        /// Provides access to the option that indicates the type (compilation mode) of the source embedded into the target.
        /// </summary>
        Isa5EmbeddedTableType EmbeddedTableType { get; set; }

        /// <summary>
        /// Provides access to the option that indicates the type of the source embedded into the target.
        /// </summary>
        /// <remarks>
        /// In order to be able to display the source in ZalveLia, the source must be created by ZalveLia, 
        /// that is, by means of the 'download + upload' process.
        /// </remarks>
        Isa5EmbeddedSourceType EmbeddedSourceType { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must embed the source code
        /// of the resource into the target.
        /// </summary>
        /// <value>true if the source will be embedded; false otherwise.</value>
        bool IsEmbeddingSource { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must display the graphical languages
        /// SFC (G6), LD (ladder) and FBD.
        /// </summary>
        /// <value>true if the source will be displayed; false otherwise.</value>
        bool HasSimulationCode { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the SFC Gain whose default value is  10.
        /// </summary>
        int SFCGain { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the SFC Offset whose default value is  0.
        /// </summary>
        int SFCOffset { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the code optimisation is enabled.
        /// </summary>
        /// <value>true if the code optimisation is enabled; false otherwise.</value>
        bool CodeOptimizationEnabled { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the Target supports optimised tic code.
        /// </summary>
        /// <value>true if the Target supports optimised tic code; false otherwise.</value>
        bool TargetSupportsOptimizedTicCode { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the Map file is generated.
        /// </summary>
        /// <value>true if the Map file is generated; false otherwise.</value>
        bool IsGeneratingMapFile { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must dump pous.
        /// </summary>
        /// <value>true if dump pous; false otherwise.</value>
        bool IsDumpingPous { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must dump configurations.
        /// </summary>
        /// <value>true if dump configurations; false otherwise.</value>
        bool IsDumpingConfigurations { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must dump networks.
        /// </summary>
        /// <value>true if dump networks; false otherwise.</value>
        bool IsDumpingNetworks { get; set; }

        /// <summary>
        /// Provides access to the option that indicates if the ZalveLia target kit must link incrementally.
        /// </summary>
        /// <value>true if link incrementally; false otherwise.</value>
        bool IsLinkingIncrementally { get; set; }

        /// <summary>
        /// Provides access to the value to set to cpu online : amount of memory (in kb) dedicated to download online programs.
        /// It can be from 12 kb up to 16000 kb.
        /// </summary>
        int OnlineMemory { get; set; }

        /// <summary>
        /// Provides access to the value to set to cpu online : amount of memory (in kb) dedicated to create new variables online.
        /// </summary>
        int OnlineMemoryVariable { get; set; }

        /// <summary>
        /// Provides access to the value to set to cpu parameter : local variables that persist during power breaks.
        /// It can be 0 up to maximum local variables persistence and must be aligned with the type of saved variables. 
        /// </summary>
        string RetainedMemory { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the Functions are state.
        /// </summary>
        /// <value>true if the Functions are state; false otherwise.</value>
        bool IsFBDBehaviorMode { get; set; }

        /// <summary>
        /// Provides access to the value that indicates the Function is state (FBC behavior).
        /// </summary>
        /// <value>true if the Function is state; false otherwise.</value>
        bool IsFunctionInternalStateEnabled { get; set; }

        /// <summary>
        /// Provides read/write access to the value stored in the first memory word of the resource's data memory.
        /// This number uniquely identifies the configuration.
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Provides read access to the value that indicates the date of the last modification of the
        /// configuration.
        /// </summary>
        DateTime LastModifDate { get; }

        /// <summary>
        /// Provides read access to the value stored in a memory address in the resource's data memory,
        /// and which is shared by pous that use it.
        /// It gives the number (the value at address configuration.Number) of the configuration that last
        /// downloaded or changed the pou.  
        /// </summary>
        int RefConfiguration { get; }

        /// <summary>
        /// Provides read access to the version number of the compiler.
        /// Can be used to know the version of compilation.
        /// </summary>
        int CompilationVersionNumber { get; }

        /// <summary>
        /// Provides access to the option that indicates if the arrays are checked (bad indices are detected).
        /// </summary>
        bool CheckArray { get; set; }
        
        /// <summary>
        /// Provides access to the option that disable access to local variables of function blocks.
        /// </summary>
        bool IsDisableAccessFBLocalVar { get; set; }

        /// <summary>
        /// Provides a collection of user system variable.
        /// </summary>
        IEnumerable<IAcfVariable> UserSystemVariables { get; }
        
        /// <summary>
        /// Creates an instance of type IIsa5ResourceInterrupt.
        /// </summary>
        /// <returns>A new resource interrupt object.</returns>
        IIsa5ResourceInterrupt CreateInterrupt();

        /// <summary>
        /// Provides a collection of interrupts.
        /// </summary>
        IAcfCollection<IAcfVariable> Interrupts { get; }

        /// <summary>
        /// Provides access to the value to set internaly.
        /// Amount of code memory that used.
        /// </summary>
        uint? MemoryUsageByCode { get; }

        /// <summary>
        /// Provides access to the value to set internaly.
        /// Amount of data memory that used.
        /// </summary>
        uint? MemoryUsageByData { get; }

        /// <summary>
        /// Add an interrupt to the collection.
        /// </summary>
        /// <param name="newInterrupt"></param>
        void AddInterrupt(IIsa5ResourceInterrupt newInterrupt);

        /// <summary>
        /// Get interrupts collection.
        /// </summary>
        /// <returns>All interrupts in the resource.</returns>
        IAcfCollection<IIsa5ResourceInterrupt> GetInterrupts();

        /// <summary>
        /// Removes an interrupt from the collection.
        /// </summary>
        /// <param name="interrupt">The interrupt to remove from the collection.</param>
        void RemoveInterrupt(IIsa5ResourceInterrupt interrupt);

        /// <summary>
        /// Provides access to the option that indicates the maximum extra POUs online.
        /// </summary>
        int OnlineMaxExtraPous { get; set; }

        /// <summary>
        /// Provides access to the option that indicates the memory online sfc.
        /// </summary>
        int OnlineMemorySfc { get; set; }

        /// <summary>
        /// In a Workbench, there is one and only one Library that collects and keeps up to date all standard POUs that have been
        /// made available by the user. This Library is dynamically updated whenever the indicated plc model changes.
        /// </summary>
        IIsa5Library Library { get; }
    }
}
