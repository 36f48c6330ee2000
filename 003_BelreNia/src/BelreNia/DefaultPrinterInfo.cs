/*
 * Fills in the defaults for the SP2889 model on top of BaseInfo: its name, the two connection
 * types it offers, the Bluetooth choice lists keyed by enum values, and which Bluetooth options
 * and interfaces are switched off. Every change happens in the constructor, so each new instance
 * starts from these values.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class DefaultPrinterInfo : BaseInfo
    {
        public DefaultPrinterInfo()
        {
            defDeviceName = "SP2889";
            hasOtherConnection = true;
            // Connection types are stored as the int values of MainForm.ConnectType, so code that
            // reads this list compares ints, not enum members.
            availableConnections = new List<int> { (int)MainForm.ConnectType.Serial, (int)MainForm.ConnectType.Bluetooth };
            // Reusing defDeviceName keeps the Bluetooth name default equal to the model name.
            btInfo.deviceName.defaultVal = defDeviceName;
            btInfo.securityMode.defaultVal = SELECT_VALUE;
            btInfo.securityMode.items = new Dictionary<int, string>
            {
                { (int)SecurityMode.SSP, Resources.SSP },
                { (int)SecurityMode.PinCode, Resources.PINCODE },
            };
            btInfo.profileMode.itemEnabled = false;
            btInfo.inquiryResponse.defaultVal = SELECT_VALUE;
            btInfo.inquiryResponse.items = new Dictionary<int, string>
            {
                { (int)PAIRMode.Connected, Resources.PAIRING },
                { (int)PAIRMode.Always, Resources.ALWAYS },
            };
            btInfo.iOSAutoConnection.defaultVal = SELECT_VALUE;
            btInfo.iOSAutoConnection.items = new Dictionary<int, string>
            {
                { (int)IOSAutoCon.Disable, Resources.DISABLE },
                { (int)IOSAutoCon.Enable, Resources.ENABLE },
            };
            btInfo.associationModel.itemEnabled = false;
            // Keys are the BtAssociationModel values 0 and 1; the list is filled even though
            // itemEnabled is false above.
            btInfo.associationModel.items = new Dictionary<int, string>
            {
                { (int)MainForm.BtAssociationModel.Justworks, Resources.ASSOCIATION_JUSTWORKS },
                { (int)MainForm.BtAssociationModel.Numeric, Resources.ASSOCIATION_NUMERICCOMPARISON },
            };
            lanInfo.IFSupported = false;
            serialInfo.IFSupported = false;
        }
    }
}
