/*
 * A popup controller bound to a view that adds nothing of its own: starting it only runs the base
 * start.
 */
using UnityEngine;
using Network;

namespace BrareVo.Home.Controller
{
    public class TopHuController : CoreBase.Controller.PopupController
    {
        public TopHuController(Interface.IView view) : base(view)
        {

        }

        public override void StartController()
        {
            base.StartController();
        }
    }
}
