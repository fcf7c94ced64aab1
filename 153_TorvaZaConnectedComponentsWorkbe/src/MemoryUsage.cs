/*
 * Tracks a controller's memory budget and usage for code, data, retentive data, embedded files,
 * temporary variables and run mode change. Callers set limits, usages and validity flags. The
 * derived properties then compute free space, overruns and step counts from those values on each
 * read. Free-space and overrun values are clamped at zero rather than wrapping, and code sizes are
 * converted to steps by dividing by StepByteNumber.
 */
using System;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public class MemoryUsage
    {
        #region fields
        public const String DeviceCodeLimit = "DeviceCodeLimit";
        public const String DeviceDataLimit = "DeviceDataLimit";
        public const uint Stepmultiple = 12;
        public const uint LargeMemoryStep = 24;

        public const uint MaxRetentiveDataMemoryBlocksForMicro870 = 2048;
        public const uint MaxRetentiveDataMemoryBlocksForMicro820 = 400;
        
        private const uint DefaultRunModeChangeAllocationSize = 2048;
        private uint _RunModeChangeAllocationSize;
        #endregion fields

        #region Property

        #region totalMemory
        /// <summary>
        /// Write-only from outside; it only selects the step size, which is 24 bytes when set and
        /// 12 otherwise.
        /// </summary>
        public bool IsLargeMemory { private get; set; }
        public uint MaxAvailableUserMemory { get; set; }
        public uint StepByteNumber
        {
            get
            {
                return IsLargeMemory ? LargeMemoryStep : Stepmultiple;
            }
        }        
        #endregion totalMemory

        #region totalAvalibleMemory
        public uint MaxRententiveDataMemoryInBytes { get; set; }
        public uint MaxRententiveDataMemoryInBlocks { get; set; }
        public uint MaxAvailableMemoryForData { get; set; }
        public uint MaxAvailableEmbeddedFileSize { get; set; }
        #endregion totalAvalibleMemory

        #region memoryUsage
        public uint MemoryUsageByCode { get; set; }
        public uint MemoryUsageByData { get; set; }

        public uint MemoryUsageByRetainBytes { get; set; }
        public uint MemoryUsageByRetainBlocks { get; set; }

        public uint MemoryUsageByEmbeddedFileSize { get; set; }

        /// <summary>
        /// Sum of code and data usage, compared against MaxAvailableUserMemory by the free-space
        /// properties.
        /// </summary>
        public uint MemoryUsed
        {
            get { return MemoryUsageByCode + MemoryUsageByData; }
        }

        public uint AvailableMemForDataCode
        {
            get
            {
                // Returns 0 once code and data reach the total, instead of wrapping the unsigned
                // subtraction.
                if (this.MaxAvailableUserMemory <= this.MemoryUsed)
                    return 0;
                else
                    return this.MaxAvailableUserMemory - this.MemoryUsed;
            }
        }
        
        /// <summary>
        /// Counts whole steps only: 100 bytes at a 12-byte step gives 8.
        /// </summary>
        public uint MemoryUsageByCodeSteps
        {
            get { return MemoryUsageByCode / StepByteNumber; }
        }
        #endregion memoryUsage

        #region avaliableMemory
        /// <summary>
        /// Returns the smaller of the data limit's headroom and the total headroom. A data limit of
        /// 1000 with 400 used leaves 600, but a total of 5000 with 4700 used leaves 300, so 300 is
        /// returned.
        /// </summary>
        public uint AvaliableMemForData
        {
            get
            {
                uint memLImitData = MaxAvailableMemoryForData > MemoryUsageByData ? MaxAvailableMemoryForData - MemoryUsageByData : 0;
                uint memLImitAll = MaxAvailableUserMemory > MemoryUsed ? MaxAvailableUserMemory - MemoryUsed : 0;
                return memLImitData > memLImitAll ? memLImitAll : memLImitData;
            }
        }
        public uint AvaliableMemForCode
        {
            get { return  AvailableMemForDataCode; }
        }
        public uint AvaliableMemForCodeByStep
        {
            get { return AvailableMemForDataCode / StepByteNumber; }
        }
        #endregion avaliableMemory

        #region exceededMemory
        /// <summary>
        /// Total memory less the data actually counted against it, which is the data usage capped
        /// at the data limit: a total of 5000, a limit of 1000 and data usage of 1200 give 4000.
        /// </summary>
        public uint MaxMemoryForCode
        {
            get 
            {
                return MaxAvailableUserMemory - (MaxAvailableMemoryForData > MemoryUsageByData ? MemoryUsageByData : MaxAvailableMemoryForData); 
            }
        }

        /// <summary>
        /// Data usage beyond MaxAvailableMemoryForData, or 0 within the limit: 1200 against 1000
        /// gives 200.
        /// </summary>
        public uint DataExceedMemory
        {
            get 
            {
                return MemoryUsageByData > MaxAvailableMemoryForData ? MemoryUsageByData - MaxAvailableMemoryForData : 0;
            }
        }
        /// <summary>
        /// Compares code usage with MaxMemoryForCode, so data beyond its own limit does not reduce
        /// the room left for code.
        /// </summary>
        public uint CodeExceedMemory
        {
            get
            {
                return MemoryUsageByCode > MaxMemoryForCode ? MemoryUsageByCode - MaxMemoryForCode : 0;
            }
        }
        /// <summary>
        /// Whole steps of the code overrun, for example 50 bytes at 24 bytes a step gives 2.
        /// </summary>
        public uint CodeExceedMemoryBySteps
        {
            get { return CodeExceedMemory / StepByteNumber; }
        }
        #endregion exceededMemory
        
        #region temporaryVariables
        public uint TemporaryVariablesSize { get; set; }

        public uint TemporaryVariablesAllocatedBytes { get; set; }

        public uint TemporaryVariablesUsage { get; set; }

        /// <summary>
        /// Allocated bytes minus usage, or 0 once usage reaches the allocation.
        /// </summary>
        public uint TemporaryVariablesFree
        {
            get
            {
                return this.TemporaryVariablesAllocatedBytes <= this.TemporaryVariablesUsage ?
                  0 : this.TemporaryVariablesAllocatedBytes - this.TemporaryVariablesUsage;
            }
        }

        #endregion

        #region Embedded File Memory

        public uint EmbeddedFileFreeMemorySize
        {
            get
            {
                if (this.MaxAvailableEmbeddedFileSize <= this.MemoryUsageByEmbeddedFileSize)
                    return 0;
                else
                    return this.MaxAvailableEmbeddedFileSize - this.MemoryUsageByEmbeddedFileSize;
            }
        }

        #endregion

        #region Run Mode Chang Support

        public uint RunModeChangeReservedSpaceSize { get; set; }

        public uint RunModeChangeMaxVariableSize { get; set; }

        /// <summary>
        /// Returns the stored size only when IsRunModeChangeUsageValid is set; otherwise it reports
        /// the default 2048, whatever was stored.
        /// </summary>
        public uint RunModeChangeAllocationSize
        {
            get
            {
                return this.IsRunModeChangeUsageValid ? this._RunModeChangeAllocationSize : MemoryUsage.DefaultRunModeChangeAllocationSize;
            }
            set
            {
                this._RunModeChangeAllocationSize = value;
            }
        }

        public uint RunModeChangeDataUsage { get; set; }

        /// <summary>
        /// Free run mode change space based on the getter above, so it uses 2048 while the usage is
        /// not marked valid.
        /// </summary>
        public uint RunModeChangeFree
        {
            get
            {
                return this.RunModeChangeAllocationSize <= this.RunModeChangeDataUsage ?
                  0 : this.RunModeChangeAllocationSize - this.RunModeChangeDataUsage;
            }
        }

        #endregion

        #region Valid flages of memory information for original data from controller's os
        /// <summary>
        /// Each flag records whether the matching values are valid; of these, only
        /// IsRunModeChangeUsageValid is read inside this class.
        /// </summary>
        public bool IsMemoryUsageByCodeValid  { get; set; }
        public bool IsMemoryUsageByDataValid { get; set; }
        public bool IsTemporaryVariablesUsageValid { get; set; }
        public bool IsRetentiveMemoryValid { get; set; }
        public bool IsEmbeddedFileUsageValid { get; set; }
        public bool IsRunModeChangeUsageValid { get; set; }
        #endregion

        #endregion Property

        #region constructor
        /// <summary>
        /// Zeroes the limits and usages, then reserves the default 2048 bytes for run mode change.
        /// </summary>
        public MemoryUsage()
        {
            //variables management memory info
            uint uintMaxNumber = MaxAvailableMemoryForData = MaxAvailableEmbeddedFileSize = MaxAvailableUserMemory = MemoryUsageByData = MemoryUsageByEmbeddedFileSize = MemoryUsageByCode = 0;

            //temp variable memory
            TemporaryVariablesSize = 0;
            TemporaryVariablesUsage = 0;
            TemporaryVariablesAllocatedBytes = 0;

            //run mode change
            this.RunModeChangeReservedSpaceSize = MemoryUsage.DefaultRunModeChangeAllocationSize;
            this.RunModeChangeMaxVariableSize = 0;
            this.RunModeChangeDataUsage = 0;
        }

        #endregion

        #region Update
        public void Update()
        {
        }

        #endregion
    }
}
