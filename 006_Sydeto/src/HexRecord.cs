using System;
using System.Linq;

/// <summary>
/// Record read from a hexadecimal string
/// </summary>
public class HexRecord : RecordBase{
	public SlotList Entries = new SlotList();

	/// <summary>
	/// Creates a new instance of the record
	/// </summary>
	/// <param name="p_sClassHex"></param>
	public HexRecord(String p_sClassHex){ SetLabel(p_sClassHex.ToUpper()); }
	
	/// <summary>
	/// Returns the kind of this record
	/// </summary>
	public override PortBase.PortKind GetKind()
	{
		return PortBase.PortKind.Value9;
	}
	
	/// <summary>
	/// Reads the values of this record from the hexadecimal string
	/// </summary>
	/// <param name="p_sX"></param>
	public override void SetLabel(string p_sX)
	{
		Int32 iReference, iValue, iElementCount;
		String sMerchantsList;
		Char cType;

		// Cleared first, so a string shorter than 178 characters leaves Value at 0 and nothing
		// else parsed.
		this.SetValue(0);
		if (p_sX.Length < 178)
			return;

		this.SetField76(System.Convert.ToInt32(p_sX.Substring(76, 2), 16));
		this.SetField78(System.Convert.ToInt32(p_sX.Substring(78, 2), 16));
		this.SetField80(System.Convert.ToInt32(p_sX.Substring(80, 2), 16));
		this.SetField82(System.Convert.ToInt32(p_sX.Substring(82, 8), 16));
		this.SetValue(System.Convert.ToInt32(p_sX.Substring(136, 8), 16));
		// Eight hex digits convert as signed 32-bit: "FFFFFFFF" gives -1, which stops parsing
		// after the first four fields.
		if (this.GetValue() == -1)
			return;

		this.SetField58(System.Convert.ToInt32(p_sX.Substring(58, 6), 16));
		if (this.GetExtendedFlag() != 0)
			this.SetExtendedField(System.Convert.ToInt32(p_sX.Substring(188, 4), 16));
		else
			this.SetExtendedField(0);

		this.SetField90(System.Convert.ToInt32(p_sX.Substring(90, 8), 16));
		this.SetField168(System.Convert.ToInt32(p_sX.Substring(168, 6), 16));
		this.SetField98(System.Convert.ToInt32(p_sX.Substring(98, 4), 16));
		this.SetMessageLength(System.Convert.ToInt32(p_sX.Substring(102, 4), 16));
		this.SetField106(System.Convert.ToInt32(p_sX.Substring(106, 4), 16));
		this.SetField110(System.Convert.ToInt32(p_sX.Substring(110, 4), 16));
		this.SetField114(System.Convert.ToInt32(p_sX.Substring(114, 2), 16));
		this.SetField118(System.Convert.ToInt32(p_sX.Substring(118, 4), 16));

		// Byte FF stands for type 'A'; any other byte is taken as a character code, e.g. "41" also
		// gives 'A'.
		if (p_sX.Substring(120, 2).CompareTo("FF") == 0)
			cType = 'A';
		else
			cType = System.Convert.ToChar(System.Convert.ToInt16(p_sX.Substring(120, 2), 16));
		this.SetTypeChar(cType);

		this.SetField126(System.Convert.ToInt32(p_sX.Substring(126, 2), 16));
		this.SetField128(System.Convert.ToInt32(p_sX.Substring(128, 4), 16));
		this.SetField132(System.Convert.ToInt32(p_sX.Substring(132, 4), 16));
		this.SetField144(System.Convert.ToInt32(p_sX.Substring(144, 4), 16));
		this.SetField148(System.Convert.ToInt16(p_sX.Substring(148, 4), 16));
		this.SetField152(System.Convert.ToInt32(p_sX.Substring(152, 4), 16));
		this.SetField156(System.Convert.ToInt32(p_sX.Substring(156, 2), 16));
		this.SetExtendedFlag(System.Convert.ToInt32(p_sX.Substring(158, 2), 16));
		this.SetField160(System.Convert.ToInt32(p_sX.Substring(160, 4), 16));
		this.SetField164(System.Convert.ToInt32(p_sX.Substring(164, 4), 16));

		// An element count of 711 or more selects the longer layout: MCC length at 208 and list at
		// 210, not 168 and 170.
		if (this.GetElementCount() >= 711)
			this.SetMCCLength(System.Convert.ToInt32(p_sX.Substring(208, 2), 16));
		else
			this.SetMCCLength(System.Convert.ToInt32(p_sX.Substring(168, 2), 16));

		this.SetIdentifier(p_sX.Substring(110, 16));
		// Attribute bit 8192 set marks the record read-only.
		this.SetWritable(!((this.GetAttributes() & 8192) == 8192));
		this.SetMode(ConfigMode.Value3);
		this.SetLocked(false);
		this.SetDeleted(false);
		this.SetBlocked(false);
		this.SetExtendedAttributes((this.GetAttributes() & 32) == 32);
		this.SetActive(true);
		this.SetChanged(false);
		this.SetUseCount(0);
		this.SetErrorCount(0);
		this.SetRetryCount(0);
		this.SetEventCount(0);

		if (this.GetElementCount() >= 711)
		{
			// Each list entry takes 10 hex characters, so a message length of 3 gives 218 + 30 =
			// 248.
			this.SetLength(218 + this.GetMessageLength() * 10);
			this.SetMerchantName(p_sX.Substring(0, this.GetMCCLength()));
			sMerchantsList = p_sX.Substring(210, this.GetMessageLength() * 10);
		}
		else
		{
			this.SetLength(178 + this.GetMessageLength() * 10);
			this.SetMerchantName(p_sX.Substring(0, this.GetMCCLength()));
			sMerchantsList = p_sX.Substring(170, this.GetMessageLength() * 10);
		}

		iElementCount = 0;
		while (iElementCount < this.GetMessageLength())
		{
			// Each entry is 6 hex digits of reference, then 4 of value: "00012A000F" gives (298,
			// 15).
			iReference = System.Convert.ToInt32(sMerchantsList.Substring(0, 6), 16);
			iValue = System.Convert.ToInt32(sMerchantsList.Substring(6, 4), 16);
			this.Entries.Add(new SlotPair(iReference, iValue));
			sMerchantsList = sMerchantsList.Substring(10);
			iElementCount++;
		}
	}

}
