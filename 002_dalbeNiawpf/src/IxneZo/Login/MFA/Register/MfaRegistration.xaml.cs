
/*
 * Code-behind that loads this registration view's XAML-defined layout.
 */
namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

internal partial class MfaRegistration
{
	public MfaRegistration()
	{
		InitializeComponent();
	}
}
