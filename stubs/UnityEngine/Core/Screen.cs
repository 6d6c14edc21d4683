// Stands in for the Unity engine: Screen and Cursor, which only keep the values set on them.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public int refreshRate { get; set; }
    }

    /// <summary>A 1920 x 1080 screen at 60 Hz, offering a few common resolutions.</summary>
    public static class Screen
    {
        static Resolution _current = new Resolution { width = 1920, height = 1080, refreshRate = 60 };

        public static int width { get { return _current.width; } }

        public static int height { get { return _current.height; } }

        public static bool fullScreen { get; set; } = true;

        public static Resolution currentResolution { get { return _current; } }

        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1600, height = 900, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            // The new size takes effect at once in this stub, unlike Unity, which switches
            // resolution only when the current frame ends.
            _current = new Resolution { width = width, height = height, refreshRate = preferredRefreshRate == 0 ? _current.refreshRate : preferredRefreshRate };
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
