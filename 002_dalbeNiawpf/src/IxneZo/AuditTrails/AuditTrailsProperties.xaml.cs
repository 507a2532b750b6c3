/*
 * WPF code-behind for a properties window. The constructor builds the markup-defined interface,
 * and when the window loads, its title bar is recolored with a color given by name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.AuditTrails {
    [SuppressMessage("Assembly", "CA1515:Consider making public types internal", Justification = "Prepared for Dependency Injection")]
    internal partial class AuditTrailsProperties {
#pragma warning disable SERIAL001 // Type is serializable but has a non-serializable field
        /// <summary>
        /// Starts as null, and the NonSerialized attribute keeps it out of serialization.
        /// </summary>
        [NonSerialized] private String? m_PlugedInLockID;
#pragma warning restore SERIAL001 // Type is serializable but has a non-serializable field

        //#################################################################################################################################################################
        //##   Constructors
        //#################################################################################################################################################################
        public AuditTrailsProperties() {
            // Loads the generated XAML layout, so named elements exist only after this call.
            InitializeComponent();
        }

        //#################################################################################################################################################################
        //##   Form Specific Events
        //#################################################################################################################################################################
        private void AuditTrailsProperties_OnLoaded(Object Sender, RoutedEventArgs e) {
            // Runs from the Loaded handler, after the window has been created, and passes the
            // color as a name string rather than a color value.
            WinApiHelper.SetWindowTitleBarColor(this, "SurfaceContainerHighestColor");
        }
    }
}
