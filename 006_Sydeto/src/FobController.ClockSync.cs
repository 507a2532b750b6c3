/*
 * Synchronises a connected device's clock with a UTC time and reports how far the device had
 * drifted. Each method counts time as whole seconds since 2007-01-01 00:00, written as eight
 * lowercase hex digits. Each one reads the device clock with request "0C" and sends status text
 * through ParentSession when it is set, or through this controller otherwise. SetClock and
 * WriteDaylightChanges then write a new time with request "0D", and WriteDaylightChanges appends
 * up to twenty daylight-change start/end pairs in the same seconds encoding. CheckSync only reads
 * and reports, and each method returns error 307 when IsConnected is false.
 */
using System;
using System.Collections;
using Sydeto.P10if;

    public partial class FobController : EventSourceBase, IDisposable
    {
        // SetTime
        // input param datetime  ( UTC time)
        public DefaultErrorScope SetClock(DateTime utcTime)
        {
            // The caller supplies the time to write, and it must already be UTC because it is
            // subtracted from an epoch of unspecified kind. A failed clock read is only reported
            // as a message; the "0D" write still goes ahead.
            ValueErrorScope<string> lr_result;
            DefaultErrorScope le_return = new DefaultErrorScope();
            string ls_time_format = "";
            Int64 ll_time = 0;
            string ls_time = null;
            DateTime ld_tg;
            TimeSpan dif;
            Int64 ll_programmed;
            long ll_rtc_diff;
            DateTime ldt_last_programmed;

            // This check runs before any request is built, so nothing is sent while disconnected.
            if (!IsConnected())
            {
                le_return.Error.Report(307, ErrorMessages.GetErrorMessage(307));
                return le_return;
            }

            ld_tg = new DateTime(2007, 1, 1, 0, 0, 0);
            dif = (utcTime) - ld_tg;

            // The cast drops fractional seconds. For example, 3600.7 s after the epoch becomes
            // 3600, which the next line formats as "00000e10".
            ll_time = (Int64)dif.TotalSeconds;
            // Later this string is cut into four two-digit bytes and sent in reverse order, least
            // significant first, so "00000e10" goes out as "100e0000".
            ls_time = ll_time.ToString("X8").ToLower();

            // Read current clock
            lr_result = BuildFramedRequest("0C", "", 12, false);

            // The reply is handled as hex text. An error, a null value or fewer than 32 characters
            // counts as a failed read, and the message shows the error code as four hex digits.
            if (lr_result.HasError() || lr_result.Value == null || lr_result.Value.Length < 32)
            {
                if (ParentSession != null)
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Virhe 0x{0} kellonajan luvussa", lr_result.Error.Code.ToString("X4")));
                else
                    StartWorker(this, ColumnKind.Column0, string.Format("Virhe 0x{0} kellonajan luvussa", lr_result.Error.Code.ToString("X4")));
            }
            else
            {
                // Hex characters 24–31 hold the device clock in seconds since the same epoch. If
                // the host is at 1000 s and the reply holds "000003e0" (992), the reported drift
                // is 8 s, and a positive value means the device is behind.
                ll_programmed = Convert.ToInt64(lr_result.Value.Substring(24, 8), 16);

                ll_rtc_diff = ll_time - ll_programmed;

                // get a DateTime, but in hexa
                ldt_last_programmed = HexToDateTime(lr_result.Value.Substring(32, 8));

                // Both status lines go to the same sink: the parent session when present,
                // otherwise this controller.
                if (ParentSession != null)
                {
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Kello on {0} sekuntia pielessä", ll_rtc_diff));
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Synkronoitu viimeksi {0} UTC", ldt_last_programmed));
                }
                else
                {
                    StartWorker(this, ColumnKind.Column0, string.Format("Kello on {0} sekuntia pielessä", ll_rtc_diff));
                    StartWorker(this, ColumnKind.Column0, string.Format("Synkronoitu viimeksi {0} UTC", ldt_last_programmed));
                }
            }

            // Write system time, least significant byte first
            lr_result = BuildFramedRequest("0D", ls_time.Substring(6, 2) + ls_time.Substring(4, 2) + ls_time.Substring(2, 2) + ls_time.Substring(0, 2) + ls_time_format, 25, false);

            // Only the write's error is copied into the result, so a failed clock read above
            // leaves no trace in the return value.
            le_return.Error = lr_result.Error;

            return le_return;
        }

        // ReadTimeCde
        public DefaultErrorScope CheckSync()
        {
            // Reads the device clock and compares it with DateTime.UtcNow, reporting the RTC time,
            // drift and last-programmed time. Nothing is written to the device.
            ValueErrorScope<string> lr_result;
            DefaultErrorScope le_return = new DefaultErrorScope();
            DateTime ld_tg;
            TimeSpan ld_dif;
            Int64 ll_time = 0;
            string ls_time = null;
            Int64 ll_programmed;
            long ll_rtc_diff;
            DateTime ldt_last_programmed;
            DateTime ldt_rtc;
            Int64 ll_expire_time;

            if (!IsConnected())
            {
                le_return.Error.Report(307, ErrorMessages.GetErrorMessage(307));
                return le_return;
            }

            ld_tg = new DateTime(2007, 1, 1, 0, 0, 0);
            ld_dif = DateTime.UtcNow - ld_tg;

            ll_time = (Int64)ld_dif.TotalSeconds;
            ls_time = ll_time.ToString("X8").ToLower();

            // Read current clock
            lr_result = BuildFramedRequest("0C", "", 12, false);

            // On a failed read the method returns without calling Report, so the failure shows
            // only as a message.
            if (lr_result.HasError() || lr_result.Value == null || lr_result.Value.Length < 32)
            {
                if (ParentSession != null)
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Virhe 0x{0} kellonajan luvussa", lr_result.Error.Code.ToString("X4")));
                else
                    StartWorker(this, ColumnKind.Column0, string.Format("Virhe 0x{0} kellonajan luvussa", lr_result.Error.Code.ToString("X4")));
                return le_return;
            }

            // The same eight characters are parsed twice: as a number here to compute the drift,
            // and as a DateTime through HexToDateTime for ldt_rtc.
            ll_programmed = Convert.ToInt64(lr_result.Value.Substring(24, 8), 16);

            ll_rtc_diff = ll_time - ll_programmed;

            // get a DateTime, but in hexa
            ldt_last_programmed = HexToDateTime(lr_result.Value.Substring(32, 8));
            ldt_rtc = HexToDateTime(lr_result.Value.Substring(24, 8));
            ll_expire_time = -10;

            // Status lines are sent in a fixed order: RTC time, drift in seconds, then
            // last-programmed time.
            if (ParentSession != null)
            {
                ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("RTC {0} UTC", ldt_rtc));
                ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("RTC diverges {0} s", ll_rtc_diff));
                ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("RTC last programmed {0} UTC", ldt_last_programmed));
                if (ll_expire_time != -10)
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("ExpTime {0}s. Hours {1}", ll_expire_time, ll_expire_time / 3600));
            }
            else
            {
                StartWorker(ParentSession, ColumnKind.Column0, string.Format("RTC {0} UTC", ldt_rtc));
                StartWorker(this, ColumnKind.Column0, string.Format("RTC diverges {0} s", ll_rtc_diff));
                StartWorker(this, ColumnKind.Column0, string.Format("RTC last programmed {0} UTC", ldt_last_programmed));
                if (ll_expire_time != -10)
                    StartWorker(this, ColumnKind.Column0, string.Format("ExpTime {0}s. Hours {1}", ll_expire_time, ll_expire_time / 3600));
            }

            return le_return;
        }

        /// <summary>
        /// Each list element must be a ciDaylightChange, or the cast inside the loop throws
        /// InvalidCastException. The list is encoded before the connection check, so a bad element
        /// throws even when no device is connected.
        /// </summary>
        public DefaultErrorScope WriteDaylightChanges(ArrayList daylightChanges = null)
        {
            ValueErrorScope<string> lr_result;
            DefaultErrorScope le_return = new DefaultErrorScope();
            DateTime ld_tg;
            TimeSpan ldt_dif;
            Int64 ll_time = 0;
            string ls_time = "";
            string ls_now;

            Int64 ll_programmed;
            long ll_rtc_diff;
            DateTime ldt_last_programmed;
            Int64 ll_starttimeutc, ll_endtimeutc;
            int li_count, li_numbers;

            if (daylightChanges != null)
            {
                // Set offset to 2007-01-01
                ld_tg = new DateTime(2007, 1, 1);

                li_count = 0;
                li_numbers = daylightChanges.Count;

                // Entries past the twentieth are ignored. For example, a list of 25 entries
                // encodes only the first 20, which gives 20 × 16 = 320 hex characters.
                if (li_numbers > 20)
                    li_numbers = 20;

                while (li_count < li_numbers)
                {

                    ldt_dif = ((ciDaylightChange)daylightChanges[li_count]).StartTimeUTC - ld_tg;
                    // Dividing ticks by 10,000,000 gives whole seconds, truncated toward zero. For
                    // example, 90 s after the epoch is 900,000,000 ticks, which becomes 90, or
                    // "0000005a".
                    ll_starttimeutc = ldt_dif.Ticks / (10000000); // Uint

                    ldt_dif = ((ciDaylightChange)daylightChanges[li_count]).EndTimeUTC - ld_tg;
                    ll_endtimeutc = ldt_dif.Ticks / (10000000); // Uint

                    // Each entry adds 16 hex characters, start then end. Unlike the current time,
                    // these keep the most significant digit first and are not byte-reversed.
                    ls_time += ll_starttimeutc.ToString("X8").ToLower();
                    ls_time += ll_endtimeutc.ToString("X8").ToLower();
                    li_count++;
                }

                // remaining entries are set as 0xffffffff
                if (li_count > 0)
                {
                    while (li_count < li_numbers)
                    {
                        ls_time += "FFFFFFFF".ToLower();
                        ls_time += "FFFFFFFF".ToLower();
                        li_count++;
                    }
                }
            }

            // This check runs only after the list has been encoded, so the encoding work above
            // happens even when the device is disconnected.
            if (!IsConnected())
            {
                le_return.Error.Report(307, ErrorMessages.GetErrorMessage(307));
                return le_return;
            }

            // get current time
            ld_tg = new DateTime(2007, 1, 1, 0, 0, 0);
            // The current time is taken after the list is encoded and just before the clock read,
            // so it is the value sent in the write below.
            ldt_dif = DateTime.UtcNow - ld_tg;
            ll_time = (Int64)ldt_dif.TotalSeconds;
            ls_now = ll_time.ToString("X8").ToLower();

            // Read current clock
            lr_result = BuildFramedRequest("0C", "", 12, false);

            // As in SetClock, a failed read is only reported and does not stop the write that
            // follows.
            if (lr_result.HasError() || lr_result.Value == null || lr_result.Value.Length < 32)
            {
                if (ParentSession != null)
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Virhe 0x{0} kellonajan luvussa", lr_result.Error.Code.ToString("X4")));
                else
                    StartWorker(this, ColumnKind.Column0, string.Format("Virhe 0x{0} kellonajan luvussa", lr_result.Error.Code.ToString("X4")));
            }
            else
            {
                ll_programmed = Convert.ToInt64(lr_result.Value.Substring(24, 8), 16);

                ll_rtc_diff = ll_time - ll_programmed;

                // get a DateTime, but in hexa
                ldt_last_programmed = HexToDateTime(lr_result.Value.Substring(32, 8));

                if (ParentSession != null)
                {
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Kello on {0} sekuntia pielessä", ll_rtc_diff));
                    ParentSession.StartWorker(ParentSession, ColumnKind.Column0, string.Format("Synkronoitu viimeksi {0} UTC", ldt_last_programmed));
                }
                else
                {
                    StartWorker(this, ColumnKind.Column0, string.Format("Kello on {0} sekuntia pielessä", ll_rtc_diff));
                    StartWorker(this, ColumnKind.Column0, string.Format("Synkronoitu viimeksi {0} UTC", ldt_last_programmed));
                }
            }

            // Write system time, least significant byte first, followed by the daylight changes
            lr_result = BuildFramedRequest("0D", ls_now.Substring(6, 2) + ls_now.Substring(4, 2) + ls_now.Substring(2, 2) + ls_now.Substring(0, 2) + ls_time, 25, false);

            // The result carries only the error from the combined time-and-daylight write.
            le_return.Error = lr_result.Error;

            return le_return;
        }
    }
