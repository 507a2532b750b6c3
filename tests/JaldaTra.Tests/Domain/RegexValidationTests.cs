using JaldaTra.Domain.Common.Validation;
using Xunit;

namespace JaldaTra.Tests.Domain;

public class RegexValidationTests
{
	[Theory]
	[InlineData("anna.berg@example.com", true, true)]
	[InlineData("anna@example", false, false)]
	[InlineData("anna berg@example.com", false, false)]
	[InlineData("änna@example.com", false, true)]
	[InlineData("anna@example.c", false, false)]
	public void EmailRules(string email, bool strict, bool pattern)
	{
		Assert.Equal(strict, RegexValidation.IsValidEmail(email));
		Assert.Equal(pattern, RegexValidation.IsValidEmailPattern(email));
	}

	[Theory]
	[InlineData("Secret#12 ok", true)]
	[InlineData(" Secret#12", false)]
	[InlineData("Secret#12 ", false)]
	[InlineData("Sécret#12", false)]
	public void PasswordCharactersAndSpaces(string password, bool valid)
	{
		Assert.Equal(valid, RegexValidation.IsValidPassword(password));
	}

	[Theory]
	[InlineData("0aFF", true)]
	[InlineData("abc", false)]
	[InlineData("0g", false)]
	public void PublicKeyIsWholeHexBytes(string key, bool valid)
	{
		Assert.Equal(valid, RegexValidation.IsValidPublicKey(key));
	}

	[Theory]
	[InlineData("Main door (2), Köln", true)]
	[InlineData("door<script>", false)]
	[InlineData("a/b", false)]
	public void TextPatternRejectsMarkup(string text, bool valid)
	{
		Assert.Equal(valid, RegexValidation.IsValidTextPattern(text));
	}
}
