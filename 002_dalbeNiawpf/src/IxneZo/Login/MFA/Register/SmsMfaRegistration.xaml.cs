/*
 * Code-behind that loads the SMS MFA registration view's XAML layout.
 */
using dalbeNia.wpf.IxneZo.Common.Controls;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

internal partial class SmsMfaRegistration
{
	public SmsMfaRegistration()
	{
		InitializeComponent();
	}
}
