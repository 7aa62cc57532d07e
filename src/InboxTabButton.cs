/*
 * Holds a category id as a public field on a tab object.
 */
using UnityEngine;

public class InboxTabButton : MonoBehaviour
{
    public int cateId;
}
