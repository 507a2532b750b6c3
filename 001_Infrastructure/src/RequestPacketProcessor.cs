/*
 * Runs one programming pass for a lock, found by serial number, over its device session. The time
 * zone DST packet, the blocklist packet and the current time zone name are fetched together into a
 * PageSource. A DST step and then a blocklist step run, and each reports its outcome through the
 * client events. An application-data payload is then sent, and the session's response is read and
 * forwarded. Cancellation is checked between stages, and each stage catches its own failures so
 * that later stages can still run.
 */
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.TimeZones;
using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Application.Programming;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

#nullable disable
public sealed class RequestPacketProcessor : IPageService
{
  private readonly ITimeZoneProvider dataService;
  private readonly ITimeZonesProvider timeZonesProvider;
  private readonly IBlocklistsProvider blocklistsProvider;
  private readonly ILocksProvider locksProvider;
  private readonly ILockRepository profileStore;
  private readonly IProgrammingErrorClassifier packetFactory;
  private readonly ILockDeviceSession lockSession;
  private readonly Formatter formatter;
  private readonly IClientEvents eventSource;

  public RequestPacketProcessor(
    ITimeZoneProvider dataService,
    ITimeZonesProvider timeZonesProvider,
    IBlocklistsProvider blocklistsProvider,
    ILocksProvider locksProvider,
    ILockRepository profileStore,
    IProgrammingErrorClassifier packetFactory,
    ILockDeviceSession lockSession,
    Formatter formatter,
    IClientEvents eventSource)
  {
    this.dataService = dataService;
    this.timeZonesProvider = timeZonesProvider;
    this.blocklistsProvider = blocklistsProvider;
    this.locksProvider = locksProvider;
    this.profileStore = profileStore;
    this.packetFactory = packetFactory;
    this.lockSession = lockSession;
    this.formatter = formatter;
    this.eventSource = eventSource;
  }

  private async Task SendProgrammingResultAsync()
  {
    try
    {
      // Only cancellation and ProgrammingException are swallowed, so either one still lets the
      // caller reach Connect().
      string password = await this.lockSession.ReadResponse();
      // The session response goes to the provider unchanged. If ReadResponse throws one of the
      // caught exceptions, this call is skipped.
      await this.locksProvider.SendProgrammingResult(password);
    }
    catch (OperationCanceledException ex)
    {
    }
    catch (ProgrammingException ex)
    {
    }
  }

  private async Task<PageSource> BuildPageSourceAsync(string key, ILockDeviceSession context)
  {
    // All three requests start before any await, so they run at the same time. If one of them
    // fails, the exception from WhenAll is not caught anywhere in this class and ends
    // ProcessRequestAsync.
    Task<GetTimeZoneDstPacketResponseDto> timeZonePacketTask = this.timeZonesProvider.GetTimeZoneDstPacket(key);
    Task<BlocklistPacketDto> blocklistPacketTask = this.blocklistsProvider.GetBlocklistPacket(context.AttemptCount);
    Task<string> passwordTask = this.dataService.GetCurrentTimeZoneName();
    await Task.WhenAll(new List<Task>() { timeZonePacketTask, blocklistPacketTask, passwordTask });
    PageSource pageSource = new PageSource();
    // The tasks have already finished here, so each await just reads a result, and awaiting the
    // same task twice is harmless.
    pageSource.SetTimeZonePacket((await timeZonePacketTask).Packet);
    pageSource.SetTimeZoneVersion((await timeZonePacketTask).Version);
    pageSource.SetBlocklistFullPacket((await blocklistPacketTask).FullPacket);
    pageSource.SetFetchedBlocklistVersion((await blocklistPacketTask).Version);
    pageSource.SetBlocklistIncrementPacket((await blocklistPacketTask).IncrementPacket);
    // The current time zone name is stored through SetPassword.
    pageSource.SetPassword(await passwordTask);
    return pageSource;
  }

