/*
 * Fixed-size array buffer of ParameterData for one trace. AddToBuffer stores each accepted read at
 * CurrentIndex and skips null or overflowed reads. Once every slot is used, it raises
 * BufferFullHandler so a subscriber can read Data. Only then does the index rewind to zero, and
 * new reads overwrite old slots, because Flush only resets the index.
 */
using System;
using Trending.Dto;

namespace Trending.Common
{
    public class TraceBuffer
    {
        // Max amount of data that can be stored within the buffer.
        private readonly int maxBufferSize;

        public TraceDefinition Trace { get; set; }
        public int CurrentIndex { get; private set; }
        public ParameterData[] Data { get; private set; }
        public event EventHandler BufferFullHandler;

        public TraceBuffer(TraceDefinition trace, int maxBufferSize = 256)
        {
            Trace = trace;
            this.maxBufferSize = maxBufferSize;
            Data = new ParameterData[maxBufferSize];
            CurrentIndex = 0;
        }

        public void OnBufferFull(EventArgs eventArgs)
        {
            BufferFullHandler?.Invoke(this, EventArgs.Empty);
        }

        public void AddToBuffer(ParameterData parameterData)
        {
            if (parameterData == null || parameterData.IsOverflowed)
            {
                return;
            }

            // Fullness is checked before storing, so the event fires when an extra read arrives,
            // not when the last slot fills. With the default size 256, the 257th accepted read
            // raises it, resets the index and lands in slot 0.
            if (IsBufferFull())
            {
                OnBufferFull(EventArgs.Empty);
                Flush();
            }

            Data[CurrentIndex++] = parameterData;
        }

        public void Flush()
        {
            CurrentIndex = 0;
        }

        private bool IsBufferFull()
        {
            return CurrentIndex > maxBufferSize - 1;
        }
    }
}
