/*
 * Base for probes notified with time and frame count at frame end.
 */
namespace UnityProbeDll
{

	public abstract class Probe
	{
		public abstract void FrameEnd(float time, long frameCount);
	}
}
