namespace IBM.Data.Tools.Debugger
{
   using System.Runtime.InteropServices;

   /// <summary>
   /// Implemented by the base package's project factory (created through the local registry, see
   /// ProjectFactoryWrapper): it is handed the debugger package before it makes projects.
   /// </summary>
   [ComVisible(true)]
   public interface IDebugProjectFactoryInit
   {
      void Init(object package);
   }
}
