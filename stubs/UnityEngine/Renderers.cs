// Part of the stand-in for the Unity engine (not engine code): renderers that keep whether
// they are shown and their material; nothing is drawn. Reading material gives the renderer
// its own copy of the shared material, as the engine does.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_material;
        // Not copied by Instantiate: a copy shares the material until it reads its own.
        [System.NonSerialized]
        private bool m_ownMaterial;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get
            {
                if (!m_ownMaterial)
                {
                    Material copy = new Material();
                    if (m_material != null)
                    {
                        copy.name = m_material.name + " (Instance)";
                        copy.color = m_material.color;
                        copy.mainTexture = m_material.mainTexture;
                    }
                    m_material = copy;
                    m_ownMaterial = true;
                }
                return m_material;
            }
            set
            {
                m_material = value;
                m_ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
