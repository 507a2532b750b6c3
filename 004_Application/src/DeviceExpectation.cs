/*
 * Holds an expected key type, connected device type and label, and gives them value semantics in
 * the manner of a C# record. Equality, hashing and printing all route through the virtual
 * GetRecordType and AppendFields, so a derived type that overrides them is compared and printed by
 * its own type and fields. Clone goes through the protected copy constructor, and Deconstruct
 * hands back the three properties in the same order as the first constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

/// <summary>Expected key type, connected device type and label of a device</summary>
public class DeviceExpectation : IEquatable<DeviceExpectation>
{
    /// <summary>Expected key type</summary>
    public KeyType ExpectedKeyType { get; init; }
    
    /// <summary>Type of the connected device</summary>
    public ConnectedDeviceType ConnectedDevice { get; init; }
    
    /// <summary>Expected label</summary>
    public string ExpectedLabel { get; init; }

    /// <summary>ExpectedKeyType, ConnectedDevice and ExpectedLabel constructor</summary>
    public DeviceExpectation(KeyType expectedKeyType, ConnectedDeviceType connectedDevice, string expectedLabel = default)
    {
        ExpectedKeyType = expectedKeyType;
        ConnectedDevice = connectedDevice;
        // An omitted label stays null, and two null labels count as equal in Equals.
        ExpectedLabel = expectedLabel;
    }

    // A lock session expects a device, not a key type (001's LockSession).
    public DeviceExpectation(ConnectedDeviceType connectedDevice, string expectedLabel = default) : this(default(KeyType), connectedDevice, expectedLabel)
    {
    }

    /// <summary>Type used to match instances in equality checks</summary>
    protected virtual Type GetRecordType() => typeof(DeviceExpectation);

    /// <inheritdoc/>
    public override bool Equals(object obj) => Equals(obj as DeviceExpectation);

    /// <inheritdoc/>
    public virtual bool Equals(DeviceExpectation other) => 
        other is not null && 
        GetRecordType() == other.GetRecordType() && 
        EqualityComparer<KeyType>.Default.Equals(ExpectedKeyType, other.ExpectedKeyType) &&
        EqualityComparer<ConnectedDeviceType>.Default.Equals(ConnectedDevice, other.ConnectedDevice) &&
        EqualityComparer<string>.Default.Equals(ExpectedLabel, other.ExpectedLabel);
    
    /// <summary>Copy constructor in inheritance hierarchy</summary>
    protected DeviceExpectation(DeviceExpectation original)
    {
        // Copies all three properties; a derived type must override Clone, or Clone returns a
        // plain DeviceExpectation.
        ExpectedKeyType = original.ExpectedKeyType;
        ConnectedDevice = original.ConnectedDevice;
        ExpectedLabel = original.ExpectedLabel;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("WrongDeviceTypeEventArgs");
        builder.Append(" { ");
        // The space before the closing brace is written only when AppendFields reports that it
        // added fields.
        if (AppendFields(builder))
            builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>Print or log list of values</summary>
    protected virtual bool AppendFields(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException when the stack is nearly exhausted, instead
        // of overflowing during deeply nested printing.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("ExpectedKeyType = "); builder.Append(ExpectedKeyType.ToString());
        builder.Append(", ConnectedDeviceType = "); builder.Append(ConnectedDevice.ToString());
        // A null label appends nothing, so the text ends right after the equals sign.
        builder.Append(", ExpectedLabel = "); builder.Append(ExpectedLabel);
        return true;
    }
    
    /// <inheritdoc/>
    public static bool operator !=(DeviceExpectation left, DeviceExpectation right) => !(left == right);

    /// <inheritdoc/>
    public static bool operator ==(DeviceExpectation left, DeviceExpectation right)
    {
        // A null left operand equals only a null right operand; otherwise identical references
        // match before the virtual Equals runs.
        if (left is null)
            return right is null;
        return ReferenceEquals(left, right) || left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Seeding with the record type keeps the hash consistent with Equals, which also requires
        // matching record types.
        int hashCode = EqualityComparer<Type>.Default.GetHashCode(GetRecordType());
        // Each step multiplies the running hash by the constant and adds the next field's hash,
        // wrapping on overflow under default unchecked arithmetic.
        hashCode = hashCode * -1521134295 + EqualityComparer<KeyType>.Default.GetHashCode(ExpectedKeyType);
        hashCode = hashCode * -1521134295 + EqualityComparer<ConnectedDeviceType>.Default.GetHashCode(ConnectedDevice);
        // A null label contributes zero here.
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ExpectedLabel);
        return hashCode;
    }

    /// <summary>Creates a copy of this instance</summary>
    public virtual DeviceExpectation Clone() => new DeviceExpectation(this);

    /// <summary>Deconstructor for easier data transfer</summary>
    public void Deconstruct(out KeyType expectedKeyType, out ConnectedDeviceType connectedDevice, out string expectedLabel)
    {
        expectedKeyType = ExpectedKeyType;
        connectedDevice = ConnectedDevice;
        expectedLabel = ExpectedLabel;
    }
}
