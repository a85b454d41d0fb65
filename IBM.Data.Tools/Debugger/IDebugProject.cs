namespace IBM.Data.Tools.Debugger
{
   /// <summary>
   /// The debugger's virtual project (DebugProject), the service the package hands out for it.
   /// </summary>
   public interface IDebugProject
   {
   }
}
