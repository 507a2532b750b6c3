/*
 * Holds integer and string settings plus thirty-one boolean flags, and Run turns the bits of four
 * of those integers into flags. Each value is read and written through a pair of same-named
 * overloaded methods, with no checks on the value. Callers set Height, Depth, Offset and Stride,
 * through the full constructor or the setters, and then call Run. Until Run is called, Flag02 to
 * Flag31 keep whatever they held before, which is false on a new instance. Run overwrites those
 * thirty flags on every call, so a later setter change shows in the flags only after another Run.
 */
using System;

public class FlagRegister
{
	/// <summary>
	/// Width, Length, Capacity, Limit, Threshold, Title, Priority and Weight are stored and
	/// returned but never read by Run.
	/// </summary>
	private int width;
	private int height;
	private int depth;
	private int offset;
	private int stride;
	private int length;
	private int capacity;
	private int limit;
	private int threshold;
	private string label;
	private string title;
	private int priority;
	private int weight;
	/// <summary>
	/// flag01 is written only by its setter and by the full constructor, which clears it; Run
	/// leaves it unchanged.
	/// </summary>
	private bool flag01;
	private bool flag02;
	private bool flag03;
	private bool flag04;
	private bool flag05;
	private bool flag06;
	private bool flag07;
	private bool flag08;
	private bool flag09;
	private bool flag10;
	private bool flag11;
	private bool flag12;
	private bool flag13;
	private bool flag14;
	private bool flag15;
	private bool flag16;
	private bool flag17;
	private bool flag18;
	private bool flag19;
	private bool flag20;
	private bool flag21;
	private bool flag22;
	private bool flag23;
	private bool flag24;
	private bool flag25;
	private bool flag26;
	private bool flag27;
	private bool flag28;
	private bool flag29;
	private bool flag30;
	private bool flag31;

	[NonSerialized]
	internal string Memo;

	/// <summary>
	/// Stores each argument through its setter. Label is not taken from the arguments; it is set to
	/// a fixed sixteen-character string of zeros, and Flag01 is cleared. The derived flags are not
	/// computed here, so Run must still be called.
	/// </summary>
	public FlagRegister(int width, int height, int depth, int offset, int stride, int length, int capacity, int limit, int threshold, string title, int priority, int weight)
	{
		Width(width);
		Height(height);
		Depth(depth);
		Offset(offset);
		Stride(stride);
		Length(length);
		Capacity(capacity);
		Limit(limit);
		Threshold(threshold);
		Label("0000000000000000");
		Title(title);
		Priority(priority);
		Weight(weight);
		Flag01(false);
	}
	/// <summary>
	/// Leaves every field at its default: zero integers, null strings and false flags.
	/// </summary>
	public FlagRegister()
	{
	}
	/// <summary>
	/// Each getter and setter pair is an overload on one name, and the setters store any value
	/// unchanged, including negative numbers.
	/// </summary>
	public int Width()
	{
		return width;
	}

	public void Width(int value)
	{
		width = value;
	}

	public int Height()
	{
		return height;
	}

	public void Height(int value)
	{
		height = value;
	}

	public int Depth()
	{
		return depth;
	}

	public void Depth(int value)
	{
		depth = value;
	}

	public int Offset()
	{
		return offset;
	}

	public void Offset(int value)
	{
		offset = value;
	}

	public int Stride()
	{
		return stride;
	}

	public void Stride(int value)
	{
		stride = value;
	}

	public int Length()
	{
		return length;
	}

	public void Length(int value)
	{
		length = value;
	}

	public int Capacity()
	{
		return capacity;
	}

	public void Capacity(int value)
	{
		capacity = value;
	}

	public int Limit()
	{
		return limit;
	}

	public void Limit(int value)
	{
		limit = value;
	}

	public int Threshold()
	{
		return threshold;
	}

	public void Threshold(int value)
	{
		threshold = value;
	}

	public string Label()
	{
		return label;
	}

	public void Label(string value)
	{
		label = value;
	}

	public string Title()
	{
		return title;
	}

	public void Title(string value)
	{
		title = value;
	}

	public int Priority()
	{
		return priority;
	}

	public void Priority(int value)
	{
		priority = value;
	}

	public int Weight()
	{
		return weight;
	}

	public void Weight(int value)
	{
		weight = value;
	}

	public bool Flag01()
	{
		return flag01;
	}

	public void Flag01(bool value)
	{
		flag01 = value;
	}
	public bool Flag02()
	{
		return flag02;
	}

	public void Flag02(bool value)
	{
		flag02 = value;
	}

	public bool Flag03()
	{
		return flag03;
	}

	public void Flag03(bool value)
	{
		flag03 = value;
	}

	public bool Flag04()
	{
		return flag04;
	}

	public void Flag04(bool value)
	{
		flag04 = value;
	}

	public bool Flag05()
	{
		return flag05;
	}

	public void Flag05(bool value)
	{
		flag05 = value;
	}

	public bool Flag06()
	{
		return flag06;
	}

	public void Flag06(bool value)
	{
		flag06 = value;
	}

	public bool Flag07()
	{
		return flag07;
	}

	public void Flag07(bool value)
	{
		flag07 = value;
	}

	public bool Flag08()
	{
		return flag08;
	}

	public void Flag08(bool value)
	{
		flag08 = value;
	}

	public bool Flag09()
	{
		return flag09;
	}

	public void Flag09(bool value)
	{
		flag09 = value;
	}

	public bool Flag10()
	{
		return flag10;
	}

