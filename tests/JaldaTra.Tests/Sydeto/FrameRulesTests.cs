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

	[Fact]
	public void EcdhPublicKeysGiveBothSidesTheSameSecret()
	{
		// Private keys are unsigned, also when the top bit of the first byte is set.
		string a = "81" + new string('1', 62), b = "F0" + new string('2', 62);
		Assert.Equal(EcdhHelper.ComputeSharedSecret(a, EcdhHelper.EncodePublicKey(b, true)), EcdhHelper.ComputeSharedSecret(b, EcdhHelper.EncodePublicKey(a, false)));
		Assert.Equal(EcdhHelper.EncodePublicKey(a, false), HexCodec.ToHexString(EcdhHelper.DerivePublicKey(HexCodec.HexToBytes(a))));
	}

	[Theory]
	[InlineData("00000000", "2007-01-01T00:00:00")]
	[InlineData("00000E10", "2007-01-01T01:00:00")]
	[InlineData("FFFFFFFF", "2006-12-31T23:59:59")]
	public void TimestampsCountSecondsFrom2007(string hex, string expected)
	{
		var time = System.DateTime.Parse(expected, System.Globalization.CultureInfo.InvariantCulture);
		Assert.Equal(time, EventSourceBase.HexToDateTime(hex));
		if (time > new System.DateTime(2007, 1, 1))
		{
			Assert.Equal(hex.ToLowerInvariant(), EventSourceBase.FormatTimestamp(time));
		}
	}

	[Fact]
	public void RecordHeaderBits()
	{
		bool hasM1 = false, hasM2 = false;
		int m1 = 0, m2 = 0, type = 0;
		// First byte: bit 7 M2, bit 6 M1, low six bits the type; second byte: M2 and M1 nibbles.
		Assert.Equal("T:0x1 M1:3 M2:2", HexCodec.ParseHeader("C123", ref hasM1, ref m1, ref hasM2, ref m2, ref type));
		Assert.Equal((true, 3, true, 2, 1), (hasM1, m1, hasM2, m2, type));
		Assert.Equal("T:0x3f  ", HexCodec.DescribeCode("3F00"));
	}

	[Fact]
	public void IdeaFramesEncryptOnlyTheBlocksOfListedCodes()
	{
		var cipher = new IdeaCipher();
		cipher.Initialize(new byte[8], new byte[8], Enumerable.Range(1, 16).Select(i => (byte)i).ToArray(), new byte[] { 9, 8, 7, 6 });
		// Six header characters with the code at 4-5, whole 8-byte blocks, and a four-character tail.
		string frame = "0A1B05" + "0011223344556677" + "8899AABBCCDDEEFF" + "CAFE";

		string sent = cipher.NormalizeKey(frame);
		Assert.Equal("0A1B05", sent.Substring(0, 6));
		Assert.Equal("CAFE", sent.Substring(sent.Length - 4));
		Assert.NotEqual(frame, sent);

		// The reply path strips STX/ETX, decrypts the blocks and frames the result again.
		Assert.Equal("\u0002" + "0A1B05" + frame.Substring(6, 32).ToLowerInvariant() + "CAFE\u0003", cipher.WrapKey("\u0002" + sent + "\u0003", 90));
		// Code 0x04 is not a ciphered code, so the frame passes unchanged.
		Assert.Equal("0A1B04" + "0011223344556677CAFE", cipher.NormalizeKey("0A1B04" + "0011223344556677CAFE"));
	}
}
