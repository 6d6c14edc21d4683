// Stands in for the Unity engine: the camera, with a real perspective projection between world, viewport and screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Where Render draws; null for the screen.
        /// </summary>
        public RenderTexture targetTexture;

        /// <summary>
        /// The enabled camera on the object tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                var tagged = GameObject.FindGameObjectWithTag("MainCamera");
                var camera = tagged != null ? tagged.GetComponent<Camera>() : null;
                return camera != null && camera.enabled ? camera : null;
            }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        /// <summary>
        /// Width over height: the screen's.
        /// </summary>
        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        /// <summary>
        /// Screen pixels for x and y, and the distance in front of the camera for z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var halfHeight = local.z * HalfHeightPerDistance();
            return new Vector3(0.5f + local.x / (2 * halfHeight * aspect), 0.5f + local.y / (2 * halfHeight), local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var halfHeight = position.z * HalfHeightPerDistance();
            var local = new Vector3((position.x - 0.5f) * 2 * halfHeight * aspect, (position.y - 0.5f) * 2 * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>
        /// Takes the other camera's settings, place and layer, as Unity does.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }

        /// <summary>
        /// Draws nothing: there is no renderer.
        /// </summary>
        public void Render()
        {
        }

        float HalfHeightPerDistance()
        {
            return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }
    }
}
