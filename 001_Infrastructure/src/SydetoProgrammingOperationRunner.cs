using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal sealed class CompositeKeyFetcher : ProgrammingStep
{
    private PageSource pageSource;
    private readonly IHardPacketService keyStore;

    public CompositeKeyFetcher(
        KeyRecord keyContext,
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IClientEvents eventSource,
        PageSource pageSource) : base(keyContext, keyStore, appContext, eventSource)
    {
        this.pageSource = pageSource;
        this.keyStore = keyStore;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        if (!this.keyStore.IsPacketReady)
        {
            return;
        }

        if (string.IsNullOrEmpty(this.pageSource.GetInitialDataPayload()))
        {
            return;
        }

        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            await this.keyStore.ReadPacket(this.pageSource.GetInitialDataPayload() + this.pageSource.GetApplicationDataPayload());
        }
        catch (ProgrammingException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new ProgrammingException(ex.ToString());
        }
    }
}

internal sealed class PageIdFetcher : ProgrammingStep
{
    private AppSettings appSettings;
    private readonly IHardPacketService keyStore;

    public PageIdFetcher(
        KeyRecord keyContext,
        AppSettings appSettings,
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IClientEvents eventSource) : base(keyContext, keyStore, appContext, eventSource)
    {
        this.appSettings = appSettings;
        this.keyStore = keyStore;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        Guid pageId = this.appSettings.l8();
        string value = pageId.ToString().ToLower();
        value = value.Replace(EnabledGate.DecodeString("", 6, "KEI66G1BW00IM9S94674NF5U3M4XOTS7TYNDBM35M0030WZW0FLG3L4"), string.Empty);

        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            await this.keyStore.EncryptPacket(value);
        }
        catch (ProgrammingException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new ProgrammingException(ex.ToString());
        }
    }
}

public class KeyProgrammingResolver : ProgrammingStep
{
    private PageSource pageSource;
    private readonly KeyRecord keyContext;
    private readonly IHardPacketService keyStore;

    public KeyProgrammingResolver(
        KeyRecord keyContext,
        PageSource pageSource,
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IClientEvents eventSource) : base(keyContext, keyStore, appContext, eventSource)
    {
        this.pageSource = pageSource;
        this.keyContext = keyContext;
        this.keyStore = keyStore;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        if (this.keyContext.ProgrammingStatus == KeyProgrammingState.ClearingSuccessful)
        {
            return;
        }

        Guid? keyId = this.keyContext.LinkedId;
        if (!keyId.HasValue)
        {
            return;
        }

        cancellationToken.ThrowIfCancellationRequested();
        this.pageSource.SetApplicationDataPayload(await this.keyStore.ReadPacket(this.pageSource.GetKeyPackets().First()));
    }
}

internal sealed class KeyListFetcher : ProgrammingStep
{
    private PageSource pageSource;
    private readonly KeyRecord keyContext;
    private readonly IHardPacketService keyStore;

    public KeyListFetcher(
        KeyRecord keyContext,
        PageSource pageSource,
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IClientEvents eventSource) : base(keyContext, keyStore, appContext, eventSource)
    {
        this.pageSource = pageSource;
        this.keyContext = keyContext;
        this.keyStore = keyStore;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        if (this.keyContext.ProgrammingStatus == KeyProgrammingState.ClearingSuccessful)
        {
            return;
        }

        Guid? keyId = this.keyContext.LinkedId;
        if (!keyId.HasValue)
        {
            return;
        }

        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            await this.keyStore.SerializePackets(this.pageSource.GetKeyPackets());
        }
        catch (ProgrammingException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new ProgrammingException(ex.ToString());
        }
    }
}
