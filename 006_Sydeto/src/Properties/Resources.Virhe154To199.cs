/*
 * Exposes localized text as static read-only string properties, each of which passes its own name
 * as the key to ResourceManager.GetString together with resourceCulture, both members of this
 * partial class. No property keeps any state of its own, so every read performs a fresh lookup and
 * reflects whatever culture applies at that moment. The properties do not depend on one another
 * and can be read in any order.
 */
namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// Being internal and static, the text can be fetched anywhere in the assembly without an
        /// instance. There is no setter, so the value changes only through the resource data or the
        /// culture in effect.
        /// </summary>
        internal static string virhe154 {
            get {
                // GetString returns null when no resource with this name exists for the culture or
                // any of its fallbacks, so callers that format or display the result must handle
                // null. When resourceCulture is null, the lookup uses the current thread's UI
                // culture.
                return ResourceManager.GetString("virhe154", resourceCulture);
            }
        }
        
        internal static string virhe159 {
            get {
                return ResourceManager.GetString("virhe159", resourceCulture);
            }
        }
        
        /// <summary>
        /// Where a getter sits in the class has no effect on what it returns. virhe16 appears
        /// between virhe159 and virhe160 because retrieval goes by the key string, not by position
        /// or numeric value.
        /// </summary>
        internal static string virhe16 {
            get {
                return ResourceManager.GetString("virhe16", resourceCulture);
            }
        }
        
        internal static string virhe160 {
            get {
                // The literal must match the resource entry exactly. ResourceManager compares keys
                // case-sensitively unless its IgnoreCase property is set. Renaming the property
                // alone leaves the lookup working, but editing only the literal breaks it.
                return ResourceManager.GetString("virhe160", resourceCulture);
            }
        }
        
        internal static string virhe161 {
            get {
                return ResourceManager.GetString("virhe161", resourceCulture);
            }
        }
        
        internal static string virhe162 {
            get {
                return ResourceManager.GetString("virhe162", resourceCulture);
            }
        }
        
        internal static string virhe164 {
            get {
                return ResourceManager.GetString("virhe164", resourceCulture);
            }
        }
        
        internal static string virhe165 {
            get {
                return ResourceManager.GetString("virhe165", resourceCulture);
            }
        }
        
        internal static string virhe166 {
            get {
                return ResourceManager.GetString("virhe166", resourceCulture);
            }
        }
        
        internal static string virhe167 {
            get {
                return ResourceManager.GetString("virhe167", resourceCulture);
            }
        }
        
        internal static string virhe168 {
            get {
                return ResourceManager.GetString("virhe168", resourceCulture);
            }
        }
        
        internal static string virhe169 {
            get {
                return ResourceManager.GetString("virhe169", resourceCulture);
            }
        }
        
        internal static string virhe17 {
            get {
                // No string field caches the result here. ResourceManager keeps the resource sets
                // it has loaded, so repeated reads stay cheap after the first.
                return ResourceManager.GetString("virhe17", resourceCulture);
            }
        }
        
        internal static string virhe171 {
            get {
                return ResourceManager.GetString("virhe171", resourceCulture);
            }
        }
        
        internal static string virhe172 {
            get {
                return ResourceManager.GetString("virhe172", resourceCulture);
            }
        }
        
        internal static string virhe173 {
            get {
                return ResourceManager.GetString("virhe173", resourceCulture);
            }
        }
        
        internal static string virhe174 {
            get {
                return ResourceManager.GetString("virhe174", resourceCulture);
            }
        }
        
        internal static string virhe175 {
            get {
                return ResourceManager.GetString("virhe175", resourceCulture);
            }
        }
        
        internal static string virhe176 {
            get {
                return ResourceManager.GetString("virhe176", resourceCulture);
            }
        }
        
        internal static string virhe177 {
            get {
                return ResourceManager.GetString("virhe177", resourceCulture);
            }
        }
        
        internal static string virhe178 {
            get {
                return ResourceManager.GetString("virhe178", resourceCulture);
            }
        }
        
        internal static string virhe179 {
            get {
                return ResourceManager.GetString("virhe179", resourceCulture);
            }
        }

        /// <summary>
        /// When a specific culture lacks this entry, the lookup falls back through parent cultures
        /// to the neutral resources before giving up. A key present only in the neutral set
        /// therefore still yields text for every culture.
        /// </summary>
        internal static string virhe2 {
            get {
                return ResourceManager.GetString("virhe2", resourceCulture);
            }
        }
        
        internal static string virhe20 {
            get {
                return ResourceManager.GetString("virhe20", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the resource stored under this key is not a string, GetString throws
        /// InvalidOperationException instead of returning it.
        /// </summary>
        internal static string virhe200 {
            get {
                return ResourceManager.GetString("virhe200", resourceCulture);
            }
        }
        
        internal static string virhe201 {
            get {
                return ResourceManager.GetString("virhe201", resourceCulture);
            }
        }
        
        internal static string virhe202 {
            get {
                return ResourceManager.GetString("virhe202", resourceCulture);
            }
        }
        
        internal static string virhe203 {
            get {
                return ResourceManager.GetString("virhe203", resourceCulture);
            }
        }
        
        internal static string virhe204 {
            get {
                return ResourceManager.GetString("virhe204", resourceCulture);
            }
        }
        
        internal static string virhe205 {
            get {
                return ResourceManager.GetString("virhe205", resourceCulture);
            }
        }
        
        internal static string virhe206 {
            get {
                return ResourceManager.GetString("virhe206", resourceCulture);
            }
        }

        /// <summary>
        /// Each getter in this class uses a distinct literal equal to its own name, so no two
        /// properties read the same entry.
        /// </summary>
        internal static string virhe18 {
            get {
                return ResourceManager.GetString("virhe18", resourceCulture);
            }
        }
        
        internal static string virhe180 {
            get {
                return ResourceManager.GetString("virhe180", resourceCulture);
            }
        }
        
        internal static string virhe181 {
            get {
                return ResourceManager.GetString("virhe181", resourceCulture);
            }
        }
        
        internal static string virhe185 {
            get {
                return ResourceManager.GetString("virhe185", resourceCulture);
            }
        }
        
        internal static string virhe19 {
            get {
                return ResourceManager.GetString("virhe19", resourceCulture);
            }
        }
        
        internal static string virhe193 {
            get {
                return ResourceManager.GetString("virhe193", resourceCulture);
            }
        }
        
        internal static string virhe194 {
            get {
                return ResourceManager.GetString("virhe194", resourceCulture);
            }
        }
        
        internal static string virhe195 {
            get {
                return ResourceManager.GetString("virhe195", resourceCulture);
            }
        }
        
        internal static string virhe196 {
            get {
                return ResourceManager.GetString("virhe196", resourceCulture);
            }
        }
        
        internal static string virhe197 {
            get {
                return ResourceManager.GetString("virhe197", resourceCulture);
            }
        }
        
        internal static string virhe198 {
            get {
                return ResourceManager.GetString("virhe198", resourceCulture);
            }
        }
        
        internal static string virhe199 {
            get {
                // If no usable resources can be found at all, for example when neither a satellite
                // nor the neutral resources are available, this getter throws
                // MissingManifestResourceException rather than returning null.
                return ResourceManager.GetString("virhe199", resourceCulture);
            }
        }
    }
}
