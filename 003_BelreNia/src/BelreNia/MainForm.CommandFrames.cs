using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// get the version of this program
        /// </summary>
        private string GetProductVersionString()
        {
            try
            {
                // Reading the product attribute also stores the product name in messagePrefix.
                // Other messages use that field, so this call has side effects beyond its return
                // value.
                AssemblyProductAttribute appInfo = (AssemblyProductAttribute)Attribute.GetCustomAttribute(
                    Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));

                messagePrefix = appInfo.Product;

                // (Large version + minor version + Build number)
                Version fileVer = Assembly.GetExecutingAssembly().GetName().Version;
                Version compVer = new Version(fileVer.Major, fileVer.Minor, fileVer.Build);

                return messagePrefix + mGlbConst.Def_BSPACE + compVer.ToString();
            }
            catch
            {
                // An empty string means the version could not be read. In that case messagePrefix
                // may not have been set.
                return "";
            }
        }

        #region        
        /******************** Create a data string to be sent ********************/

        /// <summary>
        /// Creating a bluetoth transmission data string
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="type"></param>
        /// <param name="toWrite"></param>
        private List<byte> BuildBluetoothInfoCommand(int kind, int type, byte[] toWrite)
        {
            // Layout is the command bytes, then a 4-byte little-endian length, then kind, type and
            // data. The length counts the kind and type bytes plus the data: a 3-byte payload
            // gives 5, 0, 0, 0.
            List<byte> sendData = new List<byte>();

            sendData.AddRange(Command.BLUETOOTH_INFO);          // command
            // Only the low length byte is computed and the other three are fixed at zero. The
            // payload must therefore be at most 253 bytes, or the cast wraps.
            sendData.Add((byte)(2 + toWrite.Length));   // Len_L
            sendData.Add(0x00);                         // Len_L
            sendData.Add(0x00);                         // Len_H
            sendData.Add(0x00);                         // Len_H

            // kind and type are cut to one byte each, so values above 255 lose their high bits.
            sendData.Add((byte)kind);                    // kind
            sendData.Add((byte)type);                    // type

            sendData.AddRange(toWrite);                 // data

            return sendData;
        }

        /// <summary>
        /// Creating LAN transmission data string
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="type"></param>
        /// <param name="toWrite"></param>
        private List<byte> BuildLanInfoCommand(int kind, int type, byte[] toWrite)
        {
            // Same frame layout and 253-byte payload limit as the Bluetooth command, with the LAN
            // command prefix.
            List<byte> sendData = new List<byte>();

            sendData.AddRange(Command.LAN_INFO);                // command
            sendData.Add((byte)(2 + toWrite.Length));   // Len_L
            sendData.Add(0x00);                         // Len_L
            sendData.Add(0x00);                         // Len_H
            sendData.Add(0x00);                         // Len_H

            sendData.Add((byte)kind);                    // kind
            sendData.Add((byte)type);                    // type

            sendData.AddRange(toWrite);                 // data

            return sendData;
        }

        /// <summary>
        /// Creating a Serial transmission data string
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="type"></param>
        /// <param name="toWrite"></param>
        private List<byte> BuildSerialInfoCommand(int kind, int type, byte[] toWrite)
        {
            // Same frame layout and 253-byte payload limit as the Bluetooth command, with the
            // serial command prefix.
            List<byte> sendData = new List<byte>();

            sendData.AddRange(Command.SERIAL_INFO);             // command
            sendData.Add((byte)(2 + toWrite.Length));   // Len_L
            sendData.Add(0x00);                         // Len_L
            sendData.Add(0x00);                         // Len_H
            sendData.Add(0x00);                         // Len_H

            sendData.Add((byte)kind);                    // kind
            sendData.Add((byte)type);                    // type

            sendData.AddRange(toWrite);                 // data

            return sendData;
        }

        /// <summary>
        /// Creating the data string that reads the Function Settings
        /// </summary>
        private List<byte> BuildGetFunctionSettingsCommand()
        {
            // The read request is the command bytes alone, with no length or payload.
            List<byte> sendData = new List<byte>();

            sendData.AddRange(Command.GET_FUNCTION_SETTINGS);                // command

            return sendData;
        }

        /// <summary>
        /// Creating transfer data string (reference ASCII) in Function Settings
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="toWrite"></param>
        private List<byte> BuildChangeFunctionSettingsCommand(int kind, byte[] toWrite)
        {
            // This frame has no length field. It is the command bytes, one kind byte, the data,
            // and a closing pair 1, 0, so the device finds the end from that pair.
            List<byte> sendData = new List<byte>();

            sendData.AddRange(Command.CHANGE_FUNCTION_SETTINGS);    // command

            sendData.Add((byte)kind);                   // data_type(iBUTTON)
            sendData.AddRange(toWrite);                 // data

            // The closing pair must always come last, after all data bytes.
            sendData.Add((byte)1);                          // swiEnd
            sendData.Add((byte)0);                              // swiEnd

            return sendData;
        }

        /// <summary>
        /// Creating a Bluetoth Legacy transmission data string
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="toWrite"></param>
        private List<byte> BuildLegacyBluetoothInfoCommand(int kind, byte[] toWrite)
        {
            // The legacy frame is the command bytes, the kind byte and the data only, with no
            // length and no type byte.
            List<byte> sendData = new List<byte>();

            sendData.AddRange(Command.LEGACY_BLUETOOTH_INFO);   // command
            sendData.Add((byte)kind);                   // kind
            sendData.AddRange(toWrite);                 // data

            return sendData;
        }
        #endregion
    }
}
