/*
 * Singleton probe that turns the frame count reported at each frame end into a frames-per-second
 * figure, recalculated only after more than one time unit has passed.
 */
using UnityEngine;

namespace UnityProbeDll
{
	public class FPSProbe : Probe
	{
		private static FPSProbe sFPSProbe;
		public float FPS = 0;

        private float mLastTime = 0;
        private long mLastFrameCount = 0;

		public static FPSProbe GetInstance()
		{
            if(sFPSProbe == null)
			    sFPSProbe = new FPSProbe();
			return sFPSProbe;
		}

		public override void FrameEnd(float time, long frameCount)
        {
			float dt = time - mLastTime;
			if (dt > 1)
			{
				// Averages over the whole interval. For example, 120 frames over 2 time units
				// gives 60.
				FPS = (frameCount - mLastFrameCount) / dt;
				mLastFrameCount = frameCount;
				mLastTime = time;
			}
		}
	}
}
