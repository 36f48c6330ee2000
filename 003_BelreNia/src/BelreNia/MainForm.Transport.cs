/*
 * Runs one read, default-read or write exchange with a connected printer and collects its framed
 * replies. ExecutePrinterCommand opens the selected port, reads the printer info, and compares it
 * with the snapshot of the last confirmed printer. It then reopens the port in SLP or ESC mode and
 * builds the outgoing bytes for the chosen mode. QueueCommand appends commands to the shared
 * OutgoingBuffer and records each id in CommandChannels while raising CommandCount. ReadResponse
 * sends that buffer in one DirectIOEx call and reads until it has counted as many reply frames as
 * CommandCount, and ParseReceivedBuffer then consumes the stored response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using static DeviceApi.LabelCatalog;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Selects what ExecutePrinterCommand does once the port is reopened; any other value falls
        /// to the switch's default branch, which shows an error and returns false.
        /// </summary>
        enum ExecuteMode: int
        {
            DefaultRead = 0,
            Read = 1,
            Write = 2,
        }

        /// <summary>
        /// Returns true only when every step succeeds. Some failures return false right after a
        /// helper reports false, others show a message first, and any exception is caught, shown as
        /// a generic message and turned into false; the port is closed in finally on every path.
        /// </summary>
        private bool ExecutePrinterCommand(ExecuteMode mode)
        {
            try
            {
                // Receives the code from ReadResponse and later the reset result; -1 is only a
                // starting value that the out parameter overwrites.
                int error = -1;

                // The connection is opened in this first mode only to read the model and firmware.
                // The ClosePort after the snapshot below closes it, and it is reopened in a mode
                // chosen by the model's command type.
                if (!OpenSelectedPort(OpenType.NoASBPort))
                {
                    return false;
                }
                // Also called at the very end of a successful write, after the printer has come
                // back from its reset.
                if (!ApplyControlFeature())
                {
                    return false;
                }

                if (!ReadPrinterInfo())
                {
                    #region MS
                    // On failure during a write, the values snapshotted below on an
                    // earlier successful run are restored, so the fields keep the last confirmed
                    // printer.
                    if (mode == ExecuteMode.Write)
                    {
                        PortType = PreviousPortType;
                        PrinterId = PreviousPrinterId;
                        PrinterTypeId = PreviousPrinterTypeId;
                        PrinterModel = PreviousPrinterModel;
                        CurrentVersion = PreviousVersion;
                    }
                    #endregion
                    return false;
                }
                // In a read mode a different printer is adopted: AutoDetect is cleared and
                // DeviceInfo is rebuilt from the model just read.
                if (!IsSameConnection())
                {
                    #region MS
                    // A write is refused on a changed printer. The saved values are put back
                    // first, and the error is shown here.
                    if (mode == ExecuteMode.Write)
                    {
                        PortType = PreviousPortType;
                        PrinterId = PreviousPrinterId;
                        PrinterTypeId = PreviousPrinterTypeId;
                        PrinterModel = PreviousPrinterModel;
                        CurrentVersion = PreviousVersion;
                        string errMsg = string.Format(Properties.Resources.ERR_MSG_CANNOT_APPLY);
                        ShowMessage(errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    #endregion
                    AutoDetect = false;
                    // CreatePrinterInfo returning null for the model ends the run with an error
                    // message.
                    DeviceInfo = CreatePrinterInfo(PrinterModel);
                    if (null == DeviceInfo)
                    {
                        string errMsg = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + 26);
                        ShowMessage(errMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    // Any CompareVersionString result other than -1 is taken as CurrentVersion at
                    // least the threshold, so for example 2.50 or 2.61 on an SLP009 enables the
                    // association model item, while 2.49 leaves it as CreatePrinterInfo set it.
                    if ((EntrySlot.SLP009 == PrinterModel) && (CompareVersionString(CurrentVersion, "2.50") != -1/*>=*/))
                    {
                        this.DeviceInfo.btInfo.associationModel.itemEnabled = true;
                    }
                    else if ((EntrySlot.SLP009_3090 == PrinterModel) && (CompareVersionString(CurrentVersion, "2.01") != -1/*>=*/))
                    {
                        // On SLP009_3090 at or above 2.01 the profile mode item is disabled
                        // instead.
                        this.DeviceInfo.btInfo.profileMode.itemEnabled = false;
                    }
                }

                #region MS
                // Reached only when the info was read and, for a write, the printer matched; these
                // values are what a later failing write restores.
                PreviousPrinterId = PrinterId;
                PreviousPrinterTypeId = PrinterTypeId;
                PreviousPortType = PortType;
                PreviousPrinterModel = PrinterModel;
                PreviousVersion = CurrentVersion;

                ClosePort();

                // The DeviceInfo flag picks the reopen mode: SLP-command printers get the SLP port
                // type, all others the ESC port type.
                if ((true == DeviceInfo.SLPCommandPrinter))
                {
                    if (!OpenSelectedPort(OpenType.SLPPort))
                    {
                        return false;
                    }
                }
                else if (!OpenSelectedPort(OpenType.ESCPort))
                {
                    return false;
                }
                #endregion

                switch (mode)
                {
                    case ExecuteMode.DefaultRead:
                        // SLP020, SLP221, SLP320 and SRP-Q300 get ApplyAllDefaults instead;
                        // every other model gets RequestAllDefaults.
                        if ((false == (DeviceInfo.defDeviceName == "SLP020"))
                            && (false == (DeviceInfo.defDeviceName == "SLP221"))
                            && (false == (DeviceInfo.defDeviceName == "SLP320"))
                            && (false == (DeviceInfo.defDeviceName == "SRP-Q300")))
                        {
                            RequestAllDefaults();
                        }
                        else
                        {
                            ApplyAllDefaults();
                        }
                        break;

                    case ExecuteMode.Read:
                        // A false result ends the run before ReadResponse is called.
                        if (!RequestAllSettings())
                        {
                            return false;
                        }
                        // Settings are sent only when AutoDetect is false. On a first contact with
                        // a new printer, the IsSameConnection branch above has already set it false.
                        if (false == AutoDetect)
                        {
                            if ((false == (DeviceInfo.defDeviceName == "SLP020"))
                                && (false == (DeviceInfo.defDeviceName == "SLP221"))
                                && (false == (DeviceInfo.defDeviceName == "SLP320"))
                                && (false == (DeviceInfo.defDeviceName == "SRP-Q300")))
                            {
                                RequestAllDefaults();
                            }
                            else
                            {
                                ApplyAllDefaults();
                            }
                        }
                        break;

                    case ExecuteMode.Write:
                        // A write always ends with a printer ID request queued under
                        // CommandId.CheckPrinterId, so its reply counts as one frame. Byte 2 of
                        // the array returned by Command.GET_PRINTER_ID is set to 0x01 before use.
                        byte[] getPrinterId = Command.GET_PRINTER_ID;
                        getPrinterId[2] = 0x01;
                        if ((true == DeviceInfo.LegacyCommandPrinter))
                        {
                            // A fresh LegacyFileStruct is filled by BuildForCreateFile(1), then
                            // each public field, in the order reflection returns them, is appended
                            // as a byte array to one command. Every field must hold a non-null
                            // byte array, or the cast or AddRange throws and the catch below ends
                            // the run.
                            LegacyCommandData = new LegacyFileStruct();
                            BuildForCreateFile(1);
                            FieldInfo[] finfo = typeof(LegacyFileStruct).GetFields();
                            List<byte> cmd = new List<byte>();
                            foreach (FieldInfo fi in finfo)
                            {
                                cmd.AddRange((byte[])fi.GetValue(LegacyCommandData));
                            }

                            // With PreviousPortType 3 the file bytes go straight into
                            // OutgoingBuffer without the printer ID request; no id is recorded in
                            // CommandChannels and CommandCount is not raised.
                            if (PreviousPortType == 3)
                            {
                                OutgoingBuffer.AddRange(cmd.ToArray());
                            }
                            else
                            {
                                cmd.AddRange(getPrinterId);
                                QueueCommand(cmd.ToArray(), CommandId.CheckPrinterId);
                            }
                        }
                        else if ((true == DeviceInfo.SLPCommandPrinter))
                        {
                            // For SLP-command printers no file struct is serialized here; only the
                            // printer ID request is queued after BuildForCreateFile(1).
                            BuildForCreateFile(1);
                            QueueCommand(getPrinterId, CommandId.CheckPrinterId);
                        }
                        else
                        {
                            // ESC printers get their FileStruct fields serialized the same way as
                            // the legacy path, always followed by the printer ID request.
                            FileCommandData = new FileStruct();
                            BuildForCreateFile(1);

                            FieldInfo[] finfo = typeof(FileStruct).GetFields();
                            List<byte> cmd = new List<byte>();
                            foreach (FieldInfo fi in finfo)
                            {
                                cmd.AddRange((byte[])fi.GetValue(FileCommandData));
                            }
                            cmd.AddRange(getPrinterId);
                            QueueCommand(cmd.ToArray(), CommandId.CheckPrinterId);
                        }
                        break;

                    default:
                        string errMsg = String.Format(Properties.Resources.ERR_MSG_UNKNOWN + 37);
                        ShowMessage(errMsg,
                                 MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                }

                // Sends everything queued above and collects the replies; startByte 0 lets either
                // 0x02 or 14 open a frame.
                if (false == ReadResponse(out error, 0))
                {
                    string errMsg = String.Format(Properties.Resources.ERR_MSG_INVALID_RESPCODE + " " + Properties.Resources.ERR_MSG_OFFLINE + " (code={0})", error);
                    ShowMessage(errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                // ParseReceivedBuffer works on the ResponseBuffer and ResponseLength that
                // ReadResponse just stored.
                if (!ParseReceivedBuffer())
                {
                    string errMsg = String.Format(Properties.Resources.ERR_MSG_FAILED_READ + " " + Properties.Resources.ERR_MSG_OFFLINE);
                    ShowMessage(errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                if (ExecuteMode.Write == mode)
                {
                    error = 0;
                    // With the LAN operation mode item enabled, the reset is sent as a raw
                    // HARDWARE_RESET command after a one-second pause; otherwise ApiReset is used.
                    // Either way a non-zero code aborts with the reset error.
                    if (this.DeviceInfo.lanInfo.OperationMode.itemEnabled)
                    {
                        System.Threading.Thread.Sleep(1000);
                        List<byte> cmd = new List<byte>();
                        cmd.AddRange(Command.HARDWARE_RESET);

                        byte[] respBuf = cmd.ToArray();
                        OutgoingBuffer.AddRange(respBuf);

                        // The copy is pinned so its address stays fixed during the native call and
                        // freed right after; clearing OutgoingBuffer keeps the reset bytes from
                        // being sent again by a later ReadResponse.
                        GCHandle hBuffer = GCHandle.Alloc(this.OutgoingBuffer.ToArray(), GCHandleType.Pinned);
                        UInt32 ucbRead = 0;
                        error = DirectIOEx((int)PrinterHandle,
                                            (uint)this.OutgoingBuffer.Count,
                                            hBuffer.AddrOfPinnedObject(),
                                            ref ucbRead,
                                            IntPtr.Zero,
                                            DefaultCapacity,
                                            false,
                                            0);
                        hBuffer.Free();
                        this.OutgoingBuffer.Clear();
                    }
                    else
                    {
                        error = ApiReset();
                    }
                    if (0 != error)
                    {
                        string errMsg = String.Format(Properties.Resources.ERR_MSG_RESET_FAILED + " (code={0})", error);
                        ShowMessage(errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    // After a reset on an SLP009_6611 with PortType at 0, PrinterSelection
                    // follows the association combo: index 1 gives 1, any other index gives 0.
                    if (EntrySlot.SLP009_6611 == PrinterModel && 0 == PortType)
                    {
                        if (true == KPthavoE5i)
                        {
                            KPthavoE5i = false;
                        }
                        if (associationModelCombo.SelectedIndex == 1)
                        {
                            PrinterSelection = 1;
                        }
                        else
                        {
                            PrinterSelection = 0;
                        }
                    }

                    // WaitForIdle gets a limit of 30000 for the printer to return after the reset;
                    // a false result is reported as no response.
                    if (!WaitForIdle(30000))
                    {
                        string m = string.Format("{0} {1}", Properties.Resources.ERR_MSG_NORESPONSE, Properties.Resources.ERR_MSG_OFFLINE);
                        ShowMessage(m, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    if (!ApplyControlFeature())
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
                string errMsg = String.Format(Properties.Resources.ERR_MSG_UNKNOWN + 47);
                ShowMessage(errMsg,
                        MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                #region MS
                // Runs after every return and after the catch, so the port is closed whichever
                // mode opened it, even when the open itself failed.
                ClosePort();
                #endregion
            }
        }

        /// <summary>
        /// Appends one command's bytes to OutgoingBuffer and stores its id in CommandChannels at
        /// index CommandCount, which then grows by one; ReadResponse expects one reply frame per
        /// stored id. Ids above 0x7f are rejected before anything is added, leaving the buffer and
        /// count unchanged.
        /// </summary>
        private bool QueueCommand(byte[] command, CommandId id)
        {
            if ((uint)id > 0x7f)
            {
                return false;
            }

            OutgoingBuffer.AddRange(command);
            CommandChannels[CommandCount++] = id;
            return true;
        }

        /// <summary>
        /// Writes OutgoingBuffer in one DirectIOEx call, then polls DirectInput into a 256-byte
        /// buffer until the number of completed frames equals CommandCount. A frame opens at
        /// startByte, or at 0x02 or 14 when startByte is 0, and closes at the next zero byte.
        /// Returns true only on an exact count.
        /// </summary>
        private bool ReadResponse(out int errorCode, byte startByte)
        {
            var result = false;
            byte[] cmBuf = new byte[256];

            // With nothing queued no I/O happens: the call succeeds with errorCode 0,
            // ResponseBuffer null and ResponseLength 0.
            if (0 == OutgoingBuffer.Count)
            {
                errorCode = 0;
                result = true;
                ResponseBuffer = null;
                ResponseLength = 0;
            }
            else
            {
                int ret;
                // Both buffers are pinned so the native calls see fixed addresses; the command
                // buffer is freed right after the write, the response buffer after the read loop.
                GCHandle hCmdBuffer = GCHandle.Alloc(OutgoingBuffer.ToArray(), GCHandleType.Pinned);
                GCHandle hRspBuffer = GCHandle.Alloc(cmBuf, GCHandleType.Pinned);
                UInt32 ucbCmd = (UInt32)0;

                ret = DirectIOEx((int)PrinterHandle,
                                             (uint)this.OutgoingBuffer.Count,
                                             hCmdBuffer.AddrOfPinnedObject(),
                                             ref ucbCmd,
                                             IntPtr.Zero,
                                             DefaultCapacity,
                                             false,
                                             0
                                             );
                hCmdBuffer.Free();
                // A failed write returns its code with result false, no read is attempted and
                // ResponseBuffer keeps its earlier value.
                if (0 != ret)
                {
                    errorCode = ret;
                }
                else
                {

                    using (MemoryStream ms = new MemoryStream())
                    {
                        BinaryWriter bw = new BinaryWriter(ms);

                        // now is the sleep in milliseconds before each read. Empty reads double
                        // it, 4, 8, 16 up to 2048, and the empty read that would make it 4096
                        // stops with code 123, about four seconds of silence in total. Received
                        // data sets it to 1, so the next empty read restarts the backoff from 2.
                        var now = 4;
                        // onSTX is true while inside a frame and xLen counts frames closed by a
                        // zero byte; both carry across reads, so a frame split over two chunks is
                        // still counted once.
                        var onSTX = false;
                        var xLen = 0;

                        do
                        {
                            Thread.Sleep(now);
                            UInt32 ucbRead = (UInt32)cmBuf.Length;

                            ret = DirectInput((int)PrinterHandle,
                                              ref ucbRead,
                                              hRspBuffer.AddrOfPinnedObject(),
                                              (byte)0
                                              );
                            // A failed read leaves result false and returns the DirectInput code.
                            if (0 != ret)
                            {
                                break;
                            }

                            if (0 == ucbRead)
                            {
                                now *= 2;
                                if (now > 2048)
                                {
                                    ret = 123;
                                    break;
                                }
                                continue;
                            }
                            now = 1;

                            // Every received byte is kept, including bytes outside frames, so
                            // ResponseBuffer holds the raw stream.
                            bw.Write(cmBuf, 0, (int)ucbRead);

                            for (uint i = 0; i < ucbRead; i++)
                            {
                                if (false == onSTX)
                                {
                                    if (0 != startByte)
                                    {
                                        if (cmBuf[i] == startByte)
                                        {
                                            onSTX = true;
                                        }
                                    }
                                    else
                                    {
                                        // Bytes before an opening byte are not counted, and an
                                        // opening value seen inside a frame does not start a new
                                        // one.
                                        if (14 == cmBuf[i] || 0x02 == cmBuf[i])
                                        {
                                            onSTX = true;
                                        }
                                    }
                                }
                                else if (true == onSTX && 0 == cmBuf[i])
                                {
                                    // Only a zero byte inside a frame closes it; zeros between
                                    // frames are ignored.
                                    onSTX = false;
                                    xLen++;
                                }
                            }

                            // With CommandCount 2, a chunk holding 02 … 00 0E … 00 brings xLen to
                            // 2 and succeeds. Had a third frame arrived in the same chunk, xLen
                            // would be 3 and the loop would stop with result false and errorCode
                            // 0.
                            if (xLen >= CommandCount)
                            {
                                if (xLen != CommandCount)
                                {
                                    break;
                                }
                                result = true;
                                break;
                            }

                        } while (!result);

                        // Set from whatever was collected, whether the loop succeeded, timed out
                        // or hit a read error.
                        ResponseBuffer = ms.ToArray();
                        ResponseLength = (uint)ms.Length;
                    }

                    errorCode = ret;
                }
                hRspBuffer.Free();
            }
            // OutgoingBuffer is emptied on every path. CommandCount returns to 0 only on failure,
            // so after a success it keeps its value.
            OutgoingBuffer.Clear();
            if (false == result)
            {
                CommandCount = 0;
            }

            return result;

        }
    }
}
