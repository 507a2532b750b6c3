using System;
using System.Threading;
using System.Collections;

public partial class SerialLink : EventSourceBase, IDisposable {

    public ValueErrorScope<string> MakeLongKey(int nodeId, int group, int slot, int code) {
        // The fields are lowercase hex of 2, 2, 4 and 6 characters. For example, group 1, slot 2,
        // code 0x1234 and node 5 give "01021234000005". The widths hold only for values that fit,
        // since larger values print more digits.
        ValueErrorScope<string> result = SendPacket("06", group.ToString("X2").ToLower() + slot.ToString("X2").ToLower() + code.ToString("X4").ToLower() + nodeId.ToString("X6").ToLower(), 25, false);
        return result;
    }

    public ValueErrorScope<string> MakeShortKey(int nodeId, int mode, int offset) {
        // The offset counts from 12, and mode 0 moves the value into the high byte. For example,
        // offset 3 gives 15, sent as "0F00" for mode 0 and "000F" otherwise.
        int num = 12 + offset;
        if (mode == 0) {
            num *= 256;
        }
        ValueErrorScope<string> result = SendPacket("1c", nodeId.ToString("X6") + num.ToString("X4") + "0000", 25, false);
        return result;
    }

    public ValueErrorScope<RecordCache> GetState() {
        ValueErrorScope<RecordCache> result = new ValueErrorScope<RecordCache> {
            Value = acknowledger
        };
        return result;
    }

    public ArrayList CloneItems(string filter) {
        // The clone is shallow: the list is new, but its entries are shared with the cache.
        ArrayList result = (ArrayList)acknowledger.Entries.Clone();
        return result;
    }

    public ValueErrorScope<CardResponse> GetDefaultKind(bool flag) {
        var result = new ValueErrorScope<CardResponse> {
            Value = CardResponse.Failed
        };
        return result;
    }

    public ValueErrorScope<string> FindEntry(string key, string suffix) {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        if (key.Length != 16) {
            result.Error.Report(-1, "Key not found");
            return result;
        }
        // The checked key is sent, as BuildSpecialKey sends its key.
        result = SendPacket("3b", "ffffffffffffffffffff" + key.ToLower() + suffix, 25, false);
        return result;
    }

    public ValueErrorScope<string> MakeFirstKey(int nodeId) {
        // The three 3d commands differ only in the trailing byte 01, 02 or 03.
        ValueErrorScope<string> result = SendPacket("3d", nodeId.ToString("X6").ToLower() + "01", 25, false);
        return result;
    }

    public ValueErrorScope<string> MakeSecondKey(int nodeId) {
        ValueErrorScope<string> result = SendPacket("3d", nodeId.ToString("X6").ToLower() + "02", 25, false);
        return result;
    }

    public ValueErrorScope<string> MakeThirdKey(int nodeId) {
        ValueErrorScope<string> result = SendPacket("3d", nodeId.ToString("X6").ToLower() + "03", 25, false);
        return result;
    }

    public ValueErrorScope<string> BuildSpecialKey(int nodeId, string key, string data) {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // The key must be exactly 16 characters, or nothing is sent.
        if (key.Length != 16) {
            result.Error.Report(-1, "Key not found");
            return result;
        }
        // The frame is the key, a run of 'f' filler, the data, then the six-digit lowercase node
        // id.
        result = SendPacket("3c", key + "ffffffffffffffffffffffffffffffffffff" + data + nodeId.ToString("X6").ToLower(), 25, false);
        return result;
    }

    public ValueErrorScope<string> RejectRequest(int first, int second, int third) {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }

    public ValueErrorScope<string> RejectKeyRequest(string key) {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }

    public ValueErrorScope<string> RejectDefaultRequest() {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }

    public ValueErrorScope<bool> RejectFlagRequest() {
        ValueErrorScope<bool> result = new ValueErrorScope<bool>();
        result.Error.Report(-1, "Not supported");
        // Value is true even though the call fails, so callers must check the error first.
        result.Value = true;
        return result;
    }

    public ValueErrorScope<string> MakeTailKey(int nodeId) {
        ValueErrorScope<string> result = ReadWithRetry("1e", nodeId.ToString("X6"), 25);
        return result;
    }

