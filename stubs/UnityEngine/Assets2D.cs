// Stand-in for Unity's 2D assets and UI support in namespace UnityEngine: Texture/Texture2D and Sprite (plain
// data), Canvas, CanvasGroup, the legacy TextMesh, and the plane math of RectTransformUtility.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class TextMesh : Component { }

    public static class RectTransformUtility
    {
        /// <summary>Where a world-space ray meets the plane of rect. With no camera the ray starts at the screen point and
        /// looks along +z (screen space is world space); a Camera overload passes its own ray. False when the ray runs along the plane.</summary>
        internal static bool RayToWorldPointInRectangle(RectTransform rect, Vector3 origin, Vector3 direction, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            var normal = rect.rotation * Vector3.back;
            float along = Vector3.Dot(direction, normal);
            if (Mathf.Abs(along) < 1e-6f) return false;
            float distance = Vector3.Dot(rect.position - origin, normal) / along;
            worldPoint = origin + direction * distance;
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            if (cam == null) return RayToWorldPointInRectangle(rect, new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward, out worldPoint);
            var near = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f));
            return RayToWorldPointInRectangle(rect, near, (near - cam.transform.position).normalized, out worldPoint);
        }
    }
}
