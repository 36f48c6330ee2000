/*
 * Turns a raw printer reply into setting values and keeps the network part of the form in step
 * with the chosen modes. ParseReceivedBuffer walks ResponseBuffer and splits it into records that
 * open after a 2 or 14 byte and close at a 0 byte. It pairs each record, in order, with the next
 * entry of CommandChannels and writes the decoded text into receivedData, DeviceInfo defaults,
 * LastResponse or the DIP-switch labels. CommandCount is shared state: each closed record counts
 * it down, and it is reset to zero before the method returns. The combo-box handlers act only when
 * PortType is 2 and use the three Set...Visible helpers to show or hide the address, mask and
 * gateway groups.
 */
namespace BelreNia {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;
	using BelreNia.Properties;

	/// <summary>
	/// フォーム
	/// </summary>
	public partial class MainForm : Form {

		/// <summary>
		/// 受信したデータの解析
		/// </summary>
		/// <returns>Bool</returns>
		private Boolean ParseReceivedBuffer() {

			// result starts false and stays false if no record closes; each closed record sets it
			// true, and a CheckPrinterId mismatch or an unknown id sets it back to false, so the
			// last record decides unless the final count check forces false.
			Boolean result = false;
			// ResponseLength, not buffer.Length, bounds the scan, so bytes past it are ignored.
			Byte[] buffer = ResponseBuffer;
			UInt32 length = ResponseLength;
			String response = "";
			// Cleared first so it stays empty unless a CommandId.Response record arrives; the
			// final count check reads it.
			LastResponse = "";

			// 引数が不正
			if (buffer == null || CommandCount == 0) {
				// The scan below still runs after this; only the starting value of result changes.
				result = true;
			}

			UInt32 pos;
			UInt32 start;
			Int32 idx;
			Byte confStat;
			Byte[] items;

			pos = 0;
			// start == 0 means no record is open yet; once a marker is seen start is pos + 1, at
			// least 1, so 0 never names a real start.
			start = 0;
			idx = 0;
			confStat = 0;
			items = new Byte[0];
			// Trace for bytes 02 41 42 00 with length 4: pos 0 sets confStat to 2 and start to 1,
			// and pos 3 closes a record of the two bytes at positions 1 and 2, which
			// DecodeResponse reads with confStat 2.
			for (; pos < length; pos++) {
				// A later marker before any 0 byte moves start forward, so bytes before it drop
				// out of the record.
				if (buffer[pos] == 2 || buffer[pos] == 14) {
					confStat = buffer[pos];
					start = pos + 1;
				}
				else if (start != 0 && buffer[pos] == 0) {
					// The decrement is part of the test, so it also runs when the test fails; once
					// CommandCount is used up, later records are read but assigned nowhere.
					if (0 < CommandCount--) {
						result = true;
						response = "";
						// An empty record leaves response as "" and items still holding the
						// previous record's bytes.
						if (pos > start) {
							// items is reused and resized to the record length; a record from
							// start 1 to pos 3 makes it 2 bytes long.
							Array.Resize(ref items, (Int32)(pos - start));
							Array.Copy(buffer, start, items, 0, (Int32)(pos - start));
							//ASCII変換処理
							response = DecodeResponse(items, confStat);
						}
						UInt64 tmpValue;

						// idx advances once per closed record, so the n-th record is read as the
						// n-th entry of CommandChannels; that list must follow the order the
						// printer answers in.
						switch (CommandChannels[idx++]) {
						case CommandId.CheckPrinterId:
							if (PrinterId != response) {
								result = false;
							}
							break;
						case CommandId.Response:
							LastResponse = response;
							break;
						case CommandId.PrinterId:
							receivedData.printerID = response;
							break;
						case CommandId.TypeId:
							receivedData.typeID = response;
							break;
						case CommandId.FirmwareVersion:
							receivedData.FWVersion = response;
							break;
						case CommandId.BtDeviceName:
							receivedData.deviceName = response;
							break;
						case CommandId.BtSecurityMode:
							receivedData.securityMode = response;
							break;
						case CommandId.BtInquiryResponse:
							receivedData.inquiryReponse = response;
							break;
						case CommandId.BtAssociationModel:
							receivedData.associationModel = response;
							break;
						case CommandId.BtIosAutoConnect:
							receivedData.iOSAutoConnect = response;
							break;
						case CommandId.BtProfileMode:
							receivedData.profileMode = response;
							break;
						case CommandId.BtApplicationData:
							// Packs the low nibbles of items[76] (low four bits) and items[77]
							// (high four bits) into one byte; 0x35 and 0x31 give 0x15. The record
							// needs at least 78 bytes or the index throws.
							tmpValue = (UInt64)(items[76] & 0x0F);
							tmpValue += (UInt64)((items[77] & 0x0F) << 4);
							legacyBtFlags = (Byte)tmpValue;

							// Bit 0 drives iOSAutoConnect, bit 1 securityMode, bit 2
							// inquiryReponse; with 0x15 bits 0 and 2 are set, so those two read ON
							// and securityMode reads OFF.
							if ((legacyBtFlags & 0x01) == 0x00) {
								receivedData.iOSAutoConnect = Resources.TERM_OFF;
							}
							else {
								receivedData.iOSAutoConnect = Resources.TERM_ON;
							}
							if ((legacyBtFlags & 0x02) == 0x00) {
								receivedData.securityMode = Resources.TERM_OFF;
							}
							else {
								receivedData.securityMode = Resources.TERM_ON;
							}
							if ((legacyBtFlags & 0x04) == 0x00) {
								receivedData.inquiryReponse = Resources.TERM_OFF;
							}
							else {
								receivedData.inquiryReponse = Resources.TERM_ON;
							}
							break;
						case CommandId.BtSettingFlags:
							// The byte after the closing 0 is taken as the flag byte whenever it
							// is neither 0 nor 2 (14 included), and pos++ steps over it so the
							// loop does not read it as a marker.
							if ((buffer[pos + 1] != 0 && buffer[pos + 1] != 2) || buffer[pos + 1] == 14) {
								pos++;
								slpBtFlags = buffer[pos];
							}
							else {
								// Puts back the count taken when the record closed, since no flag byte came
								// with this record.
								CommandCount++;
							}
							// Without a flag byte, slpBtFlags keeps its earlier value. Here bit 1
							// drives associationModel, not securityMode as in the
							// BtApplicationData case.
							if ((slpBtFlags & 0x01) == 0x00) {
								receivedData.iOSAutoConnect = Resources.TERM_OFF;
							}
							else {
								receivedData.iOSAutoConnect = Resources.TERM_ON;
							}
							if ((slpBtFlags & 0x04) == 0x00) {
								receivedData.inquiryReponse = Resources.TERM_OFF;
							}
							else {
								receivedData.inquiryReponse = Resources.TERM_ON;
							}
							if ((slpBtFlags & 0x02) == 0x00) {
								receivedData.associationModel = Resources.TERM_OFF;
							}
							else {
								receivedData.associationModel = Resources.TERM_ON;
							}
							break;
						// Each default case writes into DeviceInfo instead of receivedData and
						// sets AutoDetect to true.
						case CommandId.BtDefaultDeviceName:
							DeviceInfo.btInfo.deviceName.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.BtDefaultSecurityMode:
							DeviceInfo.btInfo.securityMode.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.BtDefaultInquiryResponse:
							DeviceInfo.btInfo.inquiryResponse.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.BtDefaultAssociationModel:
							DeviceInfo.btInfo.associationModel.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.BtDefaultIosAutoConnection:
							DeviceInfo.btInfo.iOSAutoConnection.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.BtDefaultProfileMode:
							DeviceInfo.btInfo.profileMode.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.BtDefaultPinCode:
							DeviceInfo.btInfo.pinCode.defaultVal = response;
							AutoDetect = true;
							break;
						// LAN関連の設定
						case CommandId.LanDhcpTimeout:
							receivedData.DHCPTimeout = response;
							break;
						case CommandId.LanReceiveTimeout:
							receivedData.receiveTimeout = response;
							break;
						case CommandId.LanSaveDhcpInfo:
							receivedData.saveDHCPInfo = response;
							break;
						case CommandId.WlanOperationMode:
							receivedData.OperationMode = response;
							break;
						case CommandId.WlanSsid:
							receivedData.SSID = response;
							break;
						case CommandId.WlanSecurityProtocols:
							receivedData.SecurityProtocols = response;
							break;
						case CommandId.WlanWepKeyIndex:
							receivedData.WEPKeyIndex = response;
							break;
						case CommandId.WlanChannel:
							receivedData.GHzChannel = response;
							break;
						case CommandId.WlanDhcp:
							receivedData.DHCP = response;
							break;
						case CommandId.WlanIpAddress:
							receivedData.USBipAddress = response;
							break;
						case CommandId.WlanSubnetMask:
							receivedData.SubnetMask = response;
							break;
						case CommandId.WlanDefaultGateway:
							receivedData.DefaultGateway = response;
							break;
						//setting information [LAN]
						case CommandId.LanDefaultDhcpTimeout:
							DeviceInfo.lanInfo.DHCPTimeout.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.LanDefaultReceiveTimeout:
							DeviceInfo.lanInfo.receiveTimeout.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.LanDefaultSaveDhcpInfo:
							DeviceInfo.lanInfo.saveDHCPinfo.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultOperationMode:
							DeviceInfo.lanInfo.OperationMode.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultSsid:
							DeviceInfo.lanInfo.SSID.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultChannel:
							DeviceInfo.lanInfo.GHzChannel.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultSecurityProtocols:
							DeviceInfo.lanInfo.SecurityProtocols.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultDhcp:
							DeviceInfo.lanInfo.DHCP.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultIpAddress:
							DeviceInfo.lanInfo.USBipAddress.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultSubnetMask:
							DeviceInfo.lanInfo.SubnetMask.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultDefaultGateway:
							DeviceInfo.lanInfo.DefaultGateway.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultWepKeyIndex:
							DeviceInfo.lanInfo.WEPKeyIndex.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultWepKey:
							DeviceInfo.lanInfo.WEPKey.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultUser:
							DeviceInfo.lanInfo.User.defaultVal = response;
							AutoDetect = true;
							break;
						case CommandId.WlanDefaultPassword:
							DeviceInfo.lanInfo.Password.defaultVal = response;
							AutoDetect = true;
							break;
						// USB 無線LAN設定値受信
						case CommandId.UsbPrinterSerialNumber:
							receivedData.printerSerialNumber = response;
							break;
						case CommandId.UsbCurrentSerialNumber:
							receivedData.currentiSerialNumber = response;
							break;
						case CommandId.UsbDefaultSettingInput:
							DeviceInfo.usbInfo.settingInput.defaultVal = response;
							AutoDetect = true;
							break;
						// シリアル設定値受信
						case CommandId.SerialBaudrate:
							receivedData.baudrate = response;
							// HWD設定のDIP SW値を表示する
							Int32 dipBaudrate = Convert.ToInt32(receivedData.baudrate);
							// Raw values above 128 replace the stored baudrate with the key of the
							// baudRate item whose text is BAUDRATE_HWDIP, and the label shows the
							// HwdipBaudrate text keyed by the raw value; if no key matches, the
							// label keeps its previous text.
							if (dipBaudrate > 128) {
								dipBaudrateLabel.Visible = true;
								foreach (var pair in DeviceInfo.serialInfo.baudRate.items) {
									if (pair.Value == Resources.BAUDRATE_HWDIP) {
										receivedData.baudrate = pair.Key.ToString();
									}
								}
								foreach (var pair in DeviceInfo.serialInfo.HwdipBaudrate.items) {
									if (pair.Key == dipBaudrate) {
										dipBaudrateLabel.Text = Resources.DIP_SWITCH + pair.Value;
									}
								}
							}
							else {
								dipBaudrateLabel.Visible = false;
								dipBaudrateLabel.Text = "";
							}
							break;
						case CommandId.SerialParity:
							receivedData.parity = response;
							// HWD設定のDIP SW値を表示する
							Int32 dipParity = Convert.ToInt32(receivedData.parity);
							// The parity test is above 127, so 128 already counts, unlike the baud
							// rate test; parity items are also matched against the BAUDRATE_HWDIP
							// text.
							if (dipParity > 127) {
								dipParityLabel.Visible = true;
								foreach (var pair in DeviceInfo.serialInfo.parity.items) {
									if (pair.Value == Resources.BAUDRATE_HWDIP) {
										receivedData.parity = pair.Key.ToString();
									}
								}
								foreach (var pair in DeviceInfo.serialInfo.HwdipParity.items) {
									if (pair.Key == dipParity) {
										dipParityLabel.Text = Resources.DIP_SWITCH + pair.Value;
									}
								}
							}
							else {
								dipParityLabel.Visible = false;
								dipParityLabel.Text = "";
							}
							break;
						//setting information [Serial]
						case CommandId.SerialBusyConditions:
							receivedData.busyConditions = response;
							break;
						case CommandId.SerialFlowControl:
							receivedData.flowControl = response;
							break;
						case CommandId.SerialPrinterBusy:
							receivedData.printerBusy = response;
							break;
						case CommandId.SerialHostBusy:
							receivedData.hostBusy = response;
							break;
						case CommandId.SerialBreak:
							receivedData.Break = response;
							break;
						case CommandId.SerialBusyThreshold:
							receivedData.busyThreshold = response;
							break;
						case CommandId.SerialApplicationData:
							// Same nibble packing as the Bluetooth case but from items[78] and
							// items[79], so the record needs at least 80 bytes; 0x34 and 0x3F give
							// 0xF4.
							tmpValue = (UInt64)(items[78] & 0x0F);
							tmpValue += (UInt64)((items[79] & 0x0F) << 4);
							legacySerialFlags = (Byte)tmpValue;

							// With 0xF4, bits 0x04, 0x10, 0x20, 0x40 and 0x80 are set, so
							// busyConditions, flowControl, printerBusy, hostBusy and Break read ON
							// and busyThreshold (0x08) reads OFF.
							if ((legacySerialFlags & 0x04) == 0x04) {
								receivedData.busyConditions = Resources.TERM_ON;
							}
							else {
								receivedData.busyConditions = Resources.TERM_OFF;
							}
							if ((legacySerialFlags & 0x10) == 0x10) {
								receivedData.flowControl = Resources.TERM_ON;
							}
							else {
								receivedData.flowControl = Resources.TERM_OFF;
							}
							if ((legacySerialFlags & 0x20) == 0x20) {
								receivedData.printerBusy = Resources.TERM_ON;
							}
							else {
								receivedData.printerBusy = Resources.TERM_OFF;
							}
							if ((legacySerialFlags & 0x40) == 0x40) {
								receivedData.hostBusy = Resources.TERM_ON;
							}
							else {
								receivedData.hostBusy = Resources.TERM_OFF;
							}
							if ((legacySerialFlags & 0x80) == 0x80) {
								receivedData.Break = Resources.TERM_ON;
							}
							else {
								receivedData.Break = Resources.TERM_OFF;
							}
							if ((legacySerialFlags & 0x08) == 0x08) {
								receivedData.busyThreshold = Resources.TERM_ON;
							}
							else {
								receivedData.busyThreshold = Resources.TERM_OFF;
							}
							break;
						case CommandId.SerialSettingFlags:
							// Same flag-byte rule as the Bluetooth case: the next byte is consumed
							// unless it is 0 or 2, and otherwise the count taken at record close
							// is put back.
							if ((buffer[pos + 1] != 0 && buffer[pos + 1] != 2) || buffer[pos + 1] == 14) {
								pos++;
								slpSerialFlags = buffer[pos];
							}
							else {
								CommandCount++;
							}
							// The low three bits pick the rate: 1 to 5 map to 9600 through 115200,
							// and 0, 6 or 7 fall back to 9600; 0x0B & 0x07 is 3, giving 38400.
							if ((slpSerialFlags & 0x07) == 0x01) {
								receivedData.baudrate = Resources.BAUDRATE_9600;
							}
							else if ((slpSerialFlags & 0x07) == 0x02) {
								receivedData.baudrate = Resources.BAUDRATE_19200;
							}
							else if ((slpSerialFlags & 0x07) == 0x03) {
								receivedData.baudrate = Resources.BAUDRATE_38400;
							}
							else if ((slpSerialFlags & 0x07) == 0x04) {
								receivedData.baudrate = Resources.BAUDRATE_57600;
							}
							else if ((slpSerialFlags & 0x07) == 0x05) {
								receivedData.baudrate = Resources.BAUDRATE_115200;
							}
							else {
								receivedData.baudrate = Resources.BAUDRATE_9600;
							}
							break;
						case CommandId.SerialDefaultSettings:
							Int32 val;
							// Defaults come from items[80] to items[83], so the record needs at
							// least 84 bytes; each flag is one bit stored as "0" or "1", and the
							// baud rate is the low three bits of items[82] (0 to 7).
							val = (items[80] & 0x04) >> 2;
							DeviceInfo.serialInfo.busyConditions.defaultVal = val.ToString();
							val = (items[80] & 0x08) >> 3;
							DeviceInfo.serialInfo.busyThreshold.defaultVal = val.ToString();
							val = (items[81] & 0x01) >> 0;
							DeviceInfo.serialInfo.flowControl.defaultVal = val.ToString();
							val = (items[81] & 0x02) >> 1;
							DeviceInfo.serialInfo.printerBusy.defaultVal = val.ToString();
							val = (items[81] & 0x04) >> 2;
							DeviceInfo.serialInfo.hostBusy.defaultVal = val.ToString();
							val = (items[81] & 0x08) >> 3;
							DeviceInfo.serialInfo.Break.defaultVal = val.ToString();
							val = (items[82] & 0x07) >> 0;
							DeviceInfo.serialInfo.baudRate.defaultVal = val.ToString();
							Int32 parity;
							// Parity combines two bits from different bytes: bit 7 of items[82]
							// shifted right by 3 adds 16 and bit 0 of items[83] shifted left by 3
							// adds 8, so items[82] = 0x80 and items[83] = 0x01 give 24; only 0, 8,
							// 16 or 24 can result.
							val = (items[82] & 0x80) >> 3;
							parity = ((items[83] & 0x01) << 3);
							parity = val + parity;
							DeviceInfo.serialInfo.parity.defaultVal = parity.ToString();
							AutoDetect = true;
							break;
						default:
							result = false;
							break;
						}
					}
				}
			}

			// A nonzero count after the scan forces result to false and shows an error when no
			// Response record arrived or the count is not negative; either way the count is set to
			// 0 so the next exchange starts from nothing.
			if (CommandCount != 0) {
				//  comm IFレポートの解析失敗
				if (LastResponse == "" || CommandCount >= 0) {
					result = false;
					String MsgA02 = String.Format(Resources.ERR_MSG_UNKNOWN + "fF2SJYeMGb6R8hjluh");
					ShowMessage(MsgA02, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
				CommandCount = 0;
			}

			return result;
		}

		#region バージョンチェック
		/// <summary>
		/// バージョン比較
		/// </summary>
		/// <param name="FWVersion">判定に使うバージョン</param>
		/// <param name="CheckVersion">現在のバージョン情報</param>
		/// <returns>
		/// 1：判定に使うバージョンより現在のバージョンのほうが新しい
		/// -1：判定に使うバージョンより現在のバージョンのほうが古い
		/// 0：判定に使うバージョンと現在のバージョンが同じ
		/// </returns>
		public static Int32 CompareVersionString(String FWVersion, String CheckVersion) {
			//.で分割して配列に保存する
			String[] checkStr = FWVersion.Split('.');
			// Missing parts count as 0, so "1.2" equals "1.2.0". Parts compare as numbers, not
			// text, so ("1.10", "1.9") returns 1. An empty or non-numeric part such as in "1..2"
			// makes int.Parse throw.
			String[] checkVersionStr = CheckVersion.Split('.');

			//二つの配列の中で多い方を、ループカウンタとする
			Int32 count = Math.Max(checkStr.Length, checkVersionStr.Length);

			// 各配列の要素を比較していく
			for (Int32 i = 0; i < count; i++) {
				//Intに変換して比較する
				Int32 checkNum = i < checkStr.Length ? int.Parse(checkStr[i]) : 0;
				Int32 checkVersionNum = i < checkVersionStr.Length ? int.Parse(checkVersionStr[i]) : 0;

				//数値の大小関係が入れ替わっていたら結果を返す
				if (checkNum > checkVersionNum) {
					// 1 means the first argument, FWVersion, is larger at the first part that
					// differs.
					return 1;
				}
				else if (checkNum < checkVersionNum) {
					return -1;
				}
				//逆でない場合は続行
			}
			//同値の場合
			return 0;
		}
		#endregion

		/// <summary>
		/// フォームクローズ時の終了処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleFormClosing(Object sender, FormClosingEventArgs e) {

			// The wait cursor stays up while discovery is stopped and then its manager closed, in
			// that order.
			Cursor.Current = Cursors.WaitCursor;

			PortInterop.PortDiscovery.StopDiscovery();
			PortInterop.PortDiscovery.CloseManager();

			Cursor.Current = Cursors.Default;

		}

		/// <summary>
		/// XON/XOFFの設定状態を確認するためのメソッド
		/// </summary>
		/// <returns></returns>
		public Boolean IsXonXoff() {
			try {
				COMMCONFIG mCommConfig = new COMMCONFIG();
				// mSize starts as the marshalled size of COMMCONFIG and goes by reference to
				// GetDefaultCommConfig along with the structure.
				UInt32 mSize = (UInt32)Marshal.SizeOf(mCommConfig);

				// The selected item must be a KeyValuePair<String, Int32>; no selection or another
				// type throws, and the catch turns that into false.
				var item = (KeyValuePair<String, Int32>)ItemSelector.SelectedItem;
				String selectPort = TrimPortSuffix(item.Key);

				//抽出したポートのデフォルトを取得
				if (!GetDefaultCommConfig(selectPort, ref mCommConfig, ref mSize)) {
					return false;
				}

				// Blocks the calling thread for one second before the returned settings are
				// checked.
				Thread.Sleep(1000);

				//XON/XOFFの設定状態が「XON/XOFF」と同じであるか。
				if (mCommConfig.dcb.DtrControl == DtrControl.Enable &&
					mCommConfig.dcb.InX &&
					mCommConfig.dcb.OutX &&
					!mCommConfig.dcb.OutxCtsFlow &&
					!mCommConfig.dcb.OutxDsrFlow &&
					mCommConfig.dcb.RtsControl == RtsControl.Enable) {
						// Reached only when DTR and RTS are enabled, XON/XOFF is on in both
						// directions and CTS/DSR output flow is off; any other mix, such as
						// XON/XOFF with hardware flow, returns false.
						return true;
				}
				return false;

			}
			catch {
				return false;
			}
		}

		/// <summary>
		/// 動作モード変更時の表示切替
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleModeComboChanged(Object sender, EventArgs e) {
			// Only applies when PortType is 2. Other interfaces keep their layout.
			if (PortType != 2) {
				return;
			}

			// Only operation-mode indexes 0 and 1 change the layout; any other index leaves it as
			// it is.
			switch (OperationModeComboBox.SelectedIndex) {
			case 0:
				// Mode 0 binds the full SecurityProtocols list, but only when the box does not
				// already hold 6 entries, so repeated events do not rebind it and reset the
				// selection.
				if (SecurityProtocolComboBox.Items.Count != 6) {
					SecurityProtocolComboBox.DataSource = null;
					SecurityProtocolComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.SecurityProtocols.items, null);
					SecurityProtocolComboBox.DisplayMember = TextLookup.ResourceStrings.GetString(996);
					SecurityProtocolComboBox.SelectedIndex = 0;
				}
				dhcpModeLabel.Show();
				DhcpModeComboBox.Show();
				// DHCP index 1 hides the three address groups, the same rule
				// UpdateSubModeVisibility applies.
				if (DhcpModeComboBox.SelectedIndex == 1) {
					SetIpAddressVisible(false);
					SetSubnetMaskVisible(false);
					SetDefaultGatewayVisible(false);
				}
				else {
					SetIpAddressVisible(true);
					SetSubnetMaskVisible(true);
					SetDefaultGatewayVisible(true);
				}
				break;
			case 1:
				// Mode 1 binds a three-entry copy of SecurityProtocols; entries 5, 4 and 1 are
				// removed from the highest index down so earlier removals do not shift later ones,
				// leaving entries 0, 2 and 3 of six.
				if (SecurityProtocolComboBox.Items.Count != 3) {
					List<KeyValuePair<Int32, String>> protocols = DeviceInfo.lanInfo.SecurityProtocols.items.ToList();
					if (protocols.Count > 5) {
						SecurityProtocolComboBox.DataSource = null;
						protocols.RemoveAt(5);
						protocols.RemoveAt(4);
						protocols.RemoveAt(1);
						SecurityProtocolComboBox.DataSource = new BindingSource(protocols, null);
						SecurityProtocolComboBox.DisplayMember = TextLookup.ResourceStrings.GetString(996);
						SecurityProtocolComboBox.ValueMember = TextLookup.ResourceStrings.GetString(1010);
						SecurityProtocolComboBox.SelectedIndex = 0;
					}
				}
				// In mode 1 the DHCP choice is hidden and the address groups are shown whatever
				// DHCP is set to.
				dhcpModeLabel.Hide();
				DhcpModeComboBox.Hide();
				SetIpAddressVisible(true);
				SetSubnetMaskVisible(true);
				SetDefaultGatewayVisible(true);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// セキュリティ設定変更時の表示切替
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdatePanelVisibility(Object sender, EventArgs e) {
			if (PortType != 2) {
				return;
			}

			switch (OperationModeComboBox.SelectedIndex) {
			case 0:
				// Indexes here refer to the six-entry mode 0 list: 0, 1, 4 and 5 hide the network
				// key, 2 and 3 show it, and the cipher type stays hidden either way.
				Int32 protocol = SecurityProtocolComboBox.SelectedIndex;
				if (protocol == 0 || protocol == 1 || protocol == 4 || protocol == 5) {
					cipherTypeLabel.Hide();
					cipherTypeComboBox.Hide();
					networkKeyLabel.Hide();
					NetworkKeyTextBox.Hide();
				}
				else {
					cipherTypeLabel.Hide();
					cipherTypeComboBox.Hide();
					networkKeyLabel.Show();
					NetworkKeyTextBox.Show();
				}
				break;
			case 1:
				// Mode 1 uses the three-entry list: index 0 hides both cipher type and key, and
				// any other index shows both.
				if (SecurityProtocolComboBox.SelectedIndex == 0) {
					cipherTypeLabel.Hide();
					cipherTypeComboBox.Hide();
					networkKeyLabel.Hide();
					NetworkKeyTextBox.Hide();
				}
				else {
					cipherTypeLabel.Show();
					cipherTypeComboBox.Show();
					networkKeyLabel.Show();
					NetworkKeyTextBox.Show();
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// DHCP設定変更時の表示切替
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateSubModeVisibility(Object sender, EventArgs e) {
			if (PortType != 2) {
				return;
			}

			// The groups hide only for DHCP index 1 outside mode 1, matching
			// HandleModeComboChanged, where mode 1 always shows them.
			if (DhcpModeComboBox.SelectedIndex == 1 && OperationModeComboBox.SelectedIndex != 1) {
				SetIpAddressVisible(false);
				SetSubnetMaskVisible(false);
				SetDefaultGatewayVisible(false);
			}
			else {
				SetIpAddressVisible(true);
				SetSubnetMaskVisible(true);
				SetDefaultGatewayVisible(true);
			}
		}

		/// <summary>
		/// 1つ目の入力グループの表示切替
		/// </summary>
		/// <param name="visible">表示する場合はtrue</param>
		private void SetIpAddressVisible(Boolean visible) {
			// The label, OctetBox1 to OctetBox4 and the three dot labels are shown or hidden
			// together.
			if (visible) {
				ipAddressLabel.Show();
				OctetBox1.Show();
				OctetBox2.Show();
				OctetBox3.Show();
				OctetBox4.Show();
				ipAddressDotLabel1.Show();
				ipAddressDotLabel2.Show();
				ipAddressDotLabel3.Show();
			}
			else {
				ipAddressLabel.Hide();
				OctetBox1.Hide();
				OctetBox2.Hide();
				OctetBox3.Hide();
				OctetBox4.Hide();
				ipAddressDotLabel1.Hide();
				ipAddressDotLabel2.Hide();
				ipAddressDotLabel3.Hide();
			}
		}

		/// <summary>
		/// 2つ目の入力グループの表示切替
		/// </summary>
		/// <param name="visible">表示する場合はtrue</param>
		private void SetSubnetMaskVisible(Boolean visible) {
			// Same pattern for the subnet group, using OctetBox5 to OctetBox8.
			if (visible) {
				subnetMaskLabel.Show();
				OctetBox5.Show();
				OctetBox6.Show();
				OctetBox7.Show();
				OctetBox8.Show();
				subnetMaskDotLabel1.Show();
				subnetMaskDotLabel2.Show();
				subnetMaskDotLabel3.Show();
			}
			else {
				subnetMaskLabel.Hide();
				OctetBox5.Hide();
				OctetBox6.Hide();
				OctetBox7.Hide();
				OctetBox8.Hide();
				subnetMaskDotLabel1.Hide();
				subnetMaskDotLabel2.Hide();
				subnetMaskDotLabel3.Hide();
			}
		}

		/// <summary>
		/// 3つ目の入力グループの表示切替
		/// </summary>
		/// <param name="visible">表示する場合はtrue</param>
		private void SetDefaultGatewayVisible(Boolean visible) {
			// Same pattern for the gateway group, using OctetBox9 to OctetBox12.
			if (visible) {
				defaultGatewayLabel.Show();
				OctetBox9.Show();
				OctetBox10.Show();
				OctetBox11.Show();
				OctetBox12.Show();
				defaultGatewayDotLabel1.Show();
				defaultGatewayDotLabel2.Show();
				defaultGatewayDotLabel3.Show();
			}
			else {
				defaultGatewayLabel.Hide();
				OctetBox9.Hide();
				OctetBox10.Hide();
				OctetBox11.Hide();
				OctetBox12.Hide();
				defaultGatewayDotLabel1.Hide();
				defaultGatewayDotLabel2.Hide();
				defaultGatewayDotLabel3.Hide();
			}
		}
	}
}
