using Sydeto.P10if;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

public class ErrorMessagesTests
{
	[Theory]
	[InlineData(0x1A12, "C5:Error0x12")]
	[InlineData(0x2805, "D5:Error0x05")]
	[InlineData(0x9012, "AdminFobErr:Error0x9012")]
	[InlineData(0x1A0A, "C5:")]
	[InlineData(10, "virhe10")]
	public void HighByteSelectsFobTypeAndLowByteTheMessage(int code, string expected)
	{
		// The shipped resources carry each message under its own name.
		Assert.Equal(expected, ErrorMessages.GetErrorMessage(code));
	}
}
