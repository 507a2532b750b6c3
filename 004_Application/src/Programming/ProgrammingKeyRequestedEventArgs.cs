using System;

namespace JaldaTra.Application.Programming;

/// <summary>
/// Raised when the programming asks for the programming key to be connected.
/// </summary>
public class ProgrammingKeyRequestedEventArgs : EventArgs
{
}