    public ValueErrorScope<string> MakeVersionTwoKey() {
        ValueErrorScope<string> result = SendPacket("09", "02", 1, false);
        return result;
    }

    public ValueErrorScope<string> MakeVersionOneKey() {
        ValueErrorScope<string> result = SendPacket("09", "01", 1, false);
        return result;
    }

    public ValueErrorScope<string> FetchEntry(int nodeId) {
        ValueErrorScope<string> result = SendPacket("0b", "00" + nodeId.ToString("X6"), 11, false);
        if (!result.HasError()) {
            // The cache index is updated only after the device accepted the request.
            acknowledger.FindSecondaryIndex(nodeId, false);
        }
        return result;
    }

    public ValueErrorScope<string> BuildCombinedKey(string prefix, string suffix) {
        ValueErrorScope<string> result = SendPacket("14", prefix + suffix, 20, false);
        return result;
    }

    public ValueErrorScope<string> ExtractPayload(int page, int subPage) {
        ValueErrorScope<string> result;
        if (subPage == 0) {
            result = SendPacket("30", page.ToString("X2"), 48, false);
            // Only a page-only request has its first 22 reply characters stripped. A reply of 21
            // characters or fewer, or any reply to a sub-page request, is returned whole.
            if (!result.HasError() && result.Value.Length > 21) {
                result.Value = result.Value.Substring(22);
            }
        } else {
            result = SendPacket("30", page.ToString("X2") + subPage.ToString("X2"), 48, false);
        }
        return result;
    }

    public ValueErrorScope<string> ParsePage(int nodeId) {
        ValueErrorScope<string> result = SendPacket("0d", nodeId.ToString("X6"), 13, false);
        if (result.HasError()) {
            return result;
        }
        // Longer replies start with a 32-character header that is dropped. Replies of other
        // lengths, 31 and 32 included, come back unchanged with no error.
        if (result.Value.Length > 32) {
            result.Value = result.Value.Substring(32);
            PortBase.PortKind kind = GetPortKind(result.Value).Value;
            if (kind == PortBase.PortKind.Value1) {
                // For this port kind, 6 leading and 4 trailing characters around the payload are
                // removed as well.
                result.Value = result.Value.Substring(6, result.Value.Length - 10);
            }
        } else if (result.Value.Length == 30) {
            // A 30-character reply carries the device error code in its last byte, read as hex;
            // for example "1A" there sets code 26.
            result.Error.Report(Convert.ToInt32(result.Value.Substring(28, 2), 16), "");
        } else if (result.Value.Length == 0) {
            result.Error.Report(-1, "No Data");
        }
        return result;
    }

    public void RunBackgroundLoop() {
        ValueErrorScope<string> result = frameQueue.SendFirmwareToAllNodes();
        // The flags change only when the loader returns code 343. Then bit 0 of lineStatus decides
        // whether isOpen is cleared.
        if (result.Error.Code != 343) {
            return;
        }
        isDisposed = (lineStatus & 1) == 1;
        if (!isDisposed) {
            isOpen = false;
        }
    }

    public ValueErrorScope<string> EnsureLoaderStarted() {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        if (frameQueue != null) {
            return result;
        }
        frameQueue = new FirmwareUpdater(this, acknowledger);
        if (!frameQueue.CheckReadiness().Value) {
            return result;
        }
        lock (eventBuffer) {
            isDisposed = true;
            if (isDisposed) {
                isOpen = true;
            }
            Thread thread = new Thread(RunBackgroundLoop);
            thread.Start();
        }
        return result;
    }

    public ValueErrorScope<bool> CheckLoaderReady() {
        // This updater is shared with EnsureLoaderStarted, which returns at its null check once
        // one exists. Calling this first therefore means no loader thread is started there.
        if (frameQueue == null) {
            frameQueue = new FirmwareUpdater(this, acknowledger);
        }
        return frameQueue.CheckReadiness();
    }

    /// <summary>
    /// Which record kind a page holds is not in this code: unsupported, as the Reject methods.
    /// </summary>
    private ValueErrorScope<PortBase.PortKind> GetPortKind(string page) {
        ValueErrorScope<PortBase.PortKind> result = new ValueErrorScope<PortBase.PortKind>();
        result.Error.Report(-1, "Not supported");
        return result;
    }
}
