/*
 * Start and stop lifecycle, plus a UI event entry point named by a string that takes any number of
 * arguments.
 */
using UnityEngine;

namespace Interface {
	public interface IController{
		void StartController ();
		void StopController ();
		void OnHandleUIEvent (string Function, params object[] Params);
	}
}
