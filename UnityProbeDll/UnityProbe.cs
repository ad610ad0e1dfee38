	/*
	 * Host MonoBehaviour that survives scene loads and links native calls to the probes and GUI.
	 * Each Update starts a coroutine that waits for end of frame, bumps the frame counter and
	 * passes time and count to both probes. OnGUI forwards to the floating window.
	 */
	using System.Collections;
	using System.Runtime.CompilerServices;
	using UnityEngine;

namespace UnityProbeDll
{
	public class UnityProbe : MonoBehaviour
	{
		/// <summary>
		/// InternalCall methods bind to functions registered by the native host.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern long GetTime();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DumpAliveObjects();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern long GetAliveObjectCount();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern long GetMonoHeapUsedSizeLong();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern long GetMonoHeapReservedSizeLong();

		long mFrameCount = 0;

		IGuiDraw mMainFloatWindow = new MainFloatWindow();
        MonoHeapProbe mMonoheap;

		// Use this for initialization
		void Start()
		{
			DontDestroyOnLoad(this);
		}

        void Update()
        {
            StartCoroutine(FrameEndCoroutine());
		}

		void OnGUI()
		{
			mMainFloatWindow.OnDrawGui();
		}

		IEnumerator FrameEndCoroutine()
        {
            yield return new WaitForEndOfFrame();
            // Incremented only after the end-of-frame wait, so each increment marks a finished
            // frame.
            mFrameCount++;
			FPSProbe.GetInstance().FrameEnd(GetTime(), mFrameCount);
			MonoHeapProbe.GetInstance().FrameEnd(GetTime(), mFrameCount);
        }
	}

}
