// The hosts' part: BepInEx loads the plugin, then a game's scene holds a lava object.
using System;
using System.Reflection;
using BepInEx;
using TextureMove;
using UnityEngine;

GameObject loader = new();
// Every type in the plugin assembly that has the plugin attribute becomes a component of one
// loader object, as the mod loader would do.
foreach (Type type in typeof(PluginInfo).Assembly.GetTypes())
{
    BepInPlugin plugin = type.GetCustomAttribute<BepInPlugin>();
    if (plugin == null)
        continue;
    Console.WriteLine($"Loading [{plugin.Name} {plugin.Version}] ({plugin.GUID})");
    loader.AddComponent(type);
}

string[] maps = { "_EmissionMap", "_EmissiveColorMap", "_MainTex" };
GameObject lava = new();
Renderer renderer = lava.AddComponent<MeshRenderer>();
// Makes one material per map name, so slot i has only the texture maps[i] set.
renderer.sharedMaterials = Array.ConvertAll(maps, map => new Material());
for (int i = 0; i < maps.Length; i++)
    renderer.sharedMaterials[i].SetTexture(maps[i], new Texture2D(1, 1));
lava.AddComponent<LavaEmissionScroller>();

// Runs four frames of 15 seconds each and, after every frame, prints each slot's offset for its
// own map.
for (int frame = 1; frame <= 4; frame++)
{
    lava.RunFrame(15f);
    for (int i = 0; i < maps.Length; i++)
    {
        Vector2 offset = renderer.sharedMaterials[i].GetTextureOffset(Shader.PropertyToID(maps[i]));
        Console.WriteLine($"frame {frame} {maps[i]}: ({offset.x:F3}, {offset.y:F3})");
    }
}
UnityEngine.Object.Destroy(lava);
