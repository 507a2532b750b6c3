/*
 * Exposes localized strings as static read-only properties. Each getter asks the class's
 * ResourceManager for the entry under a fixed key, passing resourceCulture as the culture. Nothing
 * is cached here, so every read repeats the lookup and reflects whatever resourceCulture holds at
 * that moment. The properties share one pattern and depend only on those two members of the
 * partial class, so they can be read in any order.
 */
namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        /// <summary>
        /// The property name and the quoted key are the same text, but only the quoted key drives
        /// the lookup. Renaming the property leaves behaviour unchanged, while editing the key
        /// string changes which resource entry is read.
        /// </summary>
        internal static string virhe513 {
            get {
                // The culture argument is read on each call rather than captured once. If
                // resourceCulture changes between two reads of this property, the two reads can
                // return different translations.
                return ResourceManager.GetString("virhe513", resourceCulture);
            }
        }

        internal static string virhe516 {
            get {
                return ResourceManager.GetString("virhe516", resourceCulture);
            }
        }
        
        internal static string virhe517 {
            get {
                return ResourceManager.GetString("virhe517", resourceCulture);
            }
        }
        
        internal static string virhe518 {
            get {
                return ResourceManager.GetString("virhe518", resourceCulture);
            }
        }
        
        internal static string virhe519 {
            get {
                return ResourceManager.GetString("virhe519", resourceCulture);
            }
        }

        /// <summary>
        /// Members run in ordinal string order of their keys, not numeric order. Comparing
        /// "virhe519" with "virhe52", the first difference is the character '1' against '2', so
        /// "virhe519" comes first. "virhe52" then precedes "virhe520" because it is a prefix of
        /// that key. Keep this order when inserting new keys.
        /// </summary>
        internal static string virhe52 {
            get {
                return ResourceManager.GetString("virhe52", resourceCulture);
            }
        }
        
        internal static string virhe520 {
            get {
                return ResourceManager.GetString("virhe520", resourceCulture);
            }
        }
        
        internal static string virhe521 {
            get {
                return ResourceManager.GetString("virhe521", resourceCulture);
            }
        }

        internal static string virhe528 {
            get {
                return ResourceManager.GetString("virhe528", resourceCulture);
            }
        }
        
        internal static string virhe529 {
            get {
                return ResourceManager.GetString("virhe529", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same rule places "virhe53" after "virhe529" and before "virhe530". The character
        /// after "virhe5" decides the position, and a shorter prefix sorts ahead of its longer
        /// extensions.
        /// </summary>
        internal static string virhe53 {
            get {
                return ResourceManager.GetString("virhe53", resourceCulture);
            }
        }
        
        internal static string virhe530 {
            get {
                return ResourceManager.GetString("virhe530", resourceCulture);
            }
        }
        
        internal static string virhe531 {
            get {
                return ResourceManager.GetString("virhe531", resourceCulture);
            }
        }
        
        internal static string virhe532 {
            get {
                return ResourceManager.GetString("virhe532", resourceCulture);
            }
        }
        
        internal static string virhe533 {
            get {
                return ResourceManager.GetString("virhe533", resourceCulture);
            }
        }
        
        internal static string virhe534 {
            get {
                return ResourceManager.GetString("virhe534", resourceCulture);
            }
        }
        
        internal static string virhe538 {
            get {
                return ResourceManager.GetString("virhe538", resourceCulture);
            }
        }
        
        internal static string virhe539 {
            get {
                return ResourceManager.GetString("virhe539", resourceCulture);
            }
        }

        /// <summary>
        /// "virhe54" sits after "virhe539" and before "virhe540", which is the prefix rule applied
        /// to the next group of keys.
        /// </summary>
        internal static string virhe54 {
            get {
                return ResourceManager.GetString("virhe54", resourceCulture);
            }
        }
        
        internal static string virhe540 {
            get {
                return ResourceManager.GetString("virhe540", resourceCulture);
            }
        }
        
        internal static string virhe541 {
            get {
                return ResourceManager.GetString("virhe541", resourceCulture);
            }
        }
        
        internal static string virhe542 {
            get {
                return ResourceManager.GetString("virhe542", resourceCulture);
            }
        }
        
        internal static string virhe543 {
            get {
                return ResourceManager.GetString("virhe543", resourceCulture);
            }
        }
        
        internal static string virhe544 {
            get {
                return ResourceManager.GetString("virhe544", resourceCulture);
            }
        }
        
        internal static string virhe545 {
            get {
                return ResourceManager.GetString("virhe545", resourceCulture);
            }
        }
        
        internal static string virhe546 {
            get {
                return ResourceManager.GetString("virhe546", resourceCulture);
            }
        }
        
        internal static string virhe547 {
            get {
                return ResourceManager.GetString("virhe547", resourceCulture);
            }
        }
        
        internal static string virhe548 {
            get {
                return ResourceManager.GetString("virhe548", resourceCulture);
            }
        }
        
        internal static string virhe549 {
            get {
                return ResourceManager.GetString("virhe549", resourceCulture);
            }
        }

        /// <summary>
        /// "virhe55" likewise falls between "virhe549" and "virhe550".
        /// </summary>
        internal static string virhe55 {
            get {
                return ResourceManager.GetString("virhe55", resourceCulture);
            }
        }
        
        internal static string virhe550 {
            get {
                return ResourceManager.GetString("virhe550", resourceCulture);
            }
        }
        
        internal static string virhe551 {
            get {
                return ResourceManager.GetString("virhe551", resourceCulture);
            }
        }
        
        internal static string virhe552 {
            get {
                return ResourceManager.GetString("virhe552", resourceCulture);
            }
        }
        
        internal static string virhe553 {
            get {
                return ResourceManager.GetString("virhe553", resourceCulture);
            }
        }
        
        internal static string virhe554 {
            get {
                return ResourceManager.GetString("virhe554", resourceCulture);
            }
        }
        
        internal static string virhe555 {
            get {
                return ResourceManager.GetString("virhe555", resourceCulture);
            }
        }
        
        internal static string virhe556 {
            get {
                return ResourceManager.GetString("virhe556", resourceCulture);
            }
        }
        
        internal static string virhe557 {
            get {
                return ResourceManager.GetString("virhe557", resourceCulture);
            }
        }
        
        internal static string virhe558 {
            get {
                return ResourceManager.GetString("virhe558", resourceCulture);
            }
        }
        
        internal static string virhe559 {
            get {
                return ResourceManager.GetString("virhe559", resourceCulture);
            }
        }

        /// <summary>
        /// "virhe56" falls between "virhe559" and "virhe560" for the same reason.
        /// </summary>
        internal static string virhe56 {
            get {
                return ResourceManager.GetString("virhe56", resourceCulture);
            }
        }
        
        internal static string virhe560 {
            get {
                return ResourceManager.GetString("virhe560", resourceCulture);
            }
        }

        /// <summary>
        /// "virhe57" comes last because its '7' is greater than the '6' at the same position in
        /// "virhe560". Any key beginning "virhe57" with more digits would be placed after it.
        /// </summary>
        internal static string virhe57 {
            get {
                return ResourceManager.GetString("virhe57", resourceCulture);
            }
        }
    }
}
