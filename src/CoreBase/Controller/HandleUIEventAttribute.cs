namespace CoreBase.Controller
{
    /// <summary>
    /// Provide event get message from view
    /// </summary>
    internal class HandleUIEventAttribute : System.Attribute
    {
        public HandleUIEventAttribute()
        {

        }

        /// <summary>
        /// The constructor takes no parameters, so this is set as a named argument in the attribute
        /// usage.
        /// </summary>
        public HandlerType EventType 
        {
            get;set;
        }

        public string Name
        {
            get;set;
        }

    }
}