  private async Task<bool> CheckQuotaAsync(ILockDeviceSession context, PageSource quota, CancellationToken cancellationToken)
  {
    // Returns false without reporting when ErrorCount is at or above d(), so a skipped step never sets
    // the change flag.
    if (context.ErrorCount >= quota.BlocklistVersionOrZero())
      return false;
    try
    {
      // A true result reports success and false reports failure. A ProgrammingException also
      // reports failure, while cancellation reports nothing. In all three cases the method still
      // returns true.
      if (await new PageFetcher(quota, context, this.packetFactory).CheckAsync(cancellationToken))
        this.eventSource.OnBlocklistReceived(context, BlocklistProgrammingState.ProgrammingSucceeded);
      else
        this.eventSource.OnBlocklistReceived(context, BlocklistProgrammingState.ProgrammingFailed);
    }
    catch (OperationCanceledException ex)
    {
    }
    catch (ProgrammingException ex)
    {
      this.eventSource.OnBlocklistReceived(context, BlocklistProgrammingState.ProgrammingFailed);
    }
    // True means the step was attempted, whatever its outcome. For example, ErrorCount 3 against
    // version 5 runs the step, but ErrorCount 5 does not.
    return true;
  }

  private async Task<bool> ValidateQuotaAsync(ILockDeviceSession context, PageSource quota, CancellationToken cancellationToken)
  {
    // This mirrors CheckQuotaAsync, comparing TimeoutSeconds with the time zone version. For
    // example, 2 against 4 runs the DST step, while 4 against 4 skips it and returns false.
    if (context.TimeoutSeconds >= quota.GetTimeZoneVersion())
      return false;
    try
    {
      if (await new PageKeyFetcher(quota, context, this.packetFactory).CheckAsync(cancellationToken))
        this.eventSource.OnDstReceived(context, BlocklistProgrammingState.ProgrammingSucceeded);
      else
        this.eventSource.OnDstReceived(context, BlocklistProgrammingState.ProgrammingFailed);
    }
    catch (OperationCanceledException ex)
    {
    }
    catch (ProgrammingException ex)
    {
      this.eventSource.OnDstReceived(context, BlocklistProgrammingState.ProgrammingFailed);
    }
    return true;
  }

  private async Task NotifyOwnerAsync(ILockDeviceSession context, PageSource packet)
  {
    // A null payload is reported as ServerError and nothing is sent. Any exception from
    // SendCommand, cancellation included, is reported as LockProgrammingError. Neither case
    // changes the flag in ProcessRequestAsync.
    if (packet.GetApplicationDataPayload() != null)
    {
      try
      {
        await context.SendCommand(packet.GetApplicationDataPayload());
      }
      catch (Exception ex)
      {
        this.eventSource.OnTimePacketNotReceived(TimePacketFailureCode.LockProgrammingError);
      }
    }
    else
      this.eventSource.OnTimePacketNotReceived(TimePacketFailureCode.ServerError);
  }

  public async Task ProcessRequestAsync(string serialNumber, ILockDeviceSession context, CancellationToken cancellationToken)
  {
    // When h() returns true, the request ends before any lookup.
    if (this.formatter.h())
      return;
    // The lookup runs before IsBusy is checked, so it happens even for a session that is then
    // rejected.
    LockedDevice programmingDto = await this.profileStore.GetLockBySerialNumber(serialNumber);
    // A missing programming record or a false IsBusy() ends the request before anything is fetched or
    // sent.
    if (programmingDto == null || !context.IsBusy())
      return;
    if (cancellationToken.IsCancellationRequested)
      return;
    PageSource pageSource = await this.BuildPageSourceAsync(programmingDto.TimeZoneId, context);
    if (cancellationToken.IsCancellationRequested)
      return;
    bool flag = false;
    // Because the await sits on the right of |=, both steps always run, DST first. The flag
    // becomes true if either step returns true.
    flag |= await this.ValidateQuotaAsync(context, pageSource, cancellationToken);
    if (cancellationToken.IsCancellationRequested)
      return;
    flag |= await this.CheckQuotaAsync(context, pageSource, cancellationToken);
    if (cancellationToken.IsCancellationRequested)
      return;
    // The payload is sent whether or not either step ran.
    await this.NotifyOwnerAsync(context, pageSource);
    if (cancellationToken.IsCancellationRequested)
      return;
    await this.SendProgrammingResultAsync();
    // Connect() runs only after the result is sent, so a cancellation earlier in the request skips it
    // even when a step changed something.
    if (flag)
      context.Connect();
  }
}
