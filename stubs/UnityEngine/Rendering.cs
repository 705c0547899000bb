// Engine stand-in (UnityEngine): cameras, renderers, animators and sound sources as plain holders.
// Nothing is drawn or played; a camera maps screen points to the world for an orthographic view.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> sCameras = new List<Camera>();

        public Camera() { sCameras.Add(this); }

        // The first active camera tagged MainCamera, else the first active camera.
        public static Camera main
        {
            get
            {
                sCameras.RemoveAll(c => c.mDestroyed);
                Camera first = null;
                foreach (Camera c in sCameras)
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }

        float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float ux = (p.x / Screen.width * 2f - 1f) * orthographicSize * Aspect;
            float uy = (p.y / Screen.height * 2f - 1f) * orthographicSize;
            return transform.position + transform.right * ux + transform.up * uy + transform.forward * p.z;
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.forward); }
    }

    public class Renderer : Component
    {
        Material mMaterial;

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        // A renderer of a view has the material it was saved with; the view text names none, so it is a default one.
        public Material sharedMaterial { get; set; } = new Material(Shader.Find("Standard"));

        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get
            {
                if (mMaterial == null && sharedMaterial != null) mMaterial = new Material(sharedMaterial);
                return mMaterial;
            }
            set { mMaterial = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        Mesh mMesh;

        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get
            {
                if (mMesh == null) mMesh = sharedMesh ?? new Mesh();
                return mMesh;
            }
            set { mMesh = value; }
        }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    // No pixels are drawn, so a blit has nothing to copy.
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class RuntimeAnimatorController : Object { }

    // Keeps the parameters the code sets; nothing is animated.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> mParams = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) { mParams[name] = value; }
        public void SetBool(string name, bool value) { mParams[name] = value; }
        public void SetTrigger(string name) { mParams[name] = true; }
    }

    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour { }
}
