/*
 * Receives view updates named by a string, with loosely typed arguments.
 */
namespace Interface {
	public interface IView{
		void OnUpdateView (string Function, params object[] Params);
	}
}
