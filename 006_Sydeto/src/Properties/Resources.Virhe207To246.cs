/*
 * Exposes a run of string resources as static read-only properties of the partial Resources class.
 * Each getter hands its own key and the shared resourceCulture value to the shared
 * ResourceManager, then returns the string it finds, with no caching or state of its own. Because
 * every read does a fresh lookup, changing resourceCulture between two reads changes which
 * localized text comes back. Properties follow the ordinal order of their key names, so shorter
 * keys such as virhe21 sit among the three-digit ones.
 */
namespace Sydeto.P10if.Properties {
    internal partial class Resources {

        /// <summary>
        /// The key string must match the resource entry name exactly. Renaming only the property
        /// keeps the lookup working. Renaming only the key makes this getter return null, since
        /// GetString returns null for a name it cannot find.
        /// </summary>
        internal static string virhe207 {
            get {
                // With resourceCulture null, GetString uses the current thread's UI culture. For a
                // culture lacking this entry, it falls back through parent cultures to the neutral
                // resources before giving up.
                return ResourceManager.GetString("virhe207", resourceCulture);
            }
        }
        internal static string virhe208 {
            get {
                return ResourceManager.GetString("virhe208", resourceCulture);
            }
        }
        internal static string virhe209 {
            get {
                return ResourceManager.GetString("virhe209", resourceCulture);
            }
        }
        /// <summary>
        /// Sorts between virhe209 and virhe210 by character comparison. Against virhe209, the
        /// seventh character '1' beats '0'. Against virhe210, it is a shorter prefix, which orders
        /// first.
        /// </summary>
        internal static string virhe21 {
            get {
                return ResourceManager.GetString("virhe21", resourceCulture);
            }
        }
        internal static string virhe210 {
            get {
                return ResourceManager.GetString("virhe210", resourceCulture);
            }
        }
        internal static string virhe211 {
            get {
                return ResourceManager.GetString("virhe211", resourceCulture);
            }
        }
        internal static string virhe212 {
            get {
                return ResourceManager.GetString("virhe212", resourceCulture);
            }
        }
        internal static string virhe213 {
            get {
                return ResourceManager.GetString("virhe213", resourceCulture);
            }
        }
        /// <summary>
        /// Nothing is stored between calls. The ResourceManager keeps loaded resource sets itself,
        /// so repeated reads repeat only the lookup, not the loading of resources.
        /// </summary>
        internal static string virhe214 {
            get {
                return ResourceManager.GetString("virhe214", resourceCulture);
            }
        }
        internal static string virhe215 {
            get {
                return ResourceManager.GetString("virhe215", resourceCulture);
            }
        }
        internal static string virhe216 {
            get {
                return ResourceManager.GetString("virhe216", resourceCulture);
            }
        }
        internal static string virhe217 {
            get {
                return ResourceManager.GetString("virhe217", resourceCulture);
            }
        }
        internal static string virhe218 {
            get {
                return ResourceManager.GetString("virhe218", resourceCulture);
            }
        }
        internal static string virhe219 {
            get {
                return ResourceManager.GetString("virhe219", resourceCulture);
            }
        }
        /// <summary>
        /// Follows virhe219 because its seventh character '2' exceeds '1', and precedes virhe221
        /// because it is a prefix of that key.
        /// </summary>
        internal static string virhe22 {
            get {
                return ResourceManager.GetString("virhe22", resourceCulture);
            }
        }
        internal static string virhe221 {
            get {
                return ResourceManager.GetString("virhe221", resourceCulture);
            }
        }
        internal static string virhe222 {
            get {
                return ResourceManager.GetString("virhe222", resourceCulture);
            }
        }
        internal static string virhe223 {
            get {
                return ResourceManager.GetString("virhe223", resourceCulture);
            }
        }
        internal static string virhe224 {
            get {
                return ResourceManager.GetString("virhe224", resourceCulture);
            }
        }
        /// <summary>
        /// GetString throws MissingManifestResourceException rather than returning null when no
        /// usable resource set can be found even for the neutral culture. A null result therefore
        /// means only this entry is absent.
        /// </summary>
        internal static string virhe225 {
            get {
                return ResourceManager.GetString("virhe225", resourceCulture);
            }
        }
        internal static string virhe226 {
            get {
                return ResourceManager.GetString("virhe226", resourceCulture);
            }
        }
        internal static string virhe227 {
            get {
                return ResourceManager.GetString("virhe227", resourceCulture);
            }
        }
        internal static string virhe228 {
            get {
                return ResourceManager.GetString("virhe228", resourceCulture);
            }
        }
        internal static string virhe229 {
            get {
                return ResourceManager.GetString("virhe229", resourceCulture);
            }
        }
        /// <summary>
        /// The same prefix rule puts this key after virhe229 and before virhe230.
        /// </summary>
        internal static string virhe23 {
            get {
                return ResourceManager.GetString("virhe23", resourceCulture);
            }
        }
        internal static string virhe230 {
            get {
                return ResourceManager.GetString("virhe230", resourceCulture);
            }
        }
        internal static string virhe231 {
            get {
                return ResourceManager.GetString("virhe231", resourceCulture);
            }
        }
        internal static string virhe232 {
            get {
                return ResourceManager.GetString("virhe232", resourceCulture);
            }
        }
        internal static string virhe233 {
            get {
                return ResourceManager.GetString("virhe233", resourceCulture);
            }
        }
        internal static string virhe234 {
            get {
                return ResourceManager.GetString("virhe234", resourceCulture);
            }
        }
        internal static string virhe235 {
            get {
                return ResourceManager.GetString("virhe235", resourceCulture);
            }
        }
        /// <summary>
        /// Reading this property needs no Resources instance, because access is static. The
        /// internal modifier limits it to the declaring assembly.
        /// </summary>
        internal static string virhe236 {
            get {
                return ResourceManager.GetString("virhe236", resourceCulture);
            }
        }
        internal static string virhe237 {
            get {
                return ResourceManager.GetString("virhe237", resourceCulture);
            }
        }
        internal static string virhe238 {
            get {
                return ResourceManager.GetString("virhe238", resourceCulture);
            }
        }
        internal static string virhe239 {
            get {
                return ResourceManager.GetString("virhe239", resourceCulture);
            }
        }
        /// <summary>
        /// Likewise sorts after virhe239 and before virhe240.
        /// </summary>
        internal static string virhe24 {
            get {
                return ResourceManager.GetString("virhe24", resourceCulture);
            }
        }
        internal static string virhe240 {
            get {
                return ResourceManager.GetString("virhe240", resourceCulture);
            }
        }
        internal static string virhe241 {
            get {
                return ResourceManager.GetString("virhe241", resourceCulture);
            }
        }
        internal static string virhe242 {
            get {
                return ResourceManager.GetString("virhe242", resourceCulture);
            }
        }
        internal static string virhe243 {
            get {
                return ResourceManager.GetString("virhe243", resourceCulture);
            }
        }
        internal static string virhe244 {
            get {
                return ResourceManager.GetString("virhe244", resourceCulture);
            }
        }
        internal static string virhe245 {
            get {
                return ResourceManager.GetString("virhe245", resourceCulture);
            }
        }
        /// <summary>
        /// A key absent from resources that otherwise load comes back to callers as null rather
        /// than as an exception. Code that formats or displays the text has to allow for a null
        /// result.
        /// </summary>
        internal static string virhe246 {
            get {
                return ResourceManager.GetString("virhe246", resourceCulture);
            }
        }
    }
}
