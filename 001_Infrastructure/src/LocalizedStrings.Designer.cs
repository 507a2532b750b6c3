#pragma warning disable 1591

/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public class LocalizedStrings {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal LocalizedStrings() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    public static global::System.Resources.ResourceManager ResourceManagerInstance() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldaTra.MvvM.m", typeof(LocalizedStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Returns the culture used for all resource lookups using this strongly typed resource class.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    public static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }
    
    public static string ResourceTextFirst() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 10, "6GB2ISHWNS9XA9W0OZREUEK76GLSQYDOS34B72FBTD25T1LCGU0CIM1YIG165DL"), resourceCulture);
    }
    
    public static string ResourceTextSecond() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 13, "JMIFG2ER9AOQ7DMYR57KULHEBPE9MEVZ4TDBB7FKLHOANHD2RXUVLA"), resourceCulture);
    }
    
    public static string ResourceTextThird() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 15, "XDLE16QAFNZRY430RNL2B5O3DJDDLEGDU8S1I8Y07FZ6GAB4PCXV1RHSEL"), resourceCulture);
    }
    
    public static string ResourceTextFourth() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 16, "CGIL83BQKFKPFHGC4D6K4VOJIOH7ETZS9V25ADE0IEC8G2536F7BJWANY5751"), resourceCulture);
    }
    
    public static string ResourceTextFifth() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 1, "RBVTF3H1SQ0M1TG992P8P0TEOCEXY8RZ7QALPUTB4PWTM998"), resourceCulture);
    }
    
    public static string ResourceTextSixth() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 14, "SUOFTMQ138X1T10GFP1CPITX8IXDV2Y7XEDIL9M908QDZZ8UVYK3"), resourceCulture);
    }
    
    public static string ResourceTextSeventh() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 1, "BB6WUKWNSPI5E8UFWNH1KBYFSD1MJPC7NPV5JX9HUJRA8X1SQXJHAW8V"), resourceCulture);
    }
    
    public static string ResourceTextEighth() {
        return ResourceManagerInstance().GetString(global::EnabledGate.DecodeString("", 19, "EBRINTECEW1BV4YZH84UHKOENNV3LK4F7LITL0HP4RIU0S5GCLNU"), resourceCulture);
    }
}

#pragma warning restore 1591
