/*
 * Registers a BepInEx plugin class with no members, identified by the PluginInfo constants.
 */
using BepInEx;

namespace TextureMove
{
    [BepInPlugin(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
    public class LavaEmissionMove : BaseUnityPlugin
    {
    }
}
