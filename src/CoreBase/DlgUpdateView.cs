namespace CoreBase
{
    /// <summary>
    /// View update handler; registered with ViewScript.RegisterUpdateEvent under its method name.
    /// </summary>
    public delegate void DlgUpdateView(params object[] Params);
}
