using System.Linq;
using System.Text;
using Xunit;

namespace JaldaTra.Tests.Sydeto;

public class FrameRulesTests
{
	[Theory]
	[InlineData("123456789", 0xBB3Du)]
	[InlineData("", 0u)]
	[InlineData("A", 0x30C0u)]
	public void Crc16(string text, uint expected)
	{
		byte[] data = Encoding.ASCII.GetBytes(text);
		Assert.Equal(expected, global::Crc16.ComputeCrc16(data));
		// Fed in two pieces, the running value gives the same result.
		int half = data.Length / 2;
		uint first = global::Crc16.ComputeCrc16(data, 0, half);
		Assert.Equal(expected, global::Crc16.UpdateCrc16(data, half, data.Length - half, first));
	}

	[Theory]
	[InlineData("123456789", 0xCBF43926u)]
	[InlineData("", 0u)]
	public void Crc32(string text, uint expected)
	{
		byte[] data = Encoding.ASCII.GetBytes(text);
		Assert.Equal(expected, Crc32Calculator.Compute(data));
		int half = data.Length / 2;
		uint first = Crc32Calculator.Compute(data.Take(half).ToArray());
		Assert.Equal(expected, Crc32Calculator.Update(data.Skip(half).ToArray(), first));
	}

	[Fact]
	public void HexEncoding()
	{
		byte[] bytes = HexCodec.HexToBytes("000aFF7f");
		Assert.Equal(new byte[] { 0x00, 0x0A, 0xFF, 0x7F }, bytes);
		Assert.Equal("000AFF7F", HexCodec.ToHexString(bytes));
		Assert.Equal("00-0A-FF-7F", HexCodec.ToHexString(bytes, "-"));
		// ParseHex takes either case and pads a lone last digit as a low nibble.
		Assert.Equal(new byte[] { 0xAB, 0x0C }, HexCodec.ParseHex("abc"));
	}

	[Fact]
	public void IdeaCipherKnownAnswer()
	{
		// With a zero push password and nonce, the mixed key is the lock id followed by the
		// session id: here the published IDEA test key 0001 0002 ... 0008.
		byte[] key = Enumerable.Range(1, 8).SelectMany(i => new byte[] { 0, (byte)i }).ToArray();
		var cipher = new IdeaCipher();
		Assert.True(cipher.Initialize(key.Take(8).ToArray(), key.Skip(8).ToArray(), new byte[16], new byte[4]));

		byte[] plain = HexCodec.HexToBytes("0000000100020003");
		byte[] encrypted = new byte[8];
		cipher.DecryptBlocks(plain, encrypted, 8);
		Assert.Equal("11FBED2B01986DE5", HexCodec.ToHexString(encrypted));

		byte[] back = new byte[8];
		cipher.EncryptBlocks(encrypted, back, 8);
		Assert.Equal(plain, back);
	}
}
