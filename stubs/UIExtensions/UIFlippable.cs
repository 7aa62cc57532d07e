// Stand-in for Unity UI Extensions (UnityEngine.UI.Extensions.UIFlippable): not the real library; the flip is kept as state, nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UIFlippable : MonoBehaviour
    {
        [SerializeField] private bool m_Horizontal;

        /// <summary>Whether the graphic is mirrored left-right.</summary>
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
    }
}
