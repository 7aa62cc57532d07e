namespace CoreBase
{
    /// <summary>
    /// Kind of handler marked with HandleUpdateEvent / HandleUIEvent.
    /// </summary>
    public enum HandlerType
    {
        EVN_PUSH_HANDLER = 0
    }
}
