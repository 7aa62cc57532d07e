namespace CoreBase.UI
{
    /// <summary>
    /// Marks a view method (params object[]) that ViewScript registers as an update handler under
    /// its method name when the view wakes.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class HandleUpdateEventAttribute : System.Attribute
    {
        public HandlerType EventType
        {
            get; set;
        }
    }
}
