/*
 * Moves printer settings between the form and a binary settings file in one of two layouts. Export
 * asks for a path, builds a fresh LegacyFileStruct or FileStruct through BuildForCreateFile,
 * zeroes its pin bytes and hands it to SaveFile. Import reads the struct from disk (ReadFileStruct
 * for the newer layout), then a parse method checks the version bits, printer ids and interface
 * type. The parse method then writes the shared PrinterId, PrinterModel, PortType and Previous*
 * fields and fills a new receivedData, after which the load method puts the form in config mode.
 * Failures are shown through ShowMessage and returned as false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The default file name is DeviceInfo.defDeviceName, lowercased, with two resource
        /// substrings removed and formatted with another resource string, followed by one or more
        /// connection names. The dialog and save run only for legacy-command printers or for
        /// printers that are neither legacy nor SLP-command; when SLPCommandPrinter is set and
        /// LegacyCommandPrinter is not, neither branch runs and nothing happens. Any exception,
        /// including a null DeviceInfo or a failed header conversion, ends in the generic error
        /// message.
        /// </summary>
        private void ExportSettingsToFile()
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                string defaultFileName = DeviceInfo.defDeviceName;

                // string.Replace is case-sensitive, so lowercasing first means the two removals
                // are matched against the lowercased name only.
                defaultFileName = defaultFileName.ToLower();

                defaultFileName = defaultFileName.Replace(TextLookup.ResourceStrings.GetString(1592), "");

                defaultFileName = defaultFileName.Replace(TextLookup.ResourceStrings.GetString(1598), "");

                string defaultFileNameEx = string.Format(TextLookup.ResourceStrings.GetString(1604), TextLookup.ResourceStrings.GetString(1624), defaultFileName);

                // Models with several connections get the name of every entry in
                // availableConnections appended in list order. Other models get only the name for
                // PreviousPortType, which is the interface recorded by the last successful parse.
                if (DeviceInfo.hasOtherConnection == true)
                {
                    foreach (int value in DeviceInfo.availableConnections)
                    {
                        defaultFileNameEx += this.GetConnectionName(value);
                    }
                }
                else
                {
                    defaultFileNameEx += this.GetConnectionName(PreviousPortType);
                }
                saveFileDialog.FileName = defaultFileNameEx;

                if (DeviceInfo.LegacyCommandPrinter)
                {
                    saveFileDialog.Filter = TextLookup.ResourceStrings.GetString(1640);
                    // OverwritePrompt makes the dialog ask before an existing file is replaced,
                    // since SaveFile is given the chosen path directly.
                    saveFileDialog.OverwritePrompt = true;


                    DialogResult cRet = saveFileDialog.ShowDialog();

                    // Repaints the form after the modal dialog closes and before the build and
                    // save steps run on the UI thread.
                    this.Update();

                    if (cRet == DialogResult.OK)
                    {
                        // A new struct is created on each export, so nothing from an earlier load
                        // or export stays in it. FillFileHeader, through BuildForCreateFile,
                        // writes its header into this field.
                        LegacyCommandData = new LegacyFileStruct();

                        BuildForCreateFile(0);

                        // The pin code bytes are zeroed after the build step and before SaveFile,
                        // so the file never carries them. On load, the parse methods also set
                        // pinCode to an empty string.
                        Array.Clear(LegacyCommandData.pinCode, 0, LegacyCommandData.pinCode.Length);
                        SaveFile(saveFileDialog.FileName);
                        // The modified state is reset only after a confirmed save; cancelling the
                        // dialog leaves it unchanged.
                        this.ResetModifiedState();
                    }
                }
                else if (!DeviceInfo.SLPCommandPrinter)
                {
                    saveFileDialog.Filter = TextLookup.ResourceStrings.GetString(1680);
                    saveFileDialog.OverwritePrompt = true;


                    DialogResult cRet = saveFileDialog.ShowDialog();

                    this.Update();

                    if (cRet == DialogResult.OK)
                    {
                        // Same sequence as the legacy branch, but using FileCommandData and the
                        // newer file filter.
                        FileCommandData = new FileStruct();

                        BuildForCreateFile(0);

                        Array.Clear(FileCommandData.pinCode, 0, FileCommandData.pinCode.Length);
                        SaveFile(saveFileDialog.FileName);
                        this.ResetModifiedState();
                    }
                }

            }
            catch (System.Exception)
            {
                // The message is the unknown-error resource followed by a fixed suffix that
                // identifies the export path.
                string strErrMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1718));

                this.ShowMessage(strErrMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Fills the struct in a fixed order: header first, then device, LAN, serial-number and
        /// serial settings. connectKind is passed only to ApplyLanSettings; the export calls here
        /// always pass 0.
        /// </summary>
        private void BuildForCreateFile(int connectKind)
        {
            this.FillFileHeader();
            this.ApplyDeviceSettings();
            this.ApplyLanSettings(connectKind);
            this.BuildSerialNumberData();
            this.ApplySerialSettings();
        }
        /// <summary>
        /// Writes version, size, printer id, type id and connection type into whichever struct
        /// matches the printer kind. The legacy header gets version 272 (0x110) and size 346; the
        /// newer one gets version 16 (0x10) and size 390. These values are chosen to pass the parse
        /// checks: 272 &amp; 0x100 = 0x100 and 16 &amp; 0x10 = 0x10. The value 390 also equals the
        /// byte total that ReadFileStruct requires.
        /// </summary>
        private void FillFileHeader()
        {
            if (DeviceInfo.LegacyCommandPrinter)
            {
                WriteNibbles(272, ref LegacyCommandData.fileVer);
                WriteNibbles(346, ref LegacyCommandData.fileSize);
                // Convert.ToByte parses the id string and throws for text that is not a number or
                // for a value above 255. That exception reaches the catch in ExportSettingsToFile.
                WriteNibbles(Convert.ToByte(PrinterId), ref LegacyCommandData.printerId);
                WriteNibbles(Convert.ToByte(PrinterTypeId), ref LegacyCommandData.typeId);
                // PortType is stored as a single byte at the start of connectType. The parse
                // methods read it back from connectType[0] as the interface type.
                var bytes = new List<byte> { (byte)PortType };
                bytes.CopyTo(LegacyCommandData.connectType);
            }
            else if (!DeviceInfo.SLPCommandPrinter)
            {
                WriteNibbles(16, ref FileCommandData.fileVer);
                WriteNibbles(390, ref FileCommandData.fileSize);
                WriteNibbles(Convert.ToByte(PrinterId), ref FileCommandData.printerId);
                WriteNibbles(Convert.ToByte(PrinterTypeId), ref FileCommandData.typeId);
                var bytes = new List<byte> { (byte)PortType };
                bytes.CopyTo(FileCommandData.connectType);
            }
        }
        /// <summary>
        /// Returns true when DeviceInfo exists, PrinterModel matches PreviousPrinterModel, and the
        /// interface PortType equals PreviousPortType or is listed in availableConnections for models
        /// with several connections. A null DeviceInfo returns false, so the caller rebuilds it.
        /// </summary>
        private bool IsSameConnection()
        {
            // Start with false, so a PortType that differs from PreviousPortType and is not found
            // in availableConnections reports a different connection.
            bool ret = false;

            if (DeviceInfo == null)
            {
                return false;
            }
            if (PrinterModel != PreviousPrinterModel)
            {
                return false;
            }

            // Example: PreviousPortType 1 and PortType 2. With hasOtherConnection true and
            // availableConnections {1, 2}, the result is true. With hasOtherConnection false, the
            // result is false and the caller rebuilds DeviceInfo.
            if (PortType != PreviousPortType)
            {
                if (DeviceInfo.hasOtherConnection == true)
                {
                    foreach (int value in DeviceInfo.availableConnections)
                    {
                        if (value == PortType)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Checks a newer-layout struct and decodes it into a new receivedData. The steps run in
        /// order: version bit, model lookup from the stored ids, optional model refinement, ids
        /// set, DeviceInfo rebuilt if needed, interface support check, Previous* commit, field
        /// decoding. The Previous* fields change only after every check has passed. PrinterId,
        /// PrinterTypeId, PrinterModel and DeviceInfo are written earlier, before the interface
        /// check. Any exception, such as an index beyond a field's length, is shown as a generic
        /// error and returns false.
        /// </summary>
        private bool ParseFileStruct(FileStruct fIOData)
        {
            try
            {
                int CharInt = 0;
                int dataLength = 0;

                // receivedData is replaced before any check, so a rejected file still leaves an
                // empty ReceivedData in place.
                this.receivedData = new ReceivedData();

                // Requires bit 0x10 in the decoded version. The legacy version 272 = 0x110 also
                // has this bit set, so this test alone does not tell the layouts apart. The
                // 390-byte size check in ReadFileStruct rejects a 346-byte legacy file first.
                if ((NibblesToInt(fIOData.fileVer) & 0x10) != 0x10)
                {

                    string strMessage = BelreNia.Properties.Resources.ERR_MSG_FILE_DATA_INVALID;

                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                int driverId = NibblesToInt(fIOData.printerId);

                int typeId = NibblesToInt(fIOData.typeId);

                // TrySelectModel gets the stored driver and type ids. When it fails, the message
                // puts messagePrefix between two resource parts.
                if (this.TrySelectModel(driverId, typeId) == false)
                {
                    string strMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_FILE_PRNID1 + messagePrefix + BelreNia.Properties.Resources.ERR_MSG_FILE_PRNID2);

                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                    return false;
                }
                // Files for this model family may refine PrinterModel from the stored connection
                // type before the model's device info is rebuilt. Connection type 1 with an
                // all-zero receiveTimeout becomes the DHCP LAN variant. Type 0, or type 2 with any
                // nonzero iOSAutConnection byte, becomes the wireless variant.
                if (PrinterModel == DeviceApi.LabelCatalog.EntrySlot.isSLP)
                {

                    // In this refinement, connectType is decoded with NibblesToInt. The interface
                    // check further down reads connectType[0] as a raw byte instead.
                    if (NibblesToInt(fIOData.connectType) == 1)
                    {

                        bool bConnectType = true;


                        // The whole receiveTimeout array is scanned, including its length bytes. A
                        // single nonzero byte leaves PrinterModel as isSLP.
                        foreach (var value_receiveTimeout in fIOData.receiveTimeout)

                        {

                            if (value_receiveTimeout != 0)
                            {
                                bConnectType = false;
                                break;
                            }
                        }

                        if (bConnectType == true)
                        {

                            PrinterModel = DeviceApi.LabelCatalog.EntrySlot.isSLP_LAN_DHCP;


                        }
                    }
                    else
                    if (NibblesToInt(fIOData.connectType) == 0)
                    {

                        PrinterModel = DeviceApi.LabelCatalog.EntrySlot.isSLP_Wireless;


                    }
                    else
                    if ((NibblesToInt(fIOData.connectType) == 2))
                    {

                        bool bIOS = true;


                        // bIOS stays true only when every iOSAutConnection byte is zero. In that
                        // case PrinterModel is not changed for connection type 2.
                        foreach (var value_ios in fIOData.iOSAutConnection)
                        {

                            if (value_ios != 0)
                            {
                                bIOS = false;
                                break;
                            }
                        }

                        if (bIOS == false)
                        {


                            PrinterModel = DeviceApi.LabelCatalog.EntrySlot.isSLP_Wireless;


                        }
                    }
                }


                // PrinterId and PrinterTypeId must be set before IsSameConnection, because
                // CreatePrinterInfo below may rebuild DeviceInfo for the model chosen from the
                // file.
                PrinterId = driverId.ToString();

                PrinterTypeId = typeId.ToString();

                // IsSameConnection compares the new ids and model with the Previous* values from
                // the last successful parse. A mismatch turns off AutoDetect and builds new device
                // info for the chosen model. A match keeps the current DeviceInfo.
                if (this.IsSameConnection() == false)
                {
                    AutoDetect = false;
                    DeviceInfo = CreatePrinterInfo(PrinterModel);

                    if (DeviceInfo == null)
                    {
                        
                        string strMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1762));
                        
                        this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        
                        return false;
                    }
                }

                // The raw first byte selects which interface must be supported: 0 uses btInfo, 1
                // lanInfo, 2 usbInfo, 3 serialInfo. Any other value is rejected as invalid data.
                int nsMasterIfType = Convert.ToInt32(fIOData.connectType[0]);

                bool bSupported = true;

                switch (nsMasterIfType)
                {
                    case 0:

                        if (DeviceInfo.btInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    case 1:

                        if (DeviceInfo.lanInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    case 2:

                        if (DeviceInfo.usbInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    case 3:

                        if (DeviceInfo.serialInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    default:
                        bSupported = false;
                        break;
                }
                if (bSupported == false)
                {

                    string strMessage = BelreNia.Properties.Resources.ERR_MSG_FILE_DATA_INVALID;

                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    
                    return false;
                }

                // All checks have passed. Recording these values makes the next IsSameConnection
                // call compare against this file.
                PreviousPrinterId = PrinterId;

                PreviousPrinterTypeId = PrinterTypeId;

                PreviousPortType = nsMasterIfType;

                PreviousPrinterModel = PrinterModel;
                this.receivedData.connectType = nsMasterIfType;

                PortType = nsMasterIfType;

                // Length-prefixed fields keep a count at byte 6 that is 2 larger than the payload,
                // and the payload starts at byte 12. Example: btDeviceName[6] = 10 gives
                // dataLength 8, so bytes 12 to 19 are decoded. A count of 0, 1 or 2 gives
                // dataLength ≤ 0 and leaves deviceName unset.
                dataLength = Convert.ToInt32(fIOData.btDeviceName[6] - 2);

                if (dataLength > 0)
                {
                    List<byte> strDataTemp = new List<byte>();
                    CharInt = 12;
                    for (int i = 0; i <= dataLength - 1; i++)
                    {
                        strDataTemp.Add(fIOData.btDeviceName[CharInt]);
                        CharInt = CharInt + 1;
                    }

                    // The encoding name comes from the resource table, so the decoded text depends
                    // on that entry.
                    this.receivedData.deviceName = System.Text.Encoding.GetEncoding(TextLookup.ResourceStrings.GetString(1806)).GetString(strDataTemp.ToArray());
                }

                // Single-value settings are taken from the last byte of each field and stored as
                // decimal text. For example, a last byte of 3 becomes "3".
                this.receivedData.associationModel = fIOData.associationModel[fIOData.associationModel.Length - 1].ToString();
                this.receivedData.securityMode = fIOData.securityMode[fIOData.securityMode.Length - 1].ToString();
                this.receivedData.profileMode = fIOData.profileMode[fIOData.profileMode.Length - 1].ToString();

                // The pin is never restored from the file, matching the zeroed bytes that export
                // writes.
                this.receivedData.pinCode = "";

                this.receivedData.inquiryReponse = fIOData.inquiryResponse[fIOData.inquiryResponse.Length - 1].ToString();
                this.receivedData.iOSAutoConnect = fIOData.iOSAutConnection[fIOData.iOSAutConnection.Length - 1].ToString();
                this.receivedData.saveDHCPInfo = fIOData.saveDHCP[fIOData.saveDHCP.Length - 1].ToString();

                dataLength = Convert.ToInt32(fIOData.DHCPTimeout[6] - 2);

                if (dataLength > 0)
                {
                    List<byte> strDataTemp = new List<byte>();
                    CharInt = 12;
                    for (int i = 0; i <= dataLength - 1; i++)
                    {
                        strDataTemp.Add(fIOData.DHCPTimeout[CharInt]);
                        CharInt = CharInt + 1;
                    }
                    // BitConverter.ToUInt16 reads the first two payload bytes in the platform byte
                    // order. On a little-endian machine, 0x2C 0x01 gives 300. A payload of a
                    // single byte makes it throw, which ends in the generic error.
                    this.receivedData.DHCPTimeout = BitConverter.ToUInt16(strDataTemp.ToArray(), 0).ToString(TextLookup.ResourceStrings.GetString(1828));
                }
                dataLength = Convert.ToInt32(fIOData.receiveTimeout[6] - 2);
                if (dataLength > 0)
                {
                    List<byte> strDataTemp = new List<byte>();
                    CharInt = 12;
                    for (int i = 0; i <= dataLength - 1; i++)
                    {
                        strDataTemp.Add(fIOData.receiveTimeout[CharInt]);
                        CharInt = CharInt + 1;
                    }
                    this.receivedData.receiveTimeout = BitConverter.ToUInt16(strDataTemp.ToArray(), 0).ToString(TextLookup.ResourceStrings.GetString(1828));
                }

                // USB serial mode comes from iSerialNumber. A zero at byte 0 gives position 0;
                // otherwise a zero at byte 2 gives position 1. When byte 2 is 1, a zero at byte 3
                // gives position 3 and anything else gives position 2 with stored text. Any other
                // byte 2 value falls back to position 0.
                if (fIOData.iSerialNumber[0] == 0)
                {
                    this.receivedData.usb_radioButtonPos = 0;
                }
                else
                if (fIOData.iSerialNumber[2] == 0)
                {
                    this.receivedData.usb_radioButtonPos = 1;
                }
                else
                if ((fIOData.iSerialNumber[2] == 1))
                {
                    if ((fIOData.iSerialNumber[3] == 0))
                    {
                        this.receivedData.usb_radioButtonPos = 3;
                    }
                    else
                    {
                        this.receivedData.usb_radioButtonPos = 2;

                        List<byte> strDataTemp = new List<byte>();

                        // The text runs from byte 3 up to the second-to-last byte, so the final
                        // byte is never part of it. A resource substring is then removed from the
                        // decoded result.
                        for (int i = 3; i <= fIOData.iSerialNumber.Length - 2; i++)
                        {
                            strDataTemp.Add(fIOData.iSerialNumber[i]);
                        }

                        string str = System.Text.Encoding.GetEncoding(TextLookup.ResourceStrings.GetString(1806)).GetString(strDataTemp.ToArray());

                        this.receivedData.inputiSerialNumber = str.Replace(TextLookup.ResourceStrings.GetString(1834), "");
                    }
                }
                else
                {
                    this.receivedData.usb_radioButtonPos = 0;
                }

                // The serial settings follow the same last-byte-as-decimal-text rule as the
                // wireless values above.
                this.receivedData.baudrate = fIOData.baudRate[fIOData.baudRate.Length - 1].ToString();
                this.receivedData.parity = fIOData.parity[fIOData.parity.Length - 1].ToString();

                this.receivedData.busyConditions = fIOData.busyControl[fIOData.busyControl.Length - 1].ToString();

                this.receivedData.flowControl = fIOData.flowControl[fIOData.flowControl.Length - 1].ToString();
                this.receivedData.printerBusy = fIOData.printerBusy[fIOData.printerBusy.Length - 1].ToString();
                this.receivedData.hostBusy = fIOData.hostBusy[fIOData.hostBusy.Length - 1].ToString();
                this.receivedData.Break = fIOData.Break[fIOData.Break.Length - 1].ToString();
                this.receivedData.busyThreshold = fIOData.busyThreshold[fIOData.busyThreshold.Length - 1].ToString();


                return true;
            }
            catch
            {
                string strErrMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1840));

                this.ShowMessage(strErrMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }
        /// <summary>
        /// Legacy-layout counterpart of ParseFileStruct, with the same id, DeviceInfo, interface
        /// and Previous* handling. It differs in several ways: it requires version bit 0x100, does
        /// not refine the model, reads the device name as zero-terminated text, and derives most
        /// on/off settings from bits of LegacyFunction[3]. Those settings are stored as one of two
        /// resource strings, 408 or 446.
        /// </summary>
        private bool ParseLegacyFileStruct(LegacyFileStruct fIOData)
        {
            try
            {
                int CharInt = 0;
                int dataLength = 0;

                this.receivedData = new ReceivedData();

                // A newer-layout version of 16 (0x10) lacks bit 0x100 and is rejected here; the
                // legacy value 272 passes.
                if ((NibblesToInt(fIOData.fileVer) & 0x100) != 0x100)
                {
                    string strMessage = BelreNia.Properties.Resources.ERR_MSG_FILE_DATA_INVALID;
                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                int driverId = NibblesToInt(fIOData.printerId);

                int typeId = NibblesToInt(fIOData.typeId);

                if (this.TrySelectModel(driverId, typeId) == false)
                {
                    string strMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_FILE_PRNID1 + messagePrefix + BelreNia.Properties.Resources.ERR_MSG_FILE_PRNID2);

                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                PrinterId = driverId.ToString();

                PrinterTypeId = typeId.ToString();

                if (this.IsSameConnection() == false)
                {

                    AutoDetect = false;
                    DeviceInfo = CreatePrinterInfo(PrinterModel);

                    if (DeviceInfo == null)
                    {
                        string strMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1762));

                        this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                        return false;
                    }
                }

                int nsMasterIfType = Convert.ToInt32(fIOData.connectType[0]);

                bool bSupported = true;

                switch (nsMasterIfType)
                {
                    case 0:

                        if (DeviceInfo.btInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    case 1:

                        if (DeviceInfo.lanInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    case 2:

                        if (DeviceInfo.usbInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    case 3:

                        if (DeviceInfo.serialInfo.IFSupported == false)
                        {
                            bSupported = false;
                        }
                        break;

                    default:
                        bSupported = false;
                        break;
                }
                if (bSupported == false)
                {
                    string strMessage = BelreNia.Properties.Resources.ERR_MSG_FILE_DATA_INVALID;

                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }
                PreviousPrinterId = PrinterId;
                PreviousPrinterTypeId = PrinterTypeId;
                PreviousPortType = nsMasterIfType;
                PreviousPrinterModel = PrinterModel;
                this.receivedData.connectType = nsMasterIfType;
                PortType = nsMasterIfType;

                // The loop runs i from 0 to 40, so at most 41 bytes are taken, from index 3 to 43,
                // stopping at the first zero byte. Example: 'A', 'B', 0 at indexes 3 to 5 yields a
                // two-byte name. btDeviceName needs at least 44 bytes when no zero byte appears
                // earlier.
                dataLength = 44;
                var strDataTemp = new List<byte>();

                CharInt = 3;
                for (int i = 0; i <= dataLength - 4; i++)
                {
                   if(fIOData.btDeviceName[CharInt]==0)
                    {
                        break;
                    }
                    strDataTemp.Add(fIOData.btDeviceName[CharInt]);
                    CharInt = CharInt + 1;
                }
                
                this.receivedData.deviceName = System.Text.Encoding.GetEncoding(TextLookup.ResourceStrings.GetString(1806)).GetString(strDataTemp.ToArray());
                

                // Keeps the raw flag byte alongside the decoded strings. The same byte is stored
                // again in legacySerialFlags below.
                legacyBtFlags = fIOData.LegacyFunction[3];

                // For these three wireless settings, a set bit maps to resource 408 and a clear
                // bit to 446. Bit 0x01 drives iOSAutoConnect, 0x02 securityMode and 0x04
                // inquiryReponse.
                if ((fIOData.LegacyFunction[3] & 0x01) == 0x01)
                {
                    this.receivedData.iOSAutoConnect = TextLookup.ResourceStrings.GetString(408);


                }
                else
                {
                    this.receivedData.iOSAutoConnect = TextLookup.ResourceStrings.GetString(446);


                }
                if ((fIOData.LegacyFunction[3] & 0x02) == 0x02)
                {
                    this.receivedData.securityMode = TextLookup.ResourceStrings.GetString(408);


                }
                else
                {
                    this.receivedData.securityMode = TextLookup.ResourceStrings.GetString(446);


                }
                if ((fIOData.LegacyFunction[3] & 0x04) == 0x04)
                {
                    this.receivedData.inquiryReponse = TextLookup.ResourceStrings.GetString(408);


                }
                else
                {
                    this.receivedData.inquiryReponse = TextLookup.ResourceStrings.GetString(446);


                }
                this.receivedData.pinCode = "";

                this.receivedData.saveDHCPInfo = fIOData.saveDHCP[fIOData.saveDHCP.Length - 1].ToString();

                dataLength = Convert.ToInt32(fIOData.DHCPTimeout[6] - 2);


                if (dataLength > 0)
                {
                    // The list still holds the device name bytes and must be cleared, or those
                    // bytes would be decoded as part of the timeout value.
                    strDataTemp.Clear();

                    CharInt = 12;
                    for (int i = 0; i <= dataLength - 1; i++)
                    {
                        strDataTemp.Add(fIOData.DHCPTimeout[CharInt]);

                        CharInt = CharInt + 1;
                    }
                    this.receivedData.DHCPTimeout = BitConverter.ToUInt16(strDataTemp.ToArray(), 0).ToString(TextLookup.ResourceStrings.GetString(1828));
                }

                dataLength = Convert.ToInt32(fIOData.receiveTimeout[6] - 2);

                if (dataLength > 0)
                {
                    strDataTemp.Clear();

                    CharInt = 12;
                    for (int i = 0; i <= dataLength - 1; i++)
                    {
                        strDataTemp.Add(fIOData.receiveTimeout[CharInt]);
                        CharInt = CharInt + 1;
                    }

                    this.receivedData.receiveTimeout = BitConverter.ToUInt16(strDataTemp.ToArray(), 0).ToString(TextLookup.ResourceStrings.GetString(1828));
                }

                if (fIOData.iSerialNumber[0] == 0)
                {
                    this.receivedData.usb_radioButtonPos = 0;
                }
                else
                if (fIOData.iSerialNumber[2] == 0)
                {
                    this.receivedData.usb_radioButtonPos = 1;
                }
                else
                if ((fIOData.iSerialNumber[2] == 1))
                {
                    if ((fIOData.iSerialNumber[3] == 0))
                    {
                        this.receivedData.usb_radioButtonPos = 3;
                    }
                    else
                    {
                        this.receivedData.usb_radioButtonPos = 2;

                        // A separate list is used here because strDataTemp may still hold timeout
                        // bytes.
                        var strDataTemp2 = new List<byte>();

                        for (int i = 3; i <= fIOData.iSerialNumber.Length - 2; i++)
                        {
                            strDataTemp2.Add(fIOData.iSerialNumber[i]);
                        }

                        string str = System.Text.Encoding.GetEncoding(TextLookup.ResourceStrings.GetString(1806)).GetString(strDataTemp2.ToArray());

                        this.receivedData.inputiSerialNumber = str.Replace(TextLookup.ResourceStrings.GetString(1834), "");
                    }
                }
                else
                {
                    this.receivedData.usb_radioButtonPos = 0;
                }

                legacySerialFlags = fIOData.LegacyFunction[3];


                // Baud rate and parity are not read from a legacy file; both are always set to
                // resource 408.
                this.receivedData.baudrate = TextLookup.ResourceStrings.GetString(408);
                this.receivedData.parity = TextLookup.ResourceStrings.GetString(408);
                // For the serial settings, the mapping is reversed: a set bit gives 446 and a
                // clear bit 408. Bit 0x04 is shared with inquiryReponse above. Example:
                // LegacyFunction[3] = 0x05 gives busyConditions 446, flowControl 408, and
                // inquiryReponse 408.
                if ((fIOData.LegacyFunction[3] & 0x04) == 0x04)
                {

                    this.receivedData.busyConditions = TextLookup.ResourceStrings.GetString(446);
                }
                else
                {
                    this.receivedData.busyConditions = TextLookup.ResourceStrings.GetString(408);
                }
                if ((fIOData.LegacyFunction[3] & 0x10) == 0x10)
                {
                    this.receivedData.flowControl = TextLookup.ResourceStrings.GetString(446);
                }
                else
                {
                    this.receivedData.flowControl = TextLookup.ResourceStrings.GetString(408);
                }
                if ((fIOData.LegacyFunction[3] & 0x20) == 0x20)
                {
                    this.receivedData.printerBusy = TextLookup.ResourceStrings.GetString(446);
                }
                else
                {
                    this.receivedData.printerBusy = TextLookup.ResourceStrings.GetString(408);
                }
                if ((fIOData.LegacyFunction[3] & 0x40) == 0x40)
                {
                    this.receivedData.hostBusy = TextLookup.ResourceStrings.GetString(446);
                }
                else
                {
                    this.receivedData.hostBusy = TextLookup.ResourceStrings.GetString(408);
                }
                if ((fIOData.LegacyFunction[3] & 0x80) == 0x80)
                {
                    this.receivedData.Break = TextLookup.ResourceStrings.GetString(446);
                }
                else
                {
                    this.receivedData.Break = TextLookup.ResourceStrings.GetString(408);
                }

                if ((fIOData.LegacyFunction[3] & 0x08) == 0x08)
                {
                    this.receivedData.busyThreshold = TextLookup.ResourceStrings.GetString(446);
                }
                else
                {
                    this.receivedData.busyThreshold = TextLookup.ResourceStrings.GetString(408);
                }

                return true;
            }
            catch
            {
                string strErrMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1840));

                this.ShowMessage(strErrMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }
        /// <summary>
        /// Reads and parses a newer-layout file, then switches the form to config mode. It clears
        /// labels and the stored device name and hides the wireless, security and IP controls
        /// before calling InitSettings on the parsed data. A false result from either read or parse
        /// returns at once, because those methods have already shown their own message. The catch
        /// here covers exceptions thrown by the UI steps.
        /// </summary>
        private bool LoadSettingsFile(string fileName)
        {
            FileStruct fileData = new FileStruct();

            try
            {
                if (!this.ReadFileStruct(fileName, ref fileData))
                {
                    return false;
                }
                if (!this.ParseFileStruct(fileData))
                {
                    return false;
                }

                // Config mode is applied before the labels and controls are reset, so the hiding
                // below is the last visibility change made to these controls here.
                this.ApplyInterfaceMode(InterfaceMode.Config);
                printerSerialNumberLabel.Text = "";
                currentSerialLabel.Text = "";
                dipBaudrateLabel.Visible = false;
                dipBaudrateLabel.Text = "";
                dipParityLabel.Visible = false;
                dipParityLabel.Text = "";
                resetButton.Enabled = false;
                deviceName = "";
                resetButton.Enabled = false;
                resetButton.Visible = true;
                OperationModeComboBox.Hide();
                operationModeLabel.Hide();

                // Only this newer-layout load hides the wireless and address controls;
                // LoadLegacySettingsFile leaves them as they are.
                ssidTextBox.Hide();
                ssidLabel.Hide();

                GhzChannelComboBox.Hide();

                ghzChannelLabel.Hide();
                SecurityProtocolComboBox.Hide();
                securityProtocolLabel.Hide();
                cipherTypeComboBox.Hide();
                cipherTypeLabel.Hide();


                NetworkKeyTextBox.Hide();
                networkKeyLabel.Hide();
                AuthenticationComboBox.Hide();
                authenticationLabel.Hide();
                userTextBox.Hide();
                userLabel.Hide();
                passwordTextBox.Hide();
                passwordLabel.Hide();
                anonymousIdTextBox.Hide();
                anonymousIdLabel.Hide();
                wepTypeComboBox.Hide();
                wepTypeLabel.Hide();
                EncryptionTypeComboBox.Hide();
                encryptionTypeLabel.Hide();
                WepKeyIndexComboBox.Hide();
                wepKeyIndexLabel.Hide();
                wepKeyTextBox.Hide();
                wepKeyLabel.Hide();
                DhcpModeComboBox.Hide();
                dhcpModeLabel.Hide();
                SetIpAddressVisible(false);
                SetSubnetMaskVisible(false);
                SetDefaultGatewayVisible(false);
                // InitSettings runs last, on the receivedData that the parse step just created.
                this.receivedData.InitSettings();
                return true;
            }
            catch (System.Exception)
            {
                string strErrMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1884));

                this.ShowMessage(strErrMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }
        /// <summary>
        /// Same read, parse and config-mode sequence for the legacy layout. It performs fewer UI
        /// resets than LoadSettingsFile.
        /// </summary>
        private bool LoadLegacySettingsFile(string fileName)
        {
            LegacyFileStruct fileData = new LegacyFileStruct();

            try
            {
                if (!this.ReadLegacyFile(fileName, ref fileData))
                {
                    return false;
                }
                if (!this.ParseLegacyFileStruct(fileData))
                {
                    return false;
                }

                this.ApplyInterfaceMode(InterfaceMode.Config);
                printerSerialNumberLabel.Text = "";
                currentSerialLabel.Text = "";
                dipBaudrateLabel.Visible = false;
                dipBaudrateLabel.Text = "";
                dipParityLabel.Visible = false;
                dipParityLabel.Text = "";
                resetButton.Enabled = false;
                deviceName = "";
                this.receivedData.InitSettings();
                return true;
            }
            catch (System.Exception)
            {
                string strErrMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + TextLookup.ResourceStrings.GetString(1884));

                this.ShowMessage(strErrMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }
        /// <summary>
        /// Fills the struct's fields in the order returned by GetFields. Each field's current array
        /// length decides how many bytes ReadBytes takes, and the result is stored back into that
        /// field through SetValue. Any exception while opening or reading, including a field that
        /// is not a byte array, is reported as a file-open error.
        /// </summary>
        private bool ReadFileStruct(string fileName, ref FileStruct FIOData)
        {
            System.IO.FileStream inFile = null;
            System.IO.BinaryReader BinaryReader = null;

            try
            {
                int cnt = 0;

                // FileMode.Open throws for a missing file. FileShare.ReadWrite lets the file be
                // read while another process has it open for writing.
                inFile = File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

                BinaryReader = new System.IO.BinaryReader(inFile);

                foreach (FieldInfo cur in typeof(FileStruct).GetFields())
                {

                    // The initial array read here is used only for its length. Every public field
                    // of FileStruct must be a byte array, or this cast throws.
                    byte[] curD = (byte[])cur.GetValue(FIOData);

                    cur.SetValue(FIOData, BinaryReader.ReadBytes(curD.Length));

                    // The length is taken from the stored result and not from curD. At end of
                    // stream, ReadBytes returns a shorter or empty array, so the total shows how
                    // many bytes were actually present.
                    cnt += ((byte[])cur.GetValue(FIOData)).Length;
                }

                // cnt adds up the bytes actually read; ReadBytes returns a shorter array at end of
                // stream, so a truncated file fails against the 390-byte size written by
                // FillFileHeader.
                if (cnt != 390)
                {
                    string strMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_FILE_READ_SIZE);

                    this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                    return false;
                }

                return true;
            }
            catch (System.Exception)
            {
                string strMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_FILE_OPEN);

                this.ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                return false;
            }
            finally
            {
                // Runs on success, size failure and exceptions alike. Closing the reader also
                // closes the underlying stream, and the later Close on inFile is harmless on an
                // already closed FileStream.
                if (BinaryReader != null)
                {
                    BinaryReader.Close();
                }

                if (inFile != null)
                {
                    inFile.Close();
                }
            }
        }
    }
}
