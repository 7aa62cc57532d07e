// Stand-in for the Unity engine (UnityEngine.UI: ScrollRect, LayoutGroup, GridLayoutGroup): not the real engine; no layout is computed.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Holds the scroll position (0..1 per axis; 0,0 is bottom-left, as in Unity).</summary>
    public class ScrollRect : UIBehaviour
    {
        Vector2 position = Vector2.zero;

        public Vector2 normalizedPosition { get { return position; } set { position = value; } }
        public float verticalNormalizedPosition { get { return position.y; } set { position = new Vector2(position.x, value); } }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;

        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }
}
