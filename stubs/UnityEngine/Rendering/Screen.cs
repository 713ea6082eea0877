// Stand-in for UnityEngine.Screen (Unity engine): the screen size in pixels, 720x1280 unless a host or test sets it.
namespace UnityEngine
{
    public static class Screen
    {
        const int DefaultWidth = 720;
        const int DefaultHeight = 1280;

        static int s_Width = DefaultWidth;
        static int s_Height = DefaultHeight;

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterReset()
        {
            Engine.ResetWorld += () => SetResolution(DefaultWidth, DefaultHeight, true);
        }

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        // Unity switches at the end of the frame; here the new size holds at once. There is no window mode.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }
    }
}
