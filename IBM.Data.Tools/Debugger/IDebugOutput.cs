namespace IBM.Data.Tools.Debugger
{
   /// <summary>
   /// A receiver of the debugger's output messages; DebugOutput hands each message to every one
   /// registered with it.
   /// </summary>
   public interface IDebugOutput
   {
      void outputDebugString(string message);
   }
}
