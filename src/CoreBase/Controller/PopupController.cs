/*
 * A popup controller that only passes its view to UIController.
 */
using UnityEngine;

using Broadcast;
using CoreBase.UI;

namespace CoreBase.Controller
{
    public class PopupController : UIController
    {
        public PopupController(Interface.IView view) : base(view)
        {
        }
    }
}
