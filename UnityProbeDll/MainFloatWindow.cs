/*
 * Draws a draggable floating window whose title shows time and FPS, and whose body shows heap
 * reserved and used sizes, the alive object count and a dump button. The window delegate is built
 * once in the constructor, and Unity invokes it to fill the window each GUI pass.
 */
using UnityEngine;

namespace UnityProbeDll
{
	public class MainFloatWindow : IGuiDraw
	{
		/// <summary>
		/// The window rect is reassigned from GUI.Window's return value, so a dragged position
		/// persists between frames.
		/// </summary>
		public Rect mCurrentWindowRect = new Rect(100, 100, 180, 200);
		public Rect mDumpMemoryButtonRect = new Rect(40, 80, 100, 20);
        public Rect mHeapUsedSizeLableRect = new Rect(5, 20, 180, 20);
        public Rect mHeapReservedSizeLableRect = new Rect(5, 40, 180, 20);
        public Rect mAliveObjectCountLableRect = new Rect(5, 60, 180, 20);

		private GUI.WindowFunction windowFunction;
		public MainFloatWindow()
		{
			windowFunction = new GUI.WindowFunction(DrawProbeModeWindow);
		}

		public void OnDrawGui()
		{
			DrawWindow();
		}

        void DrawMonoHeap()
		{
			if (GUI.Button(mDumpMemoryButtonRect, "Dump Memory"))
			{
				UnityProbe.DumpAliveObjects();
			}
		}

        void DrawFPS()
		{
		}

        void DrawWindow()
		{
			mCurrentWindowRect = GUI.Window(1122, mCurrentWindowRect, windowFunction, string.Format("{0}s fps:{1:f2}", UnityProbe.GetTime(), FPSProbe.GetInstance().FPS));
		}

		void DrawProbeModeWindow(int id)
		{
			DrawMonoHeap();
			DrawMonoHeapSize();
            // Called last so the drag handling does not take clicks meant for the button above.
            GUI.DragWindow();
		}

		void DrawMonoHeapSize()
		{

			// Bytes are divided as floats, so 52428800 shows as 50MB.
			var heapReservedSize = string.Format("ReservedSize:{0}MB", UnityProbe.GetMonoHeapReservedSizeLong() / (1024.0f * 1024.0f));
			var heapUsedSize = string.Format("UsedSize:{0}MB", UnityProbe.GetMonoHeapUsedSizeLong() / (1024.0f * 1024.0f));
			// A count of 2500 shows as 2.5K.
			var aliveObjectCount = string.Format("AliveObjectCount: {0}K",  UnityProbe.GetAliveObjectCount() / 1000.0f);
			GUI.Label(mHeapUsedSizeLableRect, heapUsedSize);
            GUI.Label(mHeapReservedSizeLableRect, heapReservedSize);
			GUI.Label(mAliveObjectCountLableRect, aliveObjectCount);
		}
	}
}
