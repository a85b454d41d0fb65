namespace IBM.Data.Tools.Debugger
{
    public interface ITask
    {
        event System.EventHandler started;
        bool TryStart();
    }
}
