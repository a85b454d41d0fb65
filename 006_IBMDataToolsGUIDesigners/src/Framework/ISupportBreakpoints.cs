using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// A designer whose routine can be debugged answers the breakpoint questions of the code
    /// window's language service; the designer's window hands it out as a service of this type.
    /// </summary>
    [ComVisible(true)]
    public interface ISupportBreakpoints
    {
        /// <summary>
        /// Whether the designer validates breakpoint locations itself.
        /// </summary>
        bool SupportsCustomValidation();

        /// <summary>
        /// Checks a breakpoint location in the buffer and gives the span of the statement there.
        /// </summary>
        bool ValidateBreakpointLocation(Object bufferObject, int iLine, int iCol, ref int pStartIndex, ref int pStartLine, ref int pEndIndex, ref int pEndLine);

        /// <summary>
        /// Whether the connection supports breakpoints on named variables.
        /// </summary>
        bool SupportsNamedVariableBreakpoints();
    }
}
