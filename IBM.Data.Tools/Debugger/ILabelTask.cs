namespace IBM.Data.Tools.Debugger
{
   /// <summary>
   /// A task that only labels a state in the task status window (such as waiting for a debug mode
   /// change): a running label task does not keep the next queued task waiting.
   /// </summary>
   public interface ILabelTask
   {
      void complete();
   }
}
