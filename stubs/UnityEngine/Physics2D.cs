// Stand-in of the Unity engine's 2D physics, camera and canvas components. No physics simulation:
// bodies keep what the scripts set, and contacts come from the host (EngineHost.Contact).
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }

        public Vector2 velocity { get; set; }

        public float rotation { get; set; }

        /// <summary>Mass 1, applied over this frame; nothing moves the body by it.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        /// <summary>The other object of the contact.</summary>
        public GameObject gameObject { get; }
    }

    /// <summary>Orthographic, at the world origin.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        public int pixelWidth { get; set; } = 1920;

        public int pixelHeight { get; set; } = 1080;

        /// <summary>The active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                {
                    Camera c = go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
                    if (c != null && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * orthographicSize, width = height * pixelWidth / pixelHeight;
            return new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
        }
    }

    public class Canvas : Behaviour
    {
    }
}
