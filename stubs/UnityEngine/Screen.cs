// Stand-in for the Unity engine's Screen, Camera and display settings: a fixed portrait phone screen, nothing drawn.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 420f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // Screen and world coordinates are the same: a point on the screen is the point in the world.
    public sealed class Camera : Behaviour
    {
        static Camera s_Main;

        // The first active camera tagged MainCamera; one is made when the scene has none.
        public static Camera main
        {
            get
            {
                if (s_Main != null && s_Main.isActiveAndEnabled && s_Main.CompareTag("MainCamera")) return s_Main;
                s_Main = null;
                foreach (Object o in World.FindAll(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) { s_Main = c; return c; }
                }
                GameObject go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                s_Main = go.AddComponent<Camera>();
                return s_Main;
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Color backgroundColor { get; set; } = Color.black;

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10f), Vector3.forward); }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = Color.gray;
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
    }
}
