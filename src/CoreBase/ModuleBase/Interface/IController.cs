namespace CoreBase.ModuleBase.Interface
{
    /// <summary>
    /// Older name of Interface.IController; every UIController is one.
    /// </summary>
    public interface IController : global::Interface.IController
    {
    }
}
