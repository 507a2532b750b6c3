/*
 * Builds framed hex command packets for a device and sends them, checks the CRC of incoming log
 * packets, pushes text line by line, and turns error codes into text. SendFrame is the common path
 * for the sending methods. It builds one frame from a length field, the command, fixed bytes, a
 * UTC timestamp, a sequence counter and the payload, adds a CRC16 and the framing characters, and
 * hands it to SendCommandWithRetry. State shared across calls includes the expectedCount sequence
 * counter, the disposed field that holds the last error code, isStopping, and the receiveQueue
 * object used as a lock.
 */
using System;
using System.IO;
using System.Resources;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable
{
    /// <summary>
    /// Admin-fobekomento
    /// </summary>
    /// <returns>Paketin sisältö</returns>
    public ValueErrorScope<string> SendAddressedCommand(int avain, int fobianNumero, int adminMoodi, int adminKomento)
    {

        ValueErrorScope<string> meneva = new ValueErrorScope<string>();

        // The lookup runs before the sign check, so codec is queried even when no frame will be
        // sent.
        int adminFobeId = codec.CountTagsByTag(fobianNumero);

        // Only a positive number sends a frame. Otherwise error 999 is reported, and avain picks
        // the text: 21 gives "Ei avainta" and any other value gives "Ei adminFobia".
        if (fobianNumero > 0)
        {

            // The payload is 20 hex characters (10 bytes): mode as X2, id as X8, number as X8 and
            // command as X2. For example, mode 1 and command 5 give a payload that starts with
            // "01" and ends with "05".
            meneva = SendFrame(this, "0E", adminMoodi.ToString("X2")
                    + adminFobeId.ToString("X8")
                    + fobianNumero.ToString("X8")
                    + adminKomento.ToString("X2"), 1);

        }
        else if (avain != 21)
        {

            meneva.Error.Report(999, "Ei adminFobia");

        }
        else
        {

            meneva.Error.Report(999, "Ei avainta");

        }

        return meneva;

    }

    /// <summary>
    /// DecodeWord and EncodeWord are thin pass-throughs to codec's two lookups. EncodeWord uses the
    /// same lookup SendAddressedCommand uses for the id.
    /// </summary>
    public int DecodeWord(int arvo)
    {

        return codec.CountTagsByName(arvo);

    }

    public int EncodeWord(int arvo)
    {

        return codec.CountTagsByTag(arvo);

    }

    public ValueErrorScope<string> QueryRecord(int avain, int pereParkki, int pyynto)
    {
        ValueErrorScope<string> palautus = new ValueErrorScope<string>();
        // Unlike SendAddressedCommand, this goes through GetConfig() instead of codec, and chains
        // both lookups: avain to sekv, then sekv to the counter.
        int sekv = GetConfig().CountTagsByTag(avain);

        int joranValiLaskuri = GetConfig().CountTagsByName(sekv);

        // Only the derived counter decides whether to send; avain only chooses which 999 message
        // is reported.
        if (joranValiLaskuri > 0)
        {

            palautus = SendFrame(this, "0E", pereParkki.ToString("X2")
                    + sekv.ToString("X8")
                    + joranValiLaskuri.ToString("X8")
                    + pyynto.ToString("X2"), 1);

        }
        else if (avain != 21)
        {

            palautus.Error.Report(999, "Ei adminFobia");

        }
        else
        {

            palautus.Error.Report(999, "Ei avainta");

        }

        return palautus;

    }

    public ValueErrorScope<bool> OpenPort()
    {
        ValueErrorScope<bool> meneva = new ValueErrorScope<bool>();
        ValueErrorScope<string> vastaus = new ValueErrorScope<string>();
        String virhe = "";

        try
        {

            // When the port is closed, no frame is sent: polling is switched off and the result is
            // false with no error.
            if (port.IsOpen)
            {

                Pause(300);

                // Command "10" with an empty payload, so the length field is 15.
                vastaus = SendFrame(this, "10", "", 10);

                if (vastaus.HasError())
                {

                    meneva.Error.Report(vastaus.Error.Code, vastaus.Error.Message);

                }
                else
                {

                    meneva.Value = true;
                    // isStopping is set only after a reply with no error.
                    isStopping = true;

                }

            }
            else
            {

                SetPolling(false);
                meneva.Value = false;

            }
        }
        catch (IOException ioe)
        {

            // IOException and AdapterException are both reported as code -1 with the full
            // exception text. Any other exception passes through to the caller.
            virhe = ioe.ToString();
            meneva.Error.Report(-1, virhe);

        }
        catch (AdapterException loe)
        {

            virhe = loe.ToString();
            meneva.Error.Report(-1, virhe);

        }

        return meneva;
    }

    public ValueErrorScope<string> ParsePacket(string paketti)
    {
        ValueErrorScope<string> palautus = new ValueErrorScope<string>();
        byte[] dataArray = null;
        byte[] cRC16Data = new byte[2];
        string str = null;

        try
        {

            // A closed port gives error 313 with no parsing. An open port with a text of 60
            // characters or fewer reports nothing and leaves Value unset.
            if (!IsPortOpen())
            {

                palautus.Error.Report(313, DeviceFrameArgs.GetErrorMessage(313));

            }
            else if (paketti.Length > 60)
            {

                palautus.Value = paketti;
                // The CRC is computed over the parsed bytes minus the last two, which hold the
                // received CRC.
                dataArray = HexCodec.ParseHex(palautus.Value);

                //Luodaan CRC ja sijoitetaan taulukkoon
                HexCodec.WriteInt64((long)Crc16.ComputeCrc16(dataArray, 0, dataArray.Length - 2), cRC16Data, 0, 2);

                //Verrataan paketin CRC16 laskettuun CRC16
                if (dataArray[dataArray.Length - 2] == cRC16Data[1])
                {

                    // The packet's second-to-last byte is checked against cRC16Data[1] and its
                    // last byte against cRC16Data[0]. This is the same order SendFrame uses to
                    // append its CRC.
                    if (dataArray[dataArray.Length - 1] == cRC16Data[0])
                    {

                        str = palautus.Value;

                        // When the length modulo 16 is 4, eight F characters are inserted at
                        // character 48. For example, a 68-character packet becomes 76 characters.
                        // The CRC bytes are kept at the end.
                        if (palautus.Value.Length % 16 == 4)
                        {

                            str = palautus.Value.Substring(0, 48) + "FFFFFFFF" + palautus.Value.Substring(48, palautus.Value.Length - 48);

                        }

                        palautus.Value = str;

                    }
                    //Muussa heitetään viesti
                    else
                    {

                        palautus.Error.Report(314, string.Format("Virhe Lokipaketin CRC:ssä, paketissa {0}{1}, itse laskin {2}{3}",
                                Convert.ToString(dataArray[dataArray.Length - 2], 16),
                                Convert.ToString(dataArray[dataArray.Length - 1], 16),
                                Convert.ToString(cRC16Data[1], 16),
                                Convert.ToString(cRC16Data[0], 16)));

                    }

                }
                else
                {

                    palautus.Error.Report(314, string.Format("Virhe Lokipaketin CRC:ssä, paketissa {0}{1}, itse laskin {2}{3}",
                            Convert.ToString(dataArray[dataArray.Length - 2], 16),
                            Convert.ToString(dataArray[dataArray.Length - 1], 16),
                            Convert.ToString(cRC16Data[1], 16),
                            Convert.ToString(cRC16Data[0], 16)));

                }

            }

        }
        catch (Exception js)
        {

            // Any exception inside the try, including a null packet on an open port, is reported
            // here rather than thrown.
            palautus.Error.ReportException(js);

        }


        return palautus;
    }

    public ValueErrorScope<string> SendWithRetry(string komento, string sisalto, int komennonTavoitteisuus)
    {

        ValueErrorScope<string> palautus = new ValueErrorScope<string>();
        DisposableResource vKomPortLocal = receiveQueue;
        bool lockTaken = false;

        try
        {

            // The lock on receiveQueue is held for the whole exchange, including all the sleeps.
            // The finally block releases it only if it was actually taken.
            Monitor.Enter(vKomPortLocal, ref lockTaken);

            if (StateChanged != null)
            {

                EventSourceBase.MessageHandler tilaKasittelija = StateChanged;
                string toiminto;

                // The comparison is case-sensitive, and komento is not lowercased here. Only an
                // exact "2f" counts as programming.
                if (komento.Substring(0, 2) == "2f")
                {

                    toiminto = "Ohjelmointi";

                }
                else
                {

                    toiminto = "Lokinhaku";

                }

                string lukolle = " Lukolle ";
                // The first 6 payload characters are read as a hex lock number; for example,
                // "00010a" gives 266. Payloads shorter than 6 characters, or commands shorter than
                // 2, throw before anything is sent.
                int lukko = Convert.ToInt32(sisalto.Substring(0, 6), 16);
                tilaKasittelija.Invoke(toiminto + lukolle + lukko.ToString());

            }

            Thread.Sleep(1000);

            //Lähetetään paketti ja haetaan vastaus.
            palautus = SendFrame(this, komento, sisalto, komennonTavoitteisuus);

            // The frame's error code is stored in the disposed field, which the loop below reads.
            disposed = palautus.Error.Code;

            int timeOutcount = 0;

            // Nothing in the loop changes disposed, so with code 226 it sleeps 40 times at 1000 ms
            // (about 40 s); with any other code it ends at once.
            while (timeOutcount < 40)
            {

                if (disposed == 226)
                {

                    Thread.Sleep(1000);

                }

                timeOutcount = timeOutcount + 1;

            }

            // Report runs in every case with the stored code and its ErrorText, success included.
            palautus.Error.Report(disposed, ErrorText(disposed));

            Thread.Sleep(3000);

        }
        finally
        {

            if (lockTaken)
            {

                Monitor.Exit(vKomPortLocal);

            }

        }

        return palautus;

    }

    public ValueErrorScope<string> SendText(string teksti, ref int jaljella)
    {

        // Carriage returns are dropped before splitting on LF. A trailing newline leaves an empty
        // last line, which is still sent.
        string[] paketti = teksti.Replace("\r", "").Split('\n');

        ValueErrorScope<string> palautus = SendLineBatch(paketti, ref jaljella);

        return palautus;

    }

    public ValueErrorScope<string> SendLineBatch(string[] rivit, ref int jaljella)
    {

        int loopCounter = 0;
        ValueErrorScope<string> palautus = new ValueErrorScope<string>();
        int sendCounter = 0;

        // A closed port returns error 307 before jaljella is touched.
        if (!IsPortOpen())
        {

            palautus.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
            return palautus;

        }

        for (loopCounter = 0; loopCounter <= rivit.Length - 1; loopCounter++)
        {

            // jaljella drops before the send, so a line that fails both tries has already been
            // counted.
            jaljella = jaljella - 1;
            sendCounter = sendCounter + 1;

            if (Loaded != null)
            {

                // Loaded receives the 1-based number of the line about to be sent.
                Loaded.Invoke(sendCounter.ToString());

            }

            palautus = SendFrame(this, "13", rivit[loopCounter], 25);

            if (palautus.HasError())
            {

                //Yritetään kerran uudelleen
                palautus = SendFrame(this, "13", rivit[loopCounter], 25);

                if (palautus.HasError())
                {

                    // After two failures the batch stops and the later lines are not sent.
                    return palautus;

                }

            }

        }

        // Resends the first 28 characters of the last line. A shorter last line is resent whole.
        palautus = SendFrame(this, "13", rivit[loopCounter - 1].Substring(0, Math.Min(28, rivit[loopCounter - 1].Length)), 25);

        return palautus;

    }

    /// <summary>
    /// With an empty rivit the loop never runs, and the final resend below indexes -1 and throws.
    /// </summary>
    public ValueErrorScope<string> SendFrame(object lahettaja, string komento, string sisalto, int tavoitteisuus)
    {
        string paketti = "";
        string command1 = "00";
        string command2 = "ef";
        string lahetysTimestamp = EventSourceBase.FormatTimestamp(DateTime.UtcNow);
        // The counter is incremented on every frame built and is also passed to
        // SendCommandWithRetry.
        int lahetysNumero = expectedCount + 1;
        expectedCount = lahetysNumero;
        string paketinLuku = lahetysNumero.ToString("X8").Trim();
        string findFirstDigitBefore = null;

        komento = komento.ToLower();
        sisalto = sisalto.ToLower();

        //Tehdään tyhjä taulukko paketin CRC tiedoille.
        byte[] CRCByte = new byte[3];

        // The length is 15 plus the payload's byte count; for example, a 20-character payload
        // gives 25, written as "0019". An odd payload length gives text like "16.5", which
        // Convert.ToUInt32 cannot parse, so it throws.
        double vYsMittatiedot = 15 + sisalto.Length / 2.0;

        findFirstDigitBefore = vYsMittatiedot.ToString();

        uint pakettiMittaus = (Convert.ToUInt32(findFirstDigitBefore));

        findFirstDigitBefore = (pakettiMittaus).ToString("X4").Trim();
        findFirstDigitBefore = findFirstDigitBefore.ToLower();

        // The frame text is: length, command, "00", "ef", timestamp, counter and payload.
        paketti = findFirstDigitBefore + komento + command1 + command2 + lahetysTimestamp + paketinLuku + sisalto;

        // The counter was formatted with uppercase X8. Lowercasing here, before the CRC, keeps the
        // checksum matched to the text that is sent.
        paketti = paketti.ToLower();

        //Lasketaan CRC16 lähetettävälle paketille
        HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(paketti)), CRCByte, 0, 2);

        // The CRC is taken over the UTF-8 bytes of the hex text, not over decoded bytes. It is
        // appended as two zero-padded hex digits per byte, byte 1 first.
        paketti += (Convert.ToString(CRCByte[1], 16).PadLeft(2, '0')).Substring(0, 2).ToLower();
        paketti += (Convert.ToString(CRCByte[0], 16).PadLeft(2, '0')).Substring(0, 2).ToLower();
        // ETX and STX are added after the CRC, so the checksum does not cover them.
        paketti += "\u0003";

        //Lopuksi otetaan etuliite pakettin alkuun.

        paketti = "\u0002" + paketti;

        return SendCommandWithRetry(lahettaja, paketti, expectedCount);
    }

    /// <summary>
    /// As SerialLink.GetStatus.
    /// </summary>
    public ValueErrorScope<string> ReadStatus()
    {
        return SendFrame(this, "05", "", 25);
    }

    /// <summary>
    /// As SerialLink.WriteConfig: without start, command "01" with the port; with it, "04".
    /// </summary>
    public ValueErrorScope<string> ResetChannel(bool start, string portText)
    {
        if (!start)
        {
            return SendFrame(this, "01", portText, 1);
        }
        return SendFrame(this, "04", "", 4);
    }

    /// <summary>
    /// The last device message HandleFrame kept (types 1, 2, 12, 13, 16, 20 and 48).
    /// </summary>
    public ValueErrorScope<string> GetDeviceState()
    {
        // No frame is sent; the stored deviceName is wrapped with no error.
        return new ValueErrorScope<string>
        {
            Value = deviceName
        };
    }

    public static string ErrorText(int koodi)
    {

        string teksti;

        try
        {

            // For example, 226 gives "virhe226"; the result is null only if formatting throws.
            teksti = string.Format("virhe{0}", koodi);

        }
        catch (MissingManifestResourceException)
        {

            teksti = null;

        }
        catch (Exception)
        {

            teksti = null;

        }

        return teksti;

    }

    public static ValueErrorScope<string> ErrorResult(int koodi)
    {

        ValueErrorScope<string> palautus = new ValueErrorScope<string>();
        // A null message is looked up once more, and if it is still null, Value becomes the empty
        // string. No error is reported.
        string teksti = DeviceFrameArgs.GetErrorMessage(koodi);

        if (teksti == null)
        {

            teksti = DeviceFrameArgs.GetErrorMessage(koodi);

        }

        if (teksti == null)
        {

            palautus.Value = "";

        }
        else
        {

            palautus.Value = teksti;

        }

        return palautus;

    }

    public void StartWorker(object lahettaja, InvoiceField napinNimi, string aikaLeima)
    {

        // The worker runs DocumentRequest.Dispatch on a new foreground thread. This method returns
        // immediately without joining it.
        Thread logaukset = new Thread(new ThreadStart(new DocumentRequest(this, napinNimi, aikaLeima).Dispatch));

        logaukset.Start();

    }

    public void AddDataReceived(EventSourceBase.ChangeHandler3 kasittelija)
    {

        EventSourceBase.ChangeHandler3 nykyinen = ValueChanging;
        EventSourceBase.ChangeHandler3 edellinen;

        do
        {

            edellinen = nykyinen;
            EventSourceBase.ChangeHandler3 uusi = (EventSourceBase.ChangeHandler3)Delegate.Combine(edellinen, kasittelija);
            // The swap takes effect only if ValueChanging still holds the value that was read. If
            // another thread changed it meanwhile, the loop retries with the newer value, so no
            // concurrent subscription is lost.
            nykyinen = Interlocked.CompareExchange(ref ValueChanging, uusi, edellinen);

        }
        while ((object)nykyinen != (object)edellinen);

    }
}
