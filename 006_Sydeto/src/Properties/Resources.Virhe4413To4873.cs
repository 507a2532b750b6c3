/*
 * Exposes a set of localized text entries as static read-only properties. Each property fetches
 * one string by a fixed key through the class's ResourceManager, passing the resourceCulture value
 * that every getter shares. Nothing is cached at this level: every read performs a fresh lookup.
 * If resourceCulture changes between two reads, the same property can return different text.
 * Callers simply read a property and get the string, or null when no entry matches.
 */
namespace Sydeto.P10if.Properties {
    
    
    internal partial class Resources {
        
        /// <summary>
        /// Each property passes a key literal that repeats its own name. The lookup uses the
        /// literal, not the property name. Renaming the property without editing the literal keeps
        /// the old key, and editing only the literal points the property at a different resource
        /// entry.
        /// </summary>
        internal static string virhe4413 {
            get {
                // GetString with a culture argument returns the entry for that culture and falls
                // back through parent cultures to the neutral resources. When resourceCulture is
                // null, the calling thread's current UI culture is used. If no culture has an
                // entry for the key, the result is null rather than an exception, so code that
                // formats or displays this text should handle that case.
                return ResourceManager.GetString("virhe4413", resourceCulture);
            }
        }
        
        internal static string virhe4414 {
            get {
                return ResourceManager.GetString("virhe4414", resourceCulture);
            }
        }
        
        internal static string virhe4415 {
            get {
                return ResourceManager.GetString("virhe4415", resourceCulture);
            }
        }
        
        internal static string virhe4416 {
            get {
                return ResourceManager.GetString("virhe4416", resourceCulture);
            }
        }
        
        internal static string virhe4417 {
            get {
                return ResourceManager.GetString("virhe4417", resourceCulture);
            }
        }
        
        internal static string virhe4418 {
            get {
                return ResourceManager.GetString("virhe4418", resourceCulture);
            }
        }
        
        internal static string virhe4419 {
            get {
                return ResourceManager.GetString("virhe4419", resourceCulture);
            }
        }
        
        internal static string virhe4420 {
            get {
                return ResourceManager.GetString("virhe4420", resourceCulture);
            }
        }
        
        internal static string virhe4421 {
            get {
                return ResourceManager.GetString("virhe4421", resourceCulture);
            }
        }
        
        internal static string virhe4422 {
            get {
                return ResourceManager.GetString("virhe4422", resourceCulture);
            }
        }

        internal static string virhe4423 {
            get {
                return ResourceManager.GetString("virhe4423", resourceCulture);
            }
        }
        
        internal static string virhe4424 {
            get {
                return ResourceManager.GetString("virhe4424", resourceCulture);
            }
        }
        
        internal static string virhe4425 {
            get {
                return ResourceManager.GetString("virhe4425", resourceCulture);
            }
        }
        
        internal static string virhe4426 {
            get {
                return ResourceManager.GetString("virhe4426", resourceCulture);
            }
        }
        
        internal static string virhe4427 {
            get {
                return ResourceManager.GetString("virhe4427", resourceCulture);
            }
        }
        
        internal static string virhe4428 {
            get {
                return ResourceManager.GetString("virhe4428", resourceCulture);
            }
        }
        
        internal static string virhe4429 {
            get {
                return ResourceManager.GetString("virhe4429", resourceCulture);
            }
        }
        
        internal static string virhe4430 {
            get {
                return ResourceManager.GetString("virhe4430", resourceCulture);
            }
        }
        
        internal static string virhe4431 {
            get {
                return ResourceManager.GetString("virhe4431", resourceCulture);
            }
        }
        
        internal static string virhe4432 {
            get {
                return ResourceManager.GetString("virhe4432", resourceCulture);
            }
        }
        
        internal static string virhe4433 {
            get {
                return ResourceManager.GetString("virhe4433", resourceCulture);
            }
        }
        
        internal static string virhe4434 {
            get {
                return ResourceManager.GetString("virhe4434", resourceCulture);
            }
        }
        
        internal static string virhe4435 {
            get {
                return ResourceManager.GetString("virhe4435", resourceCulture);
            }
        }
        
        internal static string virhe4436 {
            get {
                return ResourceManager.GetString("virhe4436", resourceCulture);
            }
        }
        
        internal static string virhe4437 {
            get {
                return ResourceManager.GetString("virhe4437", resourceCulture);
            }
        }
        
        internal static string virhe4438 {
            get {
                return ResourceManager.GetString("virhe4438", resourceCulture);
            }
        }
        
        internal static string virhe4439 {
            get {
                return ResourceManager.GetString("virhe4439", resourceCulture);
            }
        }
        
        internal static string virhe4440 {
            get {
                return ResourceManager.GetString("virhe4440", resourceCulture);
            }
        }
        
        internal static string virhe4441 {
            get {
                return ResourceManager.GetString("virhe4441", resourceCulture);
            }
        }
        
        internal static string virhe4442 {
            get {
                return ResourceManager.GetString("virhe4442", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys here do not form one continuous run: after virhe4442 come the two-digit keys
        /// virhe45 to virhe48, then virhe4865 onward. Each getter stands alone, so the order of
        /// properties in the class has no effect on which entry is found. Adding a key needs only a
        /// new property whose literal matches the resource entry exactly, including case, unless
        /// the manager is set to ignore case.
        /// </summary>
        internal static string virhe45 {
            get {
                return ResourceManager.GetString("virhe45", resourceCulture);
            }
        }
        
        internal static string virhe46 {
            get {
                return ResourceManager.GetString("virhe46", resourceCulture);
            }
        }
        
        internal static string virhe47 {
            get {
                return ResourceManager.GetString("virhe47", resourceCulture);
            }
        }
        
        internal static string virhe48 {
            get {
                return ResourceManager.GetString("virhe48", resourceCulture);
            }
        }
        
        /// <summary>
        /// Although virhe4865 follows virhe48 in the class, the two properties share nothing but
        /// the manager and culture. A missing entry for one of them does not affect the other.
        /// </summary>
        internal static string virhe4865 {
            get {
                return ResourceManager.GetString("virhe4865", resourceCulture);
            }
        }
        
        internal static string virhe4866 {
            get {
                return ResourceManager.GetString("virhe4866", resourceCulture);
            }
        }
        
        internal static string virhe4867 {
            get {
                return ResourceManager.GetString("virhe4867", resourceCulture);
            }
        }
        
        internal static string virhe4868 {
            get {
                return ResourceManager.GetString("virhe4868", resourceCulture);
            }
        }
        
        internal static string virhe4869 {
            get {
                return ResourceManager.GetString("virhe4869", resourceCulture);
            }
        }
        
        internal static string virhe4870 {
            get {
                return ResourceManager.GetString("virhe4870", resourceCulture);
            }
        }
        
        internal static string virhe4871 {
            get {
                return ResourceManager.GetString("virhe4871", resourceCulture);
            }
        }
        
        internal static string virhe4872 {
            get {
                return ResourceManager.GetString("virhe4872", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this one has only a getter. The text can change only through
        /// the resource entry for virhe4873 or through the culture in effect, never by assignment
        /// from code.
        /// </summary>
        internal static string virhe4873 {
            get {
                return ResourceManager.GetString("virhe4873", resourceCulture);
            }
        }
    }
}
