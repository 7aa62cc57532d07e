namespace CoreBase.Async
{
    /// <summary>
    /// Home of the async helpers that chess screens import statically (none are used yet).
    /// </summary>
    public static class Executor
    {
    }
}
