namespace CoreBase.Controller
{
    /// <summary>
    /// UI event handler; registered with UIController.RegisterEventHandler under its method name.
    /// </summary>
    public delegate void DlgHandleUIEvent(params object[] Params);
}
