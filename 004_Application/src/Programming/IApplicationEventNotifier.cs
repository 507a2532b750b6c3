using System;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The key fob and K5 key programming events that 002's KeyProgrammingEventHandler shows on the
/// wizard's done page, and the skip it sends back; implemented by 001's ApplicationEventNotifier.
/// </summary>
public interface IApplicationEventNotifier
{
    event EventHandler? ConnectionProblem;

    event EventHandler? UpdateProgress;

    event EventHandler<KeyProgrammingItem>? ProgrammingStarted;

    event EventHandler? ProgrammingFinished;

    event EventHandler<ProgrammingException>? ProgrammingFailed;

    event EventHandler? ProgrammingKeyConnected;

    event EventHandler<ProgrammingKeyRequestedEventArgs>? ProgrammingKeyRequested;

    event EventHandler? InvalidProgrammingKeyConnected;

    event EventHandler<KeyType>? EmptyKeyRequested;

    event EventHandler<(string label, KeyType keyType)>? NotEmptyKeyConnected;

    event EventHandler<(string label, KeyType keyType)>? KeyWithLabelRequested;

    event EventHandler<(string label, KeyType keyType)>? InvalidKeyConnectedInReprogramming;

    event EventHandler<(string label, KeyType keyType)>? WrongKeyConnected;

    event EventHandler<(string label, KeyType keyType)>? WrongKeyFobConnectedInProgramming;

    event EventHandler<KeyProgrammingItem>? RemoveKeyRequested;

    event EventHandler<ProgrammingRetryLoopEventArgs>? ProgrammingRetryLoopEnter;

    event EventHandler<(int batchNo, int version)>? OldKeyFobConnected;

    event EventHandler<(int batchNo, int version, int deviceType)>? OldK5KeyConnected;

    event EventHandler<DeviceExpectation>? WrongDeviceTypeConnected;

    /// <summary>
    /// Leaves the retry loop the programming is waiting in (the operator pressed skip).
    /// </summary>
    void SkipRetryLoop();
}
