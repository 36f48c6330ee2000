/*
 * Has the same byte layout as FileStruct up to associationModel, with every shared field the same
 * length. Where FileStruct ends with a 57-byte dataReserved tail, this class ends with a 13-byte
 * LegacyFunction slot. The arrays therefore total 346 bytes instead of 390. The header and footer
 * markers are identical in both classes, so the two forms cannot be told apart by those bytes
 * alone.
 */
namespace BelreNia
{
    public class LegacyFileStruct
    {
        public byte[] fileHeader;
        public byte[] fileVer;
        public byte[] fileSize;
        public byte[] printerId;
        public byte[] connectType;
        public byte[] typeId;
        public byte[] Reserved;
        public byte[] fileFooter;
        public byte[] iOSAutConnection;
        public byte[] securityMode;
        public byte[] profileMode;
        public byte[] inquiryResponse;
        public byte[] btDeviceName;
        public byte[] pinCode;
        public byte[] DHCPTimeout;
        public byte[] saveDHCP;
        public byte[] receiveTimeout;
        public byte[] iSerialNumber;
        public byte[] baudRate;
        public byte[] parity;
        public byte[] busyControl;
        public byte[] flowControl;
        public byte[] printerBusy;
        public byte[] hostBusy;
        public byte[] Break;
        public byte[] busyThreshold;
        public byte[] associationModel;
        public byte[] LegacyFunction;

        public LegacyFileStruct()
        {
            fileHeader = new byte[] { 0x13, 0x28 };
            fileVer = new byte[4];
            fileSize = new byte[4];
            printerId = new byte[4];
            connectType = new byte[1];
            typeId = new byte[4];
            Reserved = new byte[11];
            // fileFooter closes the 31-byte header group, and the 13-byte setting slots follow it.
            fileFooter = new byte[] { 0x29 };
            iOSAutConnection = new byte[13];
            securityMode = new byte[13];
            profileMode = new byte[13];
            inquiryResponse = new byte[13];
            btDeviceName = new byte[44];
            pinCode = new byte[28];
            DHCPTimeout = new byte[14];
            saveDHCP = new byte[13];
            receiveTimeout = new byte[14];
            iSerialNumber = new byte[20];
            baudRate = new byte[13];
            parity = new byte[13];
            busyControl = new byte[13];
            flowControl = new byte[13];
            printerBusy = new byte[13];
            hostBusy = new byte[13];
            Break = new byte[13];
            busyThreshold = new byte[13];
            associationModel = new byte[13];
            // LegacyFunction takes the place of dataReserved and is 44 bytes shorter, 13 against
            // 57.
            LegacyFunction = new byte[13];
        }
    }
}
