/*
 * Declares a single parameterless Execute method with no return value.
 */
namespace IBM.Data.Tools.Debugger
{
    public interface IExecutable
    {
        void Execute();
    }
}
