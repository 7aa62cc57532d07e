/*
 * Callback invoked with a Texture2D that returns nothing.
 */
using UnityEngine;
namespace Listener
{
    public delegate void ObServer(Texture2D data);
}
