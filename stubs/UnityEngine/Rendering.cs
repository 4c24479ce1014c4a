// Stand-in for the Unity engine's animation, particles and rendering (UnityEngine): there is no
// renderer here, so these only keep what they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material[] shared = new Material[0];

        public Material material
        {
            get
            {
                if (shared.Length == 0) shared = new[] { new Material() };
                // Returns the stored material itself, unlike Unity, whose material getter clones a
                // shared material into an instance for this renderer.
                return shared[0];
            }
            set { shared = new[] { value }; }
        }

        public Material[] materials { get { return shared; } set { shared = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class Sprite : Object { }
}
