using System.Collections.Generic;
using UnityEngine;

namespace TextureMove
{
    /// <summary>
    /// Scrolls a material's emission texture over time, giving lava (or any
    /// self-illuminated surface) a slowly moving glow. It collects all emission
    /// textures on the object's renderers and drifts their UV offsets each frame.
    /// </summary>
    [DisallowMultipleComponent]
    public class LavaEmissionScroller : MonoBehaviour
    {
        [Tooltip("Horizontal speed of the emission texture scroll (UV units per second).")]
        [SerializeField] private float speedX = 0.02f;

        [Tooltip("Vertical speed of the emission texture scroll (UV units per second).")]
        [SerializeField] private float speedY = 0.008f;

        // Common emission map property names across Unity shaders.
        private static readonly string[] EmissionTextureNames = { "_EmissionMap", "_EmissiveColorMap" };

        private readonly List<LavaMaterial> materials = new List<LavaMaterial>();
        private bool initialized;

        private void Awake()
        {
            CollectMaterials();
            initialized = true;
        }

        /// <summary>
        /// Finds every material that has an emission texture and swaps in a private
        /// copy so the scrolling does not affect other objects sharing the material.
        /// </summary>
        private void CollectMaterials()
        {
            materials.Clear();
            // Passing true also collects renderers on inactive children, so they scroll once they
            // are enabled.
            Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                Material[] instanced = renderers[i].sharedMaterials;
                bool changed = false;
                for (int m = 0; m < instanced.Length; m++)
                {
                    Material source = instanced[m];
                    if (source == null)
                        continue;

                    int emissionId = FindEmissionTextureId(source);
                    if (emissionId == 0)
                        continue;

                    // Each matching slot gets its own copy, and only those copies are tracked for
                    // scrolling and destruction.
                    Material instance = new Material(source);
                    instanced[m] = instance;
                    changed = true;
                    materials.Add(new LavaMaterial { material = instance, propertyId = emissionId });
                }

                // The getter hands back an array, so edited slots only reach the
                // renderer once the array is assigned back.
                if (changed)
                    renderers[i].sharedMaterials = instanced;
            }

            if (materials.Count == 0)
                Debug.LogWarning("LavaEmissionScroller: no emission texture found on this object. Assign an emission map to the material.");
        }

        private static int FindEmissionTextureId(Material material)
        {
            // Names are tried in order, and the first one with a texture set wins.
            foreach (string name in EmissionTextureNames)
            {
                int id = Shader.PropertyToID(name);
                if (material.GetTexture(id) != null)
                    return id;
            }
            // Zero means neither name has a texture set, and the caller skips that material.
            return 0;
        }

        private void Update()
        {
            // Nothing is done when no emission texture was found.
            if (!initialized || materials.Count == 0)
                return;

            float dt = Time.deltaTime;
            // The step scales with frame time, so at 60 fps speedX 0.02 moves about 0.00033 UV per
            // frame.
            float stepX = speedX * dt;
            float stepY = speedY * dt;

            for (int i = 0; i < materials.Count; i++)
            {
                Material material = materials[i].material;
                int id = materials[i].propertyId;

                Vector2 offset = material.GetTextureOffset(id);
                // Repeat wraps each axis into [0, 1), so 0.99 + 0.02 becomes 0.01 and the offset
                // never grows without bound.
                offset.x = Mathf.Repeat(offset.x + stepX, 1f);
                offset.y = Mathf.Repeat(offset.y + stepY, 1f);
                material.SetTextureOffset(id, offset);
            }
        }

        private void OnDestroy()
        {
            // Only the copies created in CollectMaterials are destroyed here.
            foreach (LavaMaterial lava in materials)
            {
                if (lava.material != null)
                    Destroy(lava.material);
            }
        }

        private sealed class LavaMaterial
        {
            public Material material;
            public int propertyId;
        }
    }
}
