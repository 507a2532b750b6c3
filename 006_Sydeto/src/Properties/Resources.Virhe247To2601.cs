namespace Sydeto.P10if.Properties {
    internal partial class Resources {

        internal static string virhe247 {
            get {
                return ResourceManager.GetString("virhe247", resourceCulture);
            }
        }

        internal static string virhe25 {
            get {
                return ResourceManager.GetString("virhe25", resourceCulture);
            }
        }

        internal static string virhe251 {
            get {
                return ResourceManager.GetString("virhe251", resourceCulture);
            }
        }

        internal static string virhe252 {
            get {
                return ResourceManager.GetString("virhe252", resourceCulture);
            }
        }

        internal static string virhe253 {
            get {
                return ResourceManager.GetString("virhe253", resourceCulture);
            }
        }

        internal static string virhe2560 {
            get {
                return ResourceManager.GetString("virhe2560", resourceCulture);
            }
        }

        internal static string virhe2564 {
            get {
                return ResourceManager.GetString("virhe2564", resourceCulture);
            }
        }

        internal static string virhe2566 {
            get {
                return ResourceManager.GetString("virhe2566", resourceCulture);
            }
        }

        internal static string virhe2567 {
            get {
                return ResourceManager.GetString("virhe2567", resourceCulture);
            }
        }

        internal static string virhe2568 {
            get {
                return ResourceManager.GetString("virhe2568", resourceCulture);
            }
        }

        internal static string virhe2569 {
            get {
                return ResourceManager.GetString("virhe2569", resourceCulture);
            }
        }

        internal static string virhe2570 {
            get {
                return ResourceManager.GetString("virhe2570", resourceCulture);
            }
        }

        internal static string virhe2571 {
            get {
                return ResourceManager.GetString("virhe2571", resourceCulture);
            }
        }

        internal static string virhe2572 {
            get {
                return ResourceManager.GetString("virhe2572", resourceCulture);
            }
        }

        internal static string virhe2573 {
            get {
                return ResourceManager.GetString("virhe2573", resourceCulture);
            }
        }

        internal static string virhe2574 {
            get {
                return ResourceManager.GetString("virhe2574", resourceCulture);
            }
        }

        internal static string virhe2575 {
            get {
                return ResourceManager.GetString("virhe2575", resourceCulture);
            }
        }

        internal static string virhe2576 {
            get {
                return ResourceManager.GetString("virhe2576", resourceCulture);
            }
        }

        internal static string virhe2577 {
            get {
                return ResourceManager.GetString("virhe2577", resourceCulture);
            }
        }

        internal static string virhe2578 {
            get {
                return ResourceManager.GetString("virhe2578", resourceCulture);
            }
        }

        internal static string virhe2579 {
            get {
                return ResourceManager.GetString("virhe2579", resourceCulture);
            }
        }

        internal static string virhe2580 {
            get {
                return ResourceManager.GetString("virhe2580", resourceCulture);
            }
        }

        internal static string virhe2581 {
            get {
                return ResourceManager.GetString("virhe2581", resourceCulture);
            }
        }

        internal static string virhe2582 {
            get {
                return ResourceManager.GetString("virhe2582", resourceCulture);
            }
        }

        internal static string virhe2584 {
            get {
                return ResourceManager.GetString("virhe2584", resourceCulture);
            }
        }

        internal static string virhe2585 {
            get {
                return ResourceManager.GetString("virhe2585", resourceCulture);
            }
        }

        internal static string virhe2586 {
            get {
                return ResourceManager.GetString("virhe2586", resourceCulture);
            }
        }

        internal static string virhe2587 {
            get {
                return ResourceManager.GetString("virhe2587", resourceCulture);
            }
        }

        internal static string virhe2588 {
            get {
                return ResourceManager.GetString("virhe2588", resourceCulture);
            }
        }

        internal static string virhe2589 {
            get {
                return ResourceManager.GetString("virhe2589", resourceCulture);
            }
        }

        internal static string virhe2590 {
            get {
                return ResourceManager.GetString("virhe2590", resourceCulture);
            }
        }

        internal static string virhe2591 {
            get {
                return ResourceManager.GetString("virhe2591", resourceCulture);
            }
        }

        internal static string virhe2592 {
            get {
                return ResourceManager.GetString("virhe2592", resourceCulture);
            }
        }

        internal static string virhe2593 {
            get {
                return ResourceManager.GetString("virhe2593", resourceCulture);
            }
        }

        internal static string virhe2594 {
            get {
                return ResourceManager.GetString("virhe2594", resourceCulture);
            }
        }

        internal static string virhe2595 {
            get {
                return ResourceManager.GetString("virhe2595", resourceCulture);
            }
        }

        internal static string virhe2596 {
            get {
                return ResourceManager.GetString("virhe2596", resourceCulture);
            }
        }

        internal static string virhe2597 {
            get {
                return ResourceManager.GetString("virhe2597", resourceCulture);
            }
        }

        internal static string virhe2598 {
            get {
                return ResourceManager.GetString("virhe2598", resourceCulture);
            }
        }

        internal static string virhe2599 {
            get {
                return ResourceManager.GetString("virhe2599", resourceCulture);
            }
        }

        internal static string virhe26 {
            get {
                return ResourceManager.GetString("virhe26", resourceCulture);
            }
        }

        internal static string virhe2600 {
            get {
                return ResourceManager.GetString("virhe2600", resourceCulture);
            }
        }

        internal static string virhe2601 {
            get {
                return ResourceManager.GetString("virhe2601", resourceCulture);
            }
        }
    }
}
