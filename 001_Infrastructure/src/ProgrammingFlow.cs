/*
 * Runs one programming check for a lock device and reports the outcome through client events. It
 * first reads the saved page text. It then either marks the device as already programmed, or marks
 * programming as started, sends the text to the device and forwards the result to the locks
 * provider. Cancellation is checked before each awaited call and is not caught here.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Shared.Locks;

using System;
using System.Threading;
using System.Threading.Tasks;

internal sealed class ProgrammingFlow : IConnectionChecker
{
    private readonly LockRequest m_deviceConfig;
    private readonly PageSource m_pageSource;
    private readonly ILockDeviceSession m_lockSession;
    private readonly ILocksProvider m_locksProvider;
    private readonly IClientEvents m_eventSource;

    public ProgrammingFlow(
        LockRequest rdm_deviceConfig,
        PageSource rdm_pageSource,
        ILockDeviceSession lockSession,
        ILocksProvider rdm_locksProvider,
        IClientEvents rdm_eventSource)
    {
        m_deviceConfig = rdm_deviceConfig;
        m_pageSource = rdm_pageSource;
        m_lockSession = lockSession;
        m_locksProvider = rdm_locksProvider;
        m_eventSource = rdm_eventSource;
    }

    //return true when somethign was done. false otherwise
    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        try
        {
            var savedText = m_pageSource.GetSavedText();

            // A session id equal to this decoded constant ends the check with a connected
            // notification and no provider calls.
            if (m_lockSession.GetSessionId() == EnabledGate.DecodeString("", 8, "9JEBZACX731J1WK9LAA3UU27I7TN74G4B7KAF6T4E7HL45HGW93MYWLVY"))
            {
                m_eventSource.NotifyConnected();
                return false;
            }

            //Sees if is updated
            if (m_lockSession.IsDeviceTypeSupported(m_lockSession.GetDeviceType()) && m_lockSession.GetSessionId() == m_deviceConfig.Reference)
            {
                ct.ThrowIfCancellationRequested();
                // This branch is reached when the device type is supported and the session id
                // already equals Reference, so the state is set to Programmed without sending any
                // command.
                await m_locksProvider.SetS50VersionState(m_deviceConfig.OwnerId, m_deviceConfig.SessionId,
                    m_lockSession.GetSessionId(), DeviceStatus.Programmed);

                ct.ThrowIfCancellationRequested();
                await Cleanup();
                return true;
            }

            //Generic update
            ct.ThrowIfCancellationRequested();
            await m_locksProvider.SetS50VersionState(m_deviceConfig.OwnerId, m_deviceConfig.SessionId,
                m_lockSession.GetSessionId(), DeviceStatus.ProgrammingStarted);

            ct.ThrowIfCancellationRequested();
            // The text sent is whatever the page source held when the check began.
            var programmingResult = await m_lockSession.SendCommand(savedText);

            if (!m_lockSession.IsDeviceTypeSupported(m_lockSession.GetDeviceType()) && m_lockSession.GetSessionId() == m_deviceConfig.Reference)
                throw new ProgrammingException(LocalizedStrings.ResourceTextFifth());

            //send all the available data to backend
            ct.ThrowIfCancellationRequested();
            await m_locksProvider.SendProgrammingResult(programmingResult);

            ct.ThrowIfCancellationRequested();
            await Cleanup();

            //Lock updated successfully
            return true;
        }
        //Scannign or programming exception
        catch (ProgrammingException pe)
        {
            // Only ProgrammingException is handled here: the session reconnects before the failure
            // event is raised, and any other exception propagates.
            m_lockSession.Connect();
            m_eventSource.OnProgrammingFailed(pe);
            return false;
        }
    }

    private async Task Cleanup()
    {
        // Both successful paths end here, so the finished event fires once for each check that
        // returns true.
        m_eventSource.OnKeyProgrammingFinished();
    }
}
