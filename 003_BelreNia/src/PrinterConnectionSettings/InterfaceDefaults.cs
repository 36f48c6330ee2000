/*
 * Fills in, for one printer model, which connection interfaces and setting items are supported,
 * plus each setting's default value and its selectable choices. It does this by overwriting
 * members inherited from BelreNia.BaseInfo in one constructor. Because C# runs the base
 * constructor before this body, every value assigned here replaces whatever the base set.
 * Bluetooth, USB and serial are marked supported and LAN is not. Within each interface,
 * itemEnabled flags switch single settings on or off, while items dictionaries map integer keys to
 * display strings taken from the application resources.
 */
using System.Collections.Generic;

namespace PrinterConnectionSettings
{
    /// <summary>
    /// Per-model connection description consumed through the BelreNia.BaseInfo fields;
    /// everything is set in the constructor, so each new instance starts from these values.
    /// </summary>
    internal class InterfaceDefaults : BelreNia.BaseInfo
    {
        /// <summary>
        /// Takes no arguments and has no branches, so every instance gets identical values. Strings
        /// come either from TextLookup.ResourceStrings by numeric id or from
        /// BelreNia.Properties.Resources, so their text depends on the resources available at run
        /// time.
        /// </summary>
        public InterfaceDefaults()
        {
            // Assigned first because the Bluetooth device-name default further down copies this
            // field. Moving this assignment after that copy would hand the device name whatever
            // value the field held before.
            defDeviceName = TextLookup.ResourceStrings.GetString(636);  ///<summary>マルチ接続用デバイス名のデフォルト値</summary>

            this.hasOtherConnection = false;   ///<summary>マルチ接続機器対応</summary>
            // Holds three connection codes in the listed order. A new list is built per instance,
            // so adding to or removing from one object's list leaves other instances untouched.
            this.availableConnections = new List<int>() 
            { 2, 3, 0 };  ///<summary>対応コネクション</summary>

            ///<summary>BLUETOOTH対応状況 </summary>
            this.btInfo.IFSupported = true;
            // Each itemEnabled flag is set independently of the items dictionaries. A disabled
            // setting such as association mode still receives a default and a choice list further
            // down.
            this.btInfo.associationModel.itemEnabled = false;   ///<summary>非対応項目：アソシエーションモード設定</summary>
            this.btInfo.securityMode.itemEnabled = false;   ///<summary>非対応項目：セキュリティモード設定</summary>
            this.btInfo.iOSAutoConnection.itemEnabled = true;   ///<summary>対応項目：iOS接続モード設定</summary>
            this.btInfo.profileMode.itemEnabled = false;    ///<summary>非対応項目：SPP/HID切替</summary>
            this.btInfo.inquiryResponse.itemEnabled = true;    ///<summary>対応項目：問い合わせ応答設定</summary>

            this.btInfo.deviceName.defaultVal = this.defDeviceName;
            // Uses the same resource id as the association-mode default below, so both defaults
            // read the same text. The choice dictionary beneath it offers only keys 0 and 1, which
            // is all a stored selection can match.
            this.btInfo.inquiryResponse.defaultVal = TextLookup.ResourceStrings.GetString(408);
            this.btInfo.inquiryResponse.items = new Dictionary<int, string>
																	{
																		{0, BelreNia.Properties.Resources.PAIRING},          ///<summary>ペアリング中のみ</summary>
																		{1, BelreNia.Properties.Resources.ALWAYS}           ///<summary>いつも</summary>
																	};          ///<summary>[一覧表示]問い合わせ応答</summary>
            // Shares its resource id with the serial baud-rate default, so both settings start
            // from the same looked-up text.
            this.btInfo.iOSAutoConnection.defaultVal = TextLookup.ResourceStrings.GetString(446);      ///<summary>[デフォルト値]iOS接続モード</summary>
            this.btInfo.iOSAutoConnection.items = new Dictionary<int, string>
																{
																	{0, BelreNia.Properties.Resources.DISABLE},           ///<summary>無効にする</summary> 
																	{1, BelreNia.Properties.Resources.ENABLE}            ///<summary>有効にする</summary>
																};       ///<summary>[一覧表示]iOS接続モード</summary>

            // Gets a default and two choices even though association mode was disabled above, so
            // the data is present whether or not the item is shown.
            this.btInfo.associationModel.defaultVal = TextLookup.ResourceStrings.GetString(408);         ///<summary>[デフォルト値]アソシエーションモード</summary>
            this.btInfo.associationModel.items = new Dictionary<int, string>()
                                                    {
                                                        {0, BelreNia.Properties.Resources.ASSOCIATION_JUSTWORKS},      ///<summary>Just Works</summary>
                                                        {1, BelreNia.Properties.Resources.ASSOCIATION_NUMERICCOMPARISON}       ///<summary>Numeric Comparison</summary>
                                                    }; ///<summary>[一覧表示]アソシエーションモード</summary>

            ///<summary>LAN対応状況</summary>
            this.lanInfo.IFSupported = false;

            ///<summary>USB対応状況</summary>
            this.usbInfo.IFSupported = true;
            // Every USB item is disabled while the interface itself stays supported, so only the
            // interface-level flag marks USB as available for this model.
            this.usbInfo.iSerialNumber.itemEnabled = false;         ///<summary>非対応項目：USB Serial Number</summary>
            this.usbInfo.settingCurrent.itemEnabled = false;        ///<summary>非対応項目：Current Settings</summary> 
            this.usbInfo.settingUsePrinterSerialNum.itemEnabled = false;    ///<summary>非対応項目：マルチ接続時にプリンタのシリアル番号を使用するか</summary> 
            this.usbInfo.settingInput.itemEnabled = false;          ///<summary>非対応項目：設定を入力</summary> 
            this.usbInfo.settingClear.itemEnabled = false;          ///<summary>非対応項目：設定を削除</summary> 

            ///<summary>シリアル対応状況</summary>
            this.serialInfo.IFSupported = true;
            // Of the serial items only the baud rate stays enabled. Several disabled items still
            // receive choice lists below, so their dictionaries are non-null even though the items
            // are off.
            this.serialInfo.busyThreshold.itemEnabled = false;          ///<summary>非対応項目：ビジー/ノービジのバッファ残り容量閾値</summary>
            this.serialInfo.baudRate.itemEnabled = true;               ///<summary>対応項目：ボーレート</summary>
            this.serialInfo.parity.itemEnabled = false;                 ///<summary>非対応項目：パリティ</summary>
            this.serialInfo.HwdipBaudrate.itemEnabled = false;          ///<summary>非対応項目：Hwdipボーレート</summary>
            this.serialInfo.HwdipParity.itemEnabled = false;            ///<summary>非対応項目Hwdipパリティ</summary>
            this.serialInfo.busyConditions.itemEnabled = false;         ///<summary>非対応項目ビジー条件</summary>
            this.serialInfo.flowControl.itemEnabled = false;            ///<summary>非対応項目：フローコントロール</summary>
            this.serialInfo.printerBusy.itemEnabled = false;            ///<summary>非対応項目：プリンタビジー条件</summary>
            this.serialInfo.hostBusy.itemEnabled = false;               ///<summary>非対応項目：ホストビジー条件</summary>
            this.serialInfo.Break.itemEnabled = false;                  ///<summary>非対応項目：ブレーク条件</summary>
            this.serialInfo.baudRate.defaultVal = TextLookup.ResourceStrings.GetString(446);              ///<summary>[デフォルト値]ボーレート</summary>
            // Keys run from 1 to 5 with no entry for 0. A selection of 0 therefore has no matching
            // text: the Dictionary indexer throws KeyNotFoundException for it, and TryGetValue
            // returns false.
            this.serialInfo.baudRate.items = new Dictionary<int, string>()
                            {
                               {1,BelreNia.Properties.Resources.BAUDRATE_115200},           ///<summary>115200bps</summary>
                               {2,BelreNia.Properties.Resources.BAUDRATE_57600},           ///<summary>57600bps</summary>
                               {3,BelreNia.Properties.Resources.BAUDRATE_38400},           ///<summary>38400bps</summary>
                               {4,BelreNia.Properties.Resources.BAUDRATE_19200},           ///<summary>19200bps</summary>
                               {5,BelreNia.Properties.Resources.BAUDRATE_9600}            ///<summary>9600bps</summary>
                            };      ///<summary>[一覧表示]ボーレート</summary>
            // Left as an empty, non-null dictionary, so code enumerating parity choices sees zero
            // entries instead of a null reference.
            this.serialInfo.parity.items = new Dictionary<int, string>();          ///<summary>[一覧表示]パリティ</summary>
            // Filled with two entries keyed 0 and 1 even though busy conditions are disabled. Flow
            // control, printer busy, host busy and break below follow the same two-key pattern.
            this.serialInfo.busyConditions.items = new Dictionary<int, string>
                                                    {
                                                    {0, BelreNia.Properties.Resources.BUSYCONDITION_BUSY_OR_ERR},          ///<summary>Busy or Error</summary>
                                                    {1, BelreNia.Properties.Resources.BUSYCONDITION_BUSY}           ///<summary>Busy</summary>
                                                    };       ///<summary>[一覧表示]ビジー条件</summary> 
            this.serialInfo.flowControl.items = new Dictionary<int, string>()
                                                {
                                                    {0,BelreNia.Properties.Resources.FLOWCONTROL_XONXOFF},           ///<summary>XON/XOFF制御方式</summary>
                                                    {1,BelreNia.Properties.Resources.FLOWCONTROL_HARDWARE}            ///<summary>ハードウェア制御方式</summary>
                                                };       ///<summary>[一覧表示]フローコントロール</summary> 
            this.serialInfo.printerBusy.items = new Dictionary<int, string>
                                                {
                                                     {0, BelreNia.Properties.Resources.PRINTERBUSY_DTR},         ///<summary>DTR</summary>
                                                     {1, BelreNia.Properties.Resources.PRINTERBUSY_RTS}          ///<summary>RTS</summary>
                                                };      ///<summary>[一覧表示]プリンタビジー条件</summary> 
            this.serialInfo.hostBusy.items = new Dictionary<int, string>
                                             {
                                                 {0, BelreNia.Properties.Resources.HOSTBUSY_CTS_DSR},        ///<summary>CTS/DSR</summary>
                                                 {1, BelreNia.Properties.Resources.HOSTBUSY_IGNORE}         ///<summary>Ignore</summary>
                                             };      ///<summary>[一覧表示]ホストビジー条件</summary> 
            this.serialInfo.Break.items = new Dictionary<int, string>
                                         {
                                             {0, BelreNia.Properties.Resources.BREAK_RxD_DSR},          ///<summary>RxD/DSR</summary>
                                             {1, BelreNia.Properties.Resources.BREAK_RxD}           ///<summary>RxD</summary>
                                         };      ///<summary>[一覧表示]ブレーク条件</summary>
            // Keys here run from 128 to 131 instead of starting at 0, so any value used with this
            // list must match these exact keys. Two distinct keys map to separate resources,
            // PARITY_NONE and PARITY_NONE2, so each one needs its own text.
            this.serialInfo.HwdipParity.items = new Dictionary<int, string>
                                         {
                                             {128, BelreNia.Properties.Resources.PARITY_NONE},        ///<summary>なし</summary>
                                             {129, BelreNia.Properties.Resources.PARITY_ODD},        ///<summary>Odd</summary>
                                             {130, BelreNia.Properties.Resources.PARITY_NONE2},        ///<summary>なし2</summary>
                                             {131, BelreNia.Properties.Resources.PARITY_EVEN}         ///<summary>Even</summary>
                                         };      ///<summary>[一覧表示]パリティ</summary>
            // Populated even though busyThreshold is disabled above. Keys 0 and 1 each select one
            // resource string, matching the two-key layout of the other serial lists.
            this.serialInfo.busyThreshold.items = new Dictionary<int, string>
                                         {
                                             {0, BelreNia.Properties.Resources.BUSYTHRESHOLD_30_19},         ///<summary>30バイト/19バイト</summary>
                                             {1, BelreNia.Properties.Resources.BUSYTHRESHOLD_3840_3712}          ///<summary>3840バイト/3712バイト</summary>
                                         };      ///<summary>[一覧表示]ビジー/ノービジのバッファ残り容量閾値</summary>

            ///<summary>SLPコマンドプリンタかどうか</summary>
            this.SLPCommandPrinter = true;
           
        }
    }
}
