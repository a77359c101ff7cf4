// Stands in for the Unity engine's Camera, Renderer, Material, Light and Gizmos: a plain replacement,
// not Unity's code. Nothing is drawn; the values are held.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera looks straight down: the screen point (x, y) stands over the world point (x, z).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), new Vector3(0, -1, 0));
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }
}
