namespace TorvaZa.ConnectedComponentsWorkbench.EmbeddedIOInternal
{
    /// <summary>
    /// The input-filter codes of the embedded I/O configuration block (controllers with a filter
    /// setting per input group). 0 is unfiltered, the reset value.
    /// </summary>
    public class InputFilterConfigurationElementBlock
    {
        public enum eInputFilter
        {
            _Unfiltered = 0,
            _0ms = _Unfiltered,
            _5ms = 1,
            _10ms = 2,
            _20ms = 3,
            _250ms = 4,
            _500ms = 5
        }
    }

    /// <summary>
    /// The input-debounce codes of the embedded I/O configuration block (controllers with a
    /// debounce setting per input group). 0 is the reset value, accepted by every input kind.
    /// </summary>
    public class InputDebounceConfigurationElementBlock
    {
        public enum eInputDebounce : byte
        {
            _0ms = 0,
            _5ms = 1,
            _10ms = 2,
            _20ms = 3,
            _500ms = 4,
            _1000ms = 5
        }
    }
}
