using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Application.Services;
using Xunit;

namespace JaldaTra.Tests.Application;

public class RichTextParserTests
{
	[Fact]
	public void TagsBecomeStyledRunsBetweenPlainText()
	{
		var items = RichTextParser.Parse("a <B>bold</B> and <u>under</u> <s>gone</s>").Cast<StyledTextItem>().ToList();

		Assert.Equal(["a ", "bold", " and ", "under", " ", "gone"], items.Select(item => item.Text));
		Assert.Equal(InlineFontWeight.Bold, items[1].FontWeight);
		Assert.Equal(InlineTextDecoration.Underline, items[3].TextDecoration);
		Assert.Equal(InlineTextDecoration.Strikethrough, items[5].TextDecoration);
	}

	[Fact]
	public void IconChipIsParsedWithItsBrush()
	{
		var items = RichTextParser.Parse("x <icon:lock.svg brush=\"Primary\" />");

		var icon = Assert.IsType<StyledIconItem>(items.Last());
		Assert.Equal("lock.svg", icon.IconResourcePath);
		Assert.Equal("Primary", icon.ForegroundBrushKey);
	}
}
