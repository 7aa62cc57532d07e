/*
 * Extends Button with a child named "hover". The child is shown while the pointer is over the
 * button or after a click, and hidden when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonHover : Button
{
    private Transform hover;

    protected override void Awake()
    {
        base.Awake();
        // If the child is missing, hover stays null and each handler only runs the base Button
        // behaviour.
        hover = transform.Find("hover");
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        if (hover)
            hover.gameObject.SetActive(false);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        if (hover)
            hover.gameObject.SetActive(true);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        if (hover)
            hover.gameObject.SetActive(true);
    }
}
