/*
 * Holds a single port error message string, which starts out empty.
 */
using System;

namespace ZalmeNex
{
    public class ErrorInfo
    {
        public String m_PortError;

        public ErrorInfo()
        {
            m_PortError = "";
        }
    }
}
