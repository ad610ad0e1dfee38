/*
 * Singleton probe whose frame-end hook only moves its stored timestamp forward once more than one
 * time unit has passed since the last move.
 */
using UnityEngine;

namespace UnityProbeDll
{
	public class MonoHeapProbe : Probe
    {
        private static MonoHeapProbe sMonoHeapProbe;
        private float mLastTime = 0;
		public static MonoHeapProbe GetInstance()
		{
			if (sMonoHeapProbe == null)
				sMonoHeapProbe = new MonoHeapProbe();
			return sMonoHeapProbe;
		}

        public override void FrameEnd(float time, long frameCount)
        {
			
            float dt = time - mLastTime;
            if (dt > 1)
            {
                mLastTime = time;
            }
        }
    }
}
