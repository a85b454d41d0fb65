namespace IBM.Data.Tools.Debugger
{
   /// <summary>
   /// The debugger package, as its parts see it: its output goes to the output window.
   /// </summary>
   public interface IDebugPackage
   {
      void outputDebugString(string Message);
   }
}
