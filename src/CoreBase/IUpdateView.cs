namespace CoreBase
{
    /// <summary>
    /// Older view interface: a command by name with untyped arguments.
    /// </summary>
    public interface IUpdateView
    {
        void ExcuteCommand(string command, params object[] args);
    }
}
