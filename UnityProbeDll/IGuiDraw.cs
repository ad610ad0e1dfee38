/*
 * Contract for objects that draw their own immediate-mode GUI on request.
 */
namespace UnityProbeDll
{
	public interface IGuiDraw
	{
		void OnDrawGui();
	}
}
