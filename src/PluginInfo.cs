/*
 * Holds the identifier, name and version constants that the BepInPlugin attribute on
 * LavaEmissionMove reads.
 */
namespace TextureMove
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "com.lornenor.lavaemissionmove";
        public const string PLUGIN_NAME = "LavaEmissionMove";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
