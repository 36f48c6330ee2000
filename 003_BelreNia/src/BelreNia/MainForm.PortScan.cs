// Ignore Spelling: pb usb
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BelreNia.Properties;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Values are 0 for Justworks and 1 for Numeric; DefaultPrinterInfo uses these ints as keys
        /// of its association model choice list.
        /// </summary>
        public enum BtAssociationModel
        {
            Justworks, Numeric
        }

        /// <summary>
        /// Members carry explicit, non-consecutive values, so their order here says nothing about
        /// the numbers a cast produces.
        /// </summary>
        public enum OpenType
        {
            FriendlyName = 2,
            ESCPort = 1,
            SLPPort = 161,
            NoASBPort = 0x0091,
        }

        /// <summary>
        /// Parameterless delegate handed to Control.Invoke, which runs it on the thread that owns
        /// the form.
        /// </summary>
        private delegate void UiAction();

        /// <summary>
        /// Holds what one port scan needs: the timer that triggers it, the form it updates, the
        /// port name to look for and the result. The two UiAction fields cache delegates so they
        /// are created once per context and reused on later scans.
        /// </summary>
        private sealed class PortScanContext
        {
            public System.Timers.Timer ScanTimer;
            public MainForm Owner;
            public bool portFound;
            public string portName;
            public UiAction NoPortAction;
            public UiAction PortFoundAction;

            /// <summary>
            /// Runs when the scan timer fires. It stops the timer so the handler runs once per
            /// start, switches the buttons depending on whether the port list has entries, and
            /// picks the list entry to select. It then reports through AutoDetect whether the
            /// requested port was found. UI changes go through Owner.Invoke, because
            /// System.Timers.Timer raises Elapsed on a pool thread unless a SynchronizingObject is
            /// set.
            /// </summary>
            internal void OnScanTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                // The chosen index is kept in its own object so the ApplySelection delegate,
                // invoked later, can read it on the UI thread.
                SelectionContext selection = new SelectionContext();
                selection.Parent = this;
                ScanTimer.Stop();
                if (Owner.ItemSelector.Items.Count < 1)
                {
                    // The ?? creates the delegate on first use and stores it in the field, so
                    // later scans reuse the same instance.
                    Owner.Invoke(NoPortAction ?? (NoPortAction = new UiAction(DisablePortControls)));
                    string message = string.Format(Resources.ERR_MSG_NO_PORT);
                    Owner.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    Owner.Invoke(PortFoundAction ?? (PortFoundAction = new UiAction(EnablePortControls)));
                }

                selection.ComboIndex = 0;
                // portFound is reset on each scan so a match from an earlier run does not carry
                // over.
                portFound = false;
                // A requested name is searched for first. FindString returns the first item that
                // starts with the text, ignoring case, so "COM1" would match "COM10" if that item
                // came first.
                if (portName.Length != 0)
                {
                    selection.ComboIndex = Owner.ItemSelector.FindString(portName);
                    if (selection.ComboIndex >= 0)
                    {
                        portFound = true;
                    }
                }
                else
                {
                    // With no requested name, the value ExchangeRegistryValue returns for a null
                    // argument is searched instead. A hit there selects the entry but leaves
                    // portFound false, so AutoDetect reports only a match on the requested name.
                    string savedPort = Owner.ExchangeRegistryValue(null);
                    if (savedPort != null)
                    {
                        selection.ComboIndex = Owner.ItemSelector.FindString(savedPort);
                    }
                }

                // FindString returns -1 when nothing matches, and that becomes the first item, so
                // SelectedIndex is always valid if the list has items. An empty list gets no
                // selection, and its controls stay as DisablePortControls left them.
                if (selection.ComboIndex < 0)
                {
                    selection.ComboIndex = 0;
                }
                if (Owner.ItemSelector.Items.Count > 0)
                {
                    // Invoke blocks this timer thread until ApplySelection has finished on the UI
                    // thread.
                    Owner.Invoke(new UiAction(selection.ApplySelection));
                }
                // AutoDetect becomes true only when portName was non-empty and FindString matched
                // it.
                Owner.AutoDetect = portFound;
            }

            /// <summary>
            /// Runs on the UI thread when the port list is empty. It turns off the general controls
            /// and the scan, search and save buttons but leaves ConnectButton enabled.
            /// </summary>
            internal void DisablePortControls()
            {
                Owner.EnableControls(false);
                Owner.ScanButton.Enabled = false;
                Owner.searchButton.Enabled = false;
                Owner.saveButton.Enabled = false;
                Owner.ConnectButton.Enabled = true;
            }

            /// <summary>
            /// Only reverses the three button changes; it neither calls EnableControls nor touches
            /// ConnectButton, which ApplySelection enables.
            /// </summary>
            internal void EnablePortControls()
            {
                Owner.ScanButton.Enabled = true;
                Owner.searchButton.Enabled = true;
                Owner.saveButton.Enabled = true;
            }
        }

        /// <summary>
        /// Carries one chosen index from the timer thread to ApplySelection, and Parent gives the
        /// way back to the form.
        /// </summary>
        private sealed class SelectionContext
        {
            public int ComboIndex;
            public PortScanContext Parent;

            internal void ApplySelection()
            {
                // ComboIndex is at least 0 here and the list has items, because OnScanTimerElapsed
                // invokes this only after both checks.
                Parent.Owner.ItemSelector.SelectedIndex = ComboIndex;
                Parent.Owner.ItemSelector.Enabled = true;
                Parent.Owner.ConnectButton.Enabled = true;
            }
        }


        #region Windows API / DCB

        /// <summary>
        /// Managed copy of the Win32 serial DCB structure. C# structs are laid out sequentially by
        /// default and static fields take no room, so the instance fields map in order onto the
        /// native DCB. That order is two uints, a 32-bit flag word, then the limits, sizes and
        /// control characters.
        /// </summary>
        public struct Dcb
        {
            /// <summary>
            /// Win32 reads this as the byte size of the DCB.
            /// </summary>
            internal uint DcbLength;
            /// <summary>
            /// Baud rate at which the communications device operates
            /// </summary>
            internal uint BaudRate;

            /// <summary>
            /// Packs the Win32 DCB bit fields into one 32-bit value. CreateMask() gives 1 and each
            /// CreateMask(previous) doubles it. So Binary is bit 0 (1), CheckParity bit 1 (2),
            /// OutxCtsFlow bit 2 (4) and OutxDsrFlow bit 3 (8).
            /// </summary>
            private System.Collections.Specialized.BitVector32 Flags;

            //   Binary Mode (skip EOF check)
            private static readonly int BinaryMask = System.Collections.Specialized.BitVector32.CreateMask();
            //   Enable parity checking
            private static readonly int CheckParityMask = System.Collections.Specialized.BitVector32.CreateMask(BinaryMask);
            //   CTS handshaking on output
            private static readonly int OutxCtsFlowMask = System.Collections.Specialized.BitVector32.CreateMask(CheckParityMask);
            //   DSR handshaking on output
            private static readonly int OutxDsrFlowMask = System.Collections.Specialized.BitVector32.CreateMask(OutxCtsFlowMask);

            // DTR Flow control  (2 bits)
            //   DSR sensitivity
            private static readonly int DsrSensitivityMask = 
                System.Collections.Specialized.BitVector32.CreateMask(
                    System.Collections.Specialized.BitVector32.CreateMask(
                        System.Collections.Specialized.BitVector32.CreateMask(OutxDsrFlowMask)));
            //   Continue TX when Xoff sent
            private static readonly int TxContinueOnXoffMask = System.Collections.Specialized.BitVector32.CreateMask(DsrSensitivityMask);
            //   Enable output X-ON/X-OFF
            private static readonly int OutXMask = System.Collections.Specialized.BitVector32.CreateMask(TxContinueOnXoffMask);
            //   Enable input X-ON/X-OFF
            private static readonly int InXMask = System.Collections.Specialized.BitVector32.CreateMask(OutXMask);
            //   Enable Err Replacement
            private static readonly int ReplaceErrorCharMask = System.Collections.Specialized.BitVector32.CreateMask(InXMask);
            //   Enable Null stripping
            private static readonly int NullMask = System.Collections.Specialized.BitVector32.CreateMask(ReplaceErrorCharMask);
            // 2 bits, RTS flow control 
            //   abort all I/O's on error
            private static readonly int AbortOnErrorMask = 
                System.Collections.Specialized.BitVector32.CreateMask(
                    System.Collections.Specialized.BitVector32.CreateMask(
                        System.Collections.Specialized.BitVector32.CreateMask(NullMask)));
            //   Reserved 

            //   Should be 0 
            private readonly ushort Reserved;

            //   minimum bytes in input buffer before XON sent
            internal ushort XonLimit;
            //   minimum bytes in input buffer before XOFF sent
            internal ushort XoffLimit;
            //   number of bits/byte, 4-8
            internal byte ByteSize;
            // Win32 parity, 0-PARITY_NONE, 1-PARITY_ODD, 2-PARITY_EVEN, 3-PARITY_MARK, 4-PARITY_SPACE
            internal byte Parity;
            /// <summary>
            /// Parity and StopBitMode are single bytes, as Win32 has them, so the fields after
            /// them and the size taken from this struct match the Win32 DCB.
            /// </summary>
            internal byte StopBitMode;
            /// <summary>
            /// Sets the character used to xon.
            /// </summary>
            internal sbyte XonChar;
            /// <summary>
            /// Sets the character used to xoff.
            /// </summary>
            internal sbyte XoffChar;
            /// <summary>
            /// Sets the error character. This character is used to replace bytes received with parity errors.
            /// </summary>
            internal sbyte ErrorChar;
            internal sbyte EofChar;
            internal sbyte EvtChar;

            //   Reserved; Do Not Use
            private readonly ushort Reserved1;

            #region Bit Settings
            public bool Binary
            {
                get
                {
                    return Flags[BinaryMask];
                }
                set
                {
                    Flags[BinaryMask] = value;
                }
            }
            public bool CheckParity
            {
                get
                {
                    return Flags[CheckParityMask];
                }
                set
                {
                    Flags[CheckParityMask] = value;
                }
            }
            public bool OutxCtsFlow
            {
                get
                {
                    return Flags[OutxCtsFlowMask];
                }
                set
                {
                    Flags[OutxCtsFlowMask] = value;
                }
            }
            public bool OutxDsrFlow
            {
                get
                {
                    return Flags[OutxDsrFlowMask];
                }
                set
                {
                    Flags[OutxDsrFlowMask] = value;
                }
            }
            /// <summary>
            /// Five nested sections: four 1-bit sections at offsets 0 to 3 step over the first four
            /// flag bits. The outer section, with maximum 2, then takes two bits at offset 4, so
            /// DTR control lives in bits 4 and 5, the gap the masks skip.
            /// </summary>
            private static readonly System.Collections.Specialized.BitVector32.Section DtrControlSection =
                System.Collections.Specialized.BitVector32.CreateSection(2,
                    System.Collections.Specialized.BitVector32.CreateSection(1,
                        System.Collections.Specialized.BitVector32.CreateSection(1,
                            System.Collections.Specialized.BitVector32.CreateSection(1,
                                System.Collections.Specialized.BitVector32.CreateSection(1)))));

            /// <summary>
            /// Reads and writes the 2-bit value as the DtrControl enum; Disable, Enable and
            /// Handshake are 0, 1 and 2, all within the section's maximum.
            /// </summary>
            public DtrControl DtrControl
            {
                get
                {
                    return (DtrControl)Flags[DtrControlSection];
                }
                set
                {
                    Flags[DtrControlSection] = (int)value;
                }
            }

            /// <summary>
            /// Three nested CreateMask calls starting from 8 give 16, 32 and then 64, so
            /// DsrSensitivity is bit 6 and bits 4 and 5 stay free for DtrControl. The following
            /// masks are 128, 256, 512, 1024 and 2048, which places TxContinueOnXoff, OutX, InX,
            /// ReplaceErrorChar and Null on bits 7 to 11.
            /// </summary>
            public bool DsrSensitivity
            {
                get
                {
                    return Flags[DsrSensitivityMask];
                }
                set
                {
                    Flags[DsrSensitivityMask] = value;
                }
            }
            public bool TxContinueOnXoff
            {
                get
                {
                    return Flags[TxContinueOnXoffMask];
                }
                set
                {
                    Flags[TxContinueOnXoffMask] = value;
                }
            }
            public bool OutX
            {
                get
                {
                    return Flags[OutXMask];
                }
                set
                {
                    Flags[OutXMask] = value;
                }
            }
            public bool InX
            {
                get
                {
                    return Flags[InXMask];
                }
                set
                {
                    Flags[InXMask] = value;
                }
            }
            public bool ReplaceErrorChar
            {
                get
                {
                    return Flags[ReplaceErrorCharMask];
                }
                set
                {
                    Flags[ReplaceErrorCharMask] = value;
                }
            }
            public bool Null
            {
                get
                {
                    return Flags[NullMask];
                }
                set
                {
                    Flags[NullMask] = value;
                }
            }

            /// <summary>
            /// Built on top of DtrControlSection: six 1-bit sections step over offsets 6 to 11. The
            /// outer section, with maximum 3, then takes bits 12 and 13 for RTS control.
            /// </summary>
            private static readonly System.Collections.Specialized.BitVector32.Section RtsControlSection =
                System.Collections.Specialized.BitVector32.CreateSection(3,
                    System.Collections.Specialized.BitVector32.CreateSection(1,
                        System.Collections.Specialized.BitVector32.CreateSection(1,
                            System.Collections.Specialized.BitVector32.CreateSection(1,
                                System.Collections.Specialized.BitVector32.CreateSection(1,
                                    System.Collections.Specialized.BitVector32.CreateSection(1,
                                        System.Collections.Specialized.BitVector32.CreateSection(1, DtrControlSection)))))));

            /// <summary>
            /// RtsControl values run from 0 to 3, and Toggle (3) needs both bits the section
            /// provides.
            /// </summary>
            public RtsControl RtsControl
            {
                get
                {
                    return (RtsControl)Flags[RtsControlSection];
                }
                set
                {
                    Flags[RtsControlSection] = (int)value;
                }
            }

            /// <summary>
            /// Three CreateMask calls starting from 2048 give 4096, 8192 and 16384, so AbortOnError
            /// is bit 14, just above RTS bits 12 and 13.
            /// </summary>
            public bool AbortOnError
            {
                get
                {
                    return Flags[AbortOnErrorMask];
                }
                set
                {
                    Flags[AbortOnErrorMask] = value;
                }
            }
            #endregion
        } // End Struct

        /// <summary>
        /// Sequential layout follows the Win32 COMMCONFIG, and the Dcb is embedded by value, so its
        /// whole size counts toward dwSize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COMMCONFIG
        {
            public Int32 dwSize;
            public Int16 wVersion;
            public Int16 wReserved;
            public Dcb dcb;
            public Int32 dwProviderSubType;
            public Int32 dwProviderOffset;
            public Int32 dwProviderSize;
            /// <summary>
            /// Only one byte of provider data is declared; it marks the start of a variable-length
            /// area whose size is given in dwProviderSize.
            /// </summary>
            public byte wcProviderData;
        };

        /// <summary>
        /// Both enums are stored in two-bit BitVector32 sections, so their values must stay within
        /// 0 to 3.
        /// </summary>
        public enum DtrControl { Disable, Enable, Handshake }
        public enum RtsControl { Disable, Enable, Handshake, Toggle }

        #endregion

    }
}
