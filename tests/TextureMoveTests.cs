using System;
using System.IO;
using System.Reflection;
using BepInEx;
using TextureMove;
using UnityEngine;
using Xunit;

public class TextureMoveTests
{
    [Fact]
    public void PluginIsFoundByItsAttributeAndAdded()
    {
        // Takes the first type in the plugin assembly that has the attribute; the attribute check
        // compares by value, because attribute equality compares their fields.
        Type type = Array.Find(typeof(PluginInfo).Assembly.GetTypes(), t => t.IsDefined(typeof(BepInPlugin)));
        BepInPlugin expected = new(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION);
        Assert.Equal(expected, type.GetCustomAttribute<BepInPlugin>());
        Assert.IsAssignableFrom<BaseUnityPlugin>(new GameObject().AddComponent(type));
    }

    [Fact]
    public void ScrollsPrivateCopiesAndDestroysThem()
    {
        int emission = Shader.PropertyToID("_EmissionMap"), emissive = Shader.PropertyToID("_EmissiveColorMap");
        Material shared = Make("_EmissionMap"), plain = Make(), both = Make("_EmissionMap", "_EmissiveColorMap"), childSource = Make("_EmissiveColorMap");
        // One one-second frame must wrap this copy's offset: the asserts expect 0.01, which is
        // 0.99 plus 0.02 taken modulo 1.
        shared.SetTextureOffset(emission, new Vector2 { x = 0.99f });
        GameObject lava = new(), child = new();
        Renderer renderer = lava.AddComponent<MeshRenderer>(), childRenderer = child.AddComponent<MeshRenderer>();
        // Slots 1 and 2 hold a material with no textures and a null; both must come back
        // untouched.
        renderer.sharedMaterials = [shared, plain, null, both];
        childRenderer.sharedMaterials = [childSource];
        // A renderer outside the lava shares the same material, so the shared asset must keep its
        // 0.99.
        new GameObject().AddComponent<MeshRenderer>().sharedMaterials = [shared];
        child.SetParent(lava);
        // The child is inactive, yet its material is still expected to be copied and scrolled.
        child.SetActive(false);
        lava.AddComponent<LavaEmissionScroller>();
        lava.RunFrame(1f);

        Material[] slots = renderer.sharedMaterials;
        Material childCopy = childRenderer.sharedMaterials[0];
        Assert.Equal([plain, null], slots[1..3]);
        Assert.Equal(0.99f, shared.GetTextureOffset(emission).x);
        Assert.Equal(0.01f, slots[0].GetTextureOffset(emission).x, 4);
        Assert.Equal(0.02f, slots[3].GetTextureOffset(emission).x, 4);
        // A material with both maps moves only _EmissionMap; _EmissiveColorMap stays at zero.
        Assert.Equal(0f, slots[3].GetTextureOffset(emissive).x);
        Assert.Equal(0.008f, childCopy.GetTextureOffset(emissive).y, 4);
        // After the lava is destroyed, its scrolled copies compare equal to null, while every
        // source material stays alive.
        UnityEngine.Object.Destroy(lava);
        Assert.True(slots[0] == null && slots[3] == null && childCopy == null);
        Assert.True(shared != null && both != null && childSource != null);
    }

    [Fact]
    public void WarnsAndChangesNothingWithoutEmissionMap()
    {
        Material plain = Make("_MainTex");
        GameObject rock = new();
        Renderer renderer = rock.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = [plain];
        StringWriter output = new();
        // The warning goes through Debug.LogWarning, which the stub prints to the console captured
        // here.
        Console.SetOut(output);
        rock.AddComponent<LavaEmissionScroller>();
        rock.RunFrame(1f);

        Assert.Contains("no emission texture found", output.ToString());
        Assert.Same(plain, renderer.sharedMaterials[0]);
        Assert.Equal(default, plain.GetTextureOffset(Shader.PropertyToID("_MainTex")));
    }

    /// <summary>
    /// Gives the material a 1x1 texture under each given property name; called with no names, it
    /// has no textures.
    /// </summary>
    private static Material Make(params string[] maps)
    {
        Material material = new();
        foreach (string map in maps)
            material.SetTexture(map, new Texture2D(1, 1));
        return material;
    }
}
