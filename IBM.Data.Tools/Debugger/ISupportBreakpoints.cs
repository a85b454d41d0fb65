namespace IBM.Data.Tools.Debugger
{
   using System.Runtime.InteropServices;

   /// <summary>
   /// A designer's breakpoint support, which the debug engine asks its code window for (by this
   /// interface's GUID, see MultiViewEditor.QueryService): where a breakpoint may go, and whether
   /// variable breakpoints can name a variable.
   /// </summary>
   [ComVisible(true)]
   public interface ISupportBreakpoints
   {
      bool SupportsCustomValidation();
      bool ValidateBreakpointLocation(object bufferObject, int iLine, int iCol, ref int pStartIndex, ref int pStartLine, ref int pEndIndex, ref int pEndLine);
      bool SupportsNamedVariableBreakpoints();
   }
}