	public void Flag10(bool value)
	{
		flag10 = value;
	}

	public bool Flag11()
	{
		return flag11;
	}

	public void Flag11(bool value)
	{
		flag11 = value;
	}

	public bool Flag12()
	{
		return flag12;
	}

	public void Flag12(bool value)
	{
		flag12 = value;
	}

	public bool Flag13()
	{
		return flag13;
	}

	public void Flag13(bool value)
	{
		flag13 = value;
	}

	public bool Flag14()
	{
		return flag14;
	}

	public void Flag14(bool value)
	{
		flag14 = value;
	}

	public bool Flag15()
	{
		return flag15;
	}

	public void Flag15(bool value)
	{
		flag15 = value;
	}

	public bool Flag16()
	{
		return flag16;
	}

	public void Flag16(bool value)
	{
		flag16 = value;
	}

	public bool Flag17()
	{
		return flag17;
	}

	public void Flag17(bool value)
	{
		flag17 = value;
	}

	public bool Flag18()
	{
		return flag18;
	}

	public void Flag18(bool value)
	{
		flag18 = value;
	}

	public bool Flag19()
	{
		return flag19;
	}

	public void Flag19(bool value)
	{
		flag19 = value;
	}

	public bool Flag20()
	{
		return flag20;
	}

	public void Flag20(bool value)
	{
		flag20 = value;
	}

	public bool Flag21()
	{
		return flag21;
	}

	public void Flag21(bool value)
	{
		flag21 = value;
	}

	public bool Flag22()
	{
		return flag22;
	}

	public void Flag22(bool value)
	{
		flag22 = value;
	}

	public bool Flag23()
	{
		return flag23;
	}

	public void Flag23(bool value)
	{
		flag23 = value;
	}

	public bool Flag24()
	{
		return flag24;
	}

	public void Flag24(bool value)
	{
		flag24 = value;
	}

	public bool Flag25()
	{
		return flag25;
	}

	public void Flag25(bool value)
	{
		flag25 = value;
	}

	public bool Flag26()
	{
		return flag26;
	}

	public void Flag26(bool value)
	{
		flag26 = value;
	}

	public bool Flag27()
	{
		return flag27;
	}

	public void Flag27(bool value)
	{
		flag27 = value;
	}

	public bool Flag28()
	{
		return flag28;
	}

	public void Flag28(bool value)
	{
		flag28 = value;
	}

	public bool Flag29()
	{
		return flag29;
	}

	public void Flag29(bool value)
	{
		flag29 = value;
	}

	public bool Flag30()
	{
		return flag30;
	}

	public void Flag30(bool value)
	{
		flag30 = value;
	}

	public bool Flag31()
	{
		return flag31;
	}

	public void Flag31(bool value)
	{
		flag31 = value;
	}

	/// <summary>
	/// Recomputes Flag02 to Flag31 from the low bits of Height, Depth, Offset and Stride. Bits
	/// above those tested are ignored, so Height 256 gives the same flags as Height 0.
	/// </summary>
	public void Run()
	{
		// Height bits 0 to 7 go to Flag02 to Flag09 in order. For Height 5 (binary 101), Flag02
		// and Flag04 are true and the rest false; a negative Height such as -1 has all these bits
		// set.
		Flag02((Height() & 1) == 1);
		Flag03((Height() & 2) == 2);
		Flag04((Height() & 4) == 4);
		Flag05((Height() & 8) == 8);
		Flag06((Height() & 16) == 16);
		Flag07((Height() & 32) == 32);
		Flag08((Height() & 64) == 64);
		Flag09((Height() & 128) == 128);
		// Depth bits 0 to 5 go to Flag10 to Flag15 in order.
		Flag10((Depth() & 1) == 1);
		Flag11((Depth() & 2) == 2);
		Flag12((Depth() & 4) == 4);
		Flag13((Depth() & 8) == 8);
		Flag14((Depth() & 16) == 16);
		Flag15((Depth() & 32) == 32);
		// Offset bits are not mapped in flag order: bits 0 to 2 give Flag16 to Flag18, bit 3 gives
		// Flag22, bits 4 and 5 give Flag20 and Flag21, and bit 6 gives Flag23.
		Flag16((Offset() & 1) == 1);
		Flag17((Offset() & 2) == 2);
		Flag18((Offset() & 4) == 4);
		Flag22((Offset() & 8) == 8);
		Flag20((Offset() & 16) == 16);
		Flag21((Offset() & 32) == 32);
		Flag23((Offset() & 64) == 64);
		// This must follow the lines above because it reads the Flag22 and Flag23 values just
		// written. Flag19 is true when Offset has bit 3 or bit 6 set, for example Offset 8 or 64,
		// and false for Offset 48.
		Flag19(Flag22() | Flag23());
		// Stride bits 0 to 5 go to Flag24 to Flag29 in order.
		Flag24((Stride() & 1) == 1);
		Flag25((Stride() & 2) == 2);
		Flag26((Stride() & 4) == 4);
		Flag27((Stride() & 8) == 8);
		Flag28((Stride() & 16) == 16);
		Flag29((Stride() & 32) == 32);
		// Flag30 is cleared on every run, whatever the inputs.
		Flag30(false);
		// The low four bits of Stride equal 12 only when bits 2 and 3 are set and bits 0 and 1 are
		// clear. Stride 12 or 28 clears Flag31 and returns early, while Stride 13 or 8 falls
		// through and sets it.
		if ((Stride() & 0xF) == 12)
		{
			Flag31(false);
			return;
		}
		Flag31(true);
	}
}
