/*
 * Fob and device type codes in namespace Sydeto.P10if, each with a Display name for presentation;
 * the values are unique but not in declaration order, and None (0) is the default.
 */
using System.ComponentModel.DataAnnotations;

namespace Sydeto.P10if;

public enum eFobType
{
	[Display(Name = "KeyFob")]
	KeyFob = 17,
	[Display(Name = "AdminFob")]
	AdminFob = 16,
	[Display(Name = "FobTester")]
	FobTester = 18,
	/// <summary>
	/// Enum.ToString gives the member name, Core, not the Display name C50, which has to be read
	/// through DisplayAttribute.
	/// </summary>
	[Display(Name = "C50")]
	Core = 19,
	[Display(Name = "K5")]
	K5 = 21,
	[Display(Name = "C5S")]
	C5 = 26,
	[Display(Name = "D5S")]
	D5 = 38,
	[Display(Name = "N500")]
	N500 = 27,
	[Display(Name = "N501")]
	N501 = 25,
	[Display(Name = "N502")]
	N502 = 28,
	[Display(Name = "N504 Main")]
	N504Main = 22,
	[Display(Name = "N504 Ui")]
	N504Ui = 24,
	[Display(Name = "External Tag")]
	ExtTag = 39,
	[Display(Name = "D5i")]
	D5i = 40,
	[Display(Name = "D5R")]
	D5R = 43,
	[Display(Name = "C5R")]
	C5R = 44,
	[Display(Name = "C50R")]
	C50R = 45,
	[Display(Name = "K55R")]
	K55R = 46,
	[Display(Name = "AFOB_alt_error_space")]
	AdminFobErr = 144,
	[Display(Name = "L55S (Maximus)")]
	L55S = 48,
	[Display(Name = "BeltReader")]
	N51X = 80,
	[Display(Name = "None")]
	None = 0
}
