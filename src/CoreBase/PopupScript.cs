namespace CoreBase
{
    /// <summary>
    /// Base of popup views: a view that is shown by activating its object.
    /// </summary>
    public class PopupScript : ViewScript
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
