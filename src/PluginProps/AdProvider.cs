/*
 * Enumerates serializable ad providers; NONE is zero, so unset values default to it.
 */
namespace PluginProps
{
    [System.Serializable]
    public enum AdProvider
    {
        NONE = 0,
        DEBUG = 1,
        ADMOBMEDIATION = 2,
        MOPUB = 3,
    }
}
