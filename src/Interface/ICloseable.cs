/*
 * Show and Close contract for closable UI. Close reports its outcome as a bool.
 */
using UnityEngine;

namespace Interface
{
    public interface ICloseable
    {
        void Show();
        bool Close();
    }
}
