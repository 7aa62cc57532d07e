namespace CoreBase.Extention
{
    /// <summary>
    /// Flag that WaitEx.WaitUntilNotify waits on until FinishWait turns true.
    /// </summary>
    public class WaitNotify
    {
        public bool FinishWait
        {
            get; set;
        }
    }
}
