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

		this.SetPacketTypeId(System.Convert.ToInt32(p_sX.Substring(76, 2), 16));
		this.SetPacketVersion(System.Convert.ToInt32(p_sX.Substring(78, 2), 16));
		this.SetTaskCode(System.Convert.ToInt32(p_sX.Substring(80, 2), 16));
		this.SetTaskId(System.Convert.ToInt32(p_sX.Substring(82, 8), 16));
		this.SetValue(System.Convert.ToInt32(p_sX.Substring(136, 8), 16));
		// Eight hex digits convert as signed 32-bit: "FFFFFFFF" gives -1, which stops parsing
		// after the first four fields.
		if (this.GetValue() == -1)
			return;

		this.SetSecondaryId(System.Convert.ToInt32(p_sX.Substring(58, 6), 16));
		if (this.GetPacketTypeId() != 0)
			this.SetZoneNumber(System.Convert.ToInt32(p_sX.Substring(188, 4), 16));
		else
			this.SetZoneNumber(0);

		this.SetCounter(System.Convert.ToInt32(p_sX.Substring(90, 8), 16));
		this.SetField168(System.Convert.ToInt32(p_sX.Substring(168, 6), 16));
		this.SetBlacklistVersion(System.Convert.ToInt32(p_sX.Substring(98, 4), 16));
		this.SetMessageLength(System.Convert.ToInt32(p_sX.Substring(102, 4), 16));
		this.SetSoftwareVersion(System.Convert.ToInt32(p_sX.Substring(106, 4), 16));
		this.SetPcbVersion(System.Convert.ToInt32(p_sX.Substring(110, 4), 16));
		this.SetPcbRevision(System.Convert.ToInt32(p_sX.Substring(114, 2), 16));
		this.SetExtraValue(System.Convert.ToInt32(p_sX.Substring(118, 4), 16));

		// Byte FF stands for type 'A'; any other byte is taken as a character code, e.g. "41" also
		// gives 'A'.
		if (p_sX.Substring(120, 2).CompareTo("FF") == 0)
			cType = 'A';
		else
			cType = System.Convert.ToChar(System.Convert.ToInt16(p_sX.Substring(120, 2), 16));
		this.SetTypeChar(cType);

		this.SetStateCode(System.Convert.ToInt32(p_sX.Substring(126, 2), 16));
		this.SetProgrammingStatusCode(System.Convert.ToInt32(p_sX.Substring(128, 4), 16));
		this.SetDstVersion(System.Convert.ToInt32(p_sX.Substring(132, 4), 16));
		this.SetDataVersionHard(System.Convert.ToInt32(p_sX.Substring(144, 4), 16));
		this.SetAttributes(System.Convert.ToInt16(p_sX.Substring(148, 4), 16));
		this.SetDataVersionSoft(System.Convert.ToInt32(p_sX.Substring(152, 4), 16));
		this.SetHardAccessRightCount(System.Convert.ToInt32(p_sX.Substring(156, 2), 16));
		this.SetSoftAccessRightCount(System.Convert.ToInt32(p_sX.Substring(158, 2), 16));
		this.SetBlacklistedKeyCount(System.Convert.ToInt32(p_sX.Substring(160, 4), 16));
		this.SetBlacklistedTokenCount(System.Convert.ToInt32(p_sX.Substring(164, 4), 16));

		// A software version of 711 or more selects the longer layout: pair count at 208 and list
		// at 210, not 168 and 170.
		if (this.GetSoftwareVersion() >= 711)
			this.SetPairCount(System.Convert.ToInt32(p_sX.Substring(208, 2), 16));
		else
			this.SetPairCount(System.Convert.ToInt32(p_sX.Substring(168, 2), 16));

		this.SetReference(p_sX.Substring(110, 16));
		// Attribute bit 8192 set turns logging off.
		this.SetLoggingEnabled(!((this.GetAttributes() & 8192) == 8192));
		this.SetMode(ConfigMode.Value3);
		this.SetHasClock(false);
		this.SetDeleted(false);
		this.SetBlocked(false);
		this.SetExtendedAttributes((this.GetAttributes() & 32) == 32);
		this.SetAvailable(true);
		this.SetChanged(false);
		this.SetStatusFlags(0);
		this.SetUseCount(0);
		this.SetRetryCount(0);
		this.SetEventCount(0);

		if (this.GetSoftwareVersion() >= 711)
		{
			// Each list entry takes 10 hex characters, so a pair count of 3 gives 218 + 30 =
			// 248.
			this.SetLength(218 + this.GetPairCount() * 10);
			this.SetRawText(p_sX.Substring(0, this.GetLength()));
			sMerchantsList = p_sX.Substring(210, this.GetPairCount() * 10);
		}
		else
		{
			this.SetLength(178 + this.GetPairCount() * 10);
			this.SetRawText(p_sX.Substring(0, this.GetLength()));
			sMerchantsList = p_sX.Substring(170, this.GetPairCount() * 10);
		}

		iElementCount = 0;
		while (iElementCount < this.GetPairCount())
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
