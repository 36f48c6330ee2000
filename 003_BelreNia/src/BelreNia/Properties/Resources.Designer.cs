namespace BelreNia.Properties {
    using System;
    
    
    /// <summary>
    ///   リソースのローカライズなどを行うための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelreNia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての資源の検索の現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ALWAYS {
            get {
                return ResourceManager.GetString("ALWAYS", resourceCulture);
            }
        }
        
        internal static string ASCII {
            get {
                return ResourceManager.GetString("ASCII", resourceCulture);
            }
        }
        
        internal static string ASSOCIATION_JUSTWORKS {
            get {
                return ResourceManager.GetString("ASSOCIATION_JUSTWORKS", resourceCulture);
            }
        }
        
        internal static string ASSOCIATION_NUMERICCOMPARISON {
            get {
                return ResourceManager.GetString("ASSOCIATION_NUMERICCOMPARISON", resourceCulture);
            }
        }
        
        internal static string BAUDRATE_115200 {
            get {
                return ResourceManager.GetString("BAUDRATE_115200", resourceCulture);
            }
        }
        
        internal static string BAUDRATE_19200 {
            get {
                return ResourceManager.GetString("BAUDRATE_19200", resourceCulture);
            }
        }
        
        internal static string BAUDRATE_38400 {
            get {
                return ResourceManager.GetString("BAUDRATE_38400", resourceCulture);
            }
        }
        
        internal static string BAUDRATE_57600 {
            get {
                return ResourceManager.GetString("BAUDRATE_57600", resourceCulture);
            }
        }
        
        internal static string BAUDRATE_9600 {
            get {
                return ResourceManager.GetString("BAUDRATE_9600", resourceCulture);
            }
        }
        
        internal static string BAUDRATE_HWDIP {
            get {
                return ResourceManager.GetString("BAUDRATE_HWDIP", resourceCulture);
            }
        }
        
        internal static string BREAK_RxD {
            get {
                return ResourceManager.GetString("BREAK_RxD", resourceCulture);
            }
        }
        
        internal static string BREAK_RxD_DSR {
            get {
                return ResourceManager.GetString("BREAK_RxD_DSR", resourceCulture);
            }
        }
        
        internal static string BUSYCONDITION_BUSY {
            get {
                return ResourceManager.GetString("BUSYCONDITION_BUSY", resourceCulture);
            }
        }
        
        internal static string BUSYCONDITION_BUSY_OR_ERR {
            get {
                return ResourceManager.GetString("BUSYCONDITION_BUSY_OR_ERR", resourceCulture);
            }
        }
        
        internal static string BUSYTHRESHOLD_16128_8192 {
            get {
                return ResourceManager.GetString("BUSYTHRESHOLD_16128_8192", resourceCulture);
            }
        }
        
        internal static string BUSYTHRESHOLD_30_19 {
            get {
                return ResourceManager.GetString("BUSYTHRESHOLD_30_19", resourceCulture);
            }
        }
        
        internal static string BUSYTHRESHOLD_3840_3712 {
            get {
                return ResourceManager.GetString("BUSYTHRESHOLD_3840_3712", resourceCulture);
            }
        }
        
        internal static string CCMP {
            get {
                return ResourceManager.GetString("CCMP", resourceCulture);
            }
        }
        
        internal static string CLIENT {
            get {
                return ResourceManager.GetString("CLIENT", resourceCulture);
            }
        }
        
        internal static string DATABIT_7 {
            get {
                return ResourceManager.GetString("DATABIT_7", resourceCulture);
            }
        }
        
        internal static string DATABIT_8 {
            get {
                return ResourceManager.GetString("DATABIT_8", resourceCulture);
            }
        }
        
        internal static string DIP_SWITCH {
            get {
                return ResourceManager.GetString("DIP_SWITCH", resourceCulture);
            }
        }
        
        internal static string DISABLE {
            get {
                return ResourceManager.GetString("DISABLE", resourceCulture);
            }
        }
        
        internal static string DYNAMICIP {
            get {
                return ResourceManager.GetString("DYNAMICIP", resourceCulture);
            }
        }
        
        internal static string EAPTTLS {
            get {
                return ResourceManager.GetString("EAPTTLS", resourceCulture);
            }
        }
        
        internal static string ENABLE {
            get {
                return ResourceManager.GetString("ENABLE", resourceCulture);
            }
        }
        
        internal static string ERR_AFTER_RESTART {
            get {
                return ResourceManager.GetString("ERR_AFTER_RESTART", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_CANNOT_APPLY {
            get {
                return ResourceManager.GetString("ERR_MSG_CANNOT_APPLY", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_CON_CL {
            get {
                return ResourceManager.GetString("ERR_MSG_CON_CL", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FAILED_GET_PRINTER_ID {
            get {
                return ResourceManager.GetString("ERR_MSG_FAILED_GET_PRINTER_ID", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FAILED_GET_PRINTER_STATUS {
            get {
                return ResourceManager.GetString("ERR_MSG_FAILED_GET_PRINTER_STATUS", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FAILED_GET_TYPE_ID {
            get {
                return ResourceManager.GetString("ERR_MSG_FAILED_GET_TYPE_ID", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FAILED_READ {
            get {
                return ResourceManager.GetString("ERR_MSG_FAILED_READ", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FAILED_SEND {
            get {
                return ResourceManager.GetString("ERR_MSG_FAILED_SEND", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_DATA_INVALID {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_DATA_INVALID", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_OPEN {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_OPEN", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_PRNID1 {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_PRNID1", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_PRNID2 {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_PRNID2", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_READ_SIZE {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_READ_SIZE", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_SAVE {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_SAVE", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_FILE_SIZE_INVALID {
            get {
                return ResourceManager.GetString("ERR_MSG_FILE_SIZE_INVALID", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_GET_DEF_FAILED {
            get {
                return ResourceManager.GetString("ERR_MSG_GET_DEF_FAILED", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_INIT {
            get {
                return ResourceManager.GetString("ERR_MSG_INIT", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_INVALID_RESPCODE {
            get {
                return ResourceManager.GetString("ERR_MSG_INVALID_RESPCODE", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_INVALIDINPUT {
            get {
                return ResourceManager.GetString("ERR_MSG_INVALIDINPUT", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_MODELID {
            get {
                return ResourceManager.GetString("ERR_MSG_MODELID", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_NO_PORT {
            get {
                return ResourceManager.GetString("ERR_MSG_NO_PORT", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_NORESPONSE {
            get {
                return ResourceManager.GetString("ERR_MSG_NORESPONSE", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_NOT_INSTALLED {
            get {
                return ResourceManager.GetString("ERR_MSG_NOT_INSTALLED", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_OFFLINE {
            get {
                return ResourceManager.GetString("ERR_MSG_OFFLINE", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_OPENPRINTER {
            get {
                return ResourceManager.GetString("ERR_MSG_OPENPRINTER", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_PORT_SET_FAILED {
            get {
                return ResourceManager.GetString("ERR_MSG_PORT_SET_FAILED", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_RESET_FAILED {
            get {
                return ResourceManager.GetString("ERR_MSG_RESET_FAILED", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_UNKNOWN {
            get {
                return ResourceManager.GetString("ERR_MSG_UNKNOWN", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_WRITEFAILED {
            get {
                return ResourceManager.GetString("ERR_MSG_WRITEFAILED", resourceCulture);
            }
        }
        
        internal static string ERR_MSG_WRITESUCCESS {
            get {
                return ResourceManager.GetString("ERR_MSG_WRITESUCCESS", resourceCulture);
            }
        }
        
        internal static string FLOWCONTROL_HARDWARE {
            get {
                return ResourceManager.GetString("FLOWCONTROL_HARDWARE", resourceCulture);
            }
        }
        
        internal static string FLOWCONTROL_XONXOFF {
            get {
                return ResourceManager.GetString("FLOWCONTROL_XONXOFF", resourceCulture);
            }
        }
        
        internal static string GHZ_24 {
            get {
                return ResourceManager.GetString("GHZ_24", resourceCulture);
            }
        }
        
        internal static string GHZ_50 {
            get {
                return ResourceManager.GetString("GHZ_50", resourceCulture);
            }
        }
        
        internal static string HEX {
            get {
                return ResourceManager.GetString("HEX", resourceCulture);
            }
        }
        
        internal static string HOSTBUSY_CTS_DSR {
            get {
                return ResourceManager.GetString("HOSTBUSY_CTS_DSR", resourceCulture);
            }
        }
        
        internal static string HOSTBUSY_IGNORE {
            get {
                return ResourceManager.GetString("HOSTBUSY_IGNORE", resourceCulture);
            }
        }
        
        internal static string IAP2 {
            get {
                return ResourceManager.GetString("IAP2", resourceCulture);
            }
        }
        
        internal static string LABEL_ISERIAL {
            get {
                return ResourceManager.GetString("LABEL_ISERIAL", resourceCulture);
            }
        }
        
        internal static string LOADED_FILE_FOR1 {
            get {
                return ResourceManager.GetString("LOADED_FILE_FOR1", resourceCulture);
            }
        }
        
        internal static string LOADED_FILE_FOR2 {
            get {
                return ResourceManager.GetString("LOADED_FILE_FOR2", resourceCulture);
            }
        }
        
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        internal static string NONENASHI {
            get {
                return ResourceManager.GetString("NONENASHI", resourceCulture);
            }
        }
        
        internal static string NOT_SUPPORT_IF {
            get {
                return ResourceManager.GetString("NOT_SUPPORT_IF", resourceCulture);
            }
        }
        
        internal static string PAIRING {
            get {
                return ResourceManager.GetString("PAIRING", resourceCulture);
            }
        }
        
        internal static string PARITY_EVEN {
            get {
                return ResourceManager.GetString("PARITY_EVEN", resourceCulture);
            }
        }
        
        internal static string PARITY_NONE {
            get {
                return ResourceManager.GetString("PARITY_NONE", resourceCulture);
            }
        }
        
        internal static string PARITY_NONE2 {
            get {
                return ResourceManager.GetString("PARITY_NONE2", resourceCulture);
            }
        }
        
        internal static string PARITY_ODD {
            get {
                return ResourceManager.GetString("PARITY_ODD", resourceCulture);
            }
        }
        
        internal static string PEAP {
            get {
                return ResourceManager.GetString("PEAP", resourceCulture);
            }
        }
        
        internal static string PINCODE {
            get {
                return ResourceManager.GetString("PINCODE", resourceCulture);
            }
        }
        
        internal static string PRINTERBUSY_DTR {
            get {
                return ResourceManager.GetString("PRINTERBUSY_DTR", resourceCulture);
            }
        }
        
        internal static string PRINTERBUSY_RTS {
            get {
                return ResourceManager.GetString("PRINTERBUSY_RTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型の調整済みリソースを検索します。
        /// </summary>
        internal static string RO_TEXT_PROTECTED_KEY {
            get {
                return ResourceManager.GetString("RO_TEXT_PROTECTED_KEY", resourceCulture);
            }
        }
        
        internal static string TERM_OFF {
            get {
                return ResourceManager.GetString("TERM_OFF", resourceCulture);
            }
        }
        
        internal static string TERM_ON {
            get {
                return ResourceManager.GetString("TERM_ON", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_CONFIRMLANGUAGESETTINGS {
            get {
                return ResourceManager.GetString("WARN_MSG_CONFIRMLANGUAGESETTINGS", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_CONFIRMSETTINGS {
            get {
                return ResourceManager.GetString("WARN_MSG_CONFIRMSETTINGS", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_READCONTINUE_FROM_PRINTER {
            get {
                return ResourceManager.GetString("WARN_MSG_READCONTINUE_FROM_PRINTER", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon refresh {
            get {
                object obj = ResourceManager.GetObject("refresh", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string SIMPLEAP {
            get {
                return ResourceManager.GetString("SIMPLEAP", resourceCulture);
            }
        }
        
        internal static string SPP {
            get {
                return ResourceManager.GetString("SPP", resourceCulture);
            }
        }
        
        internal static string SSP {
            get {
                return ResourceManager.GetString("SSP", resourceCulture);
            }
        }
        
        internal static string STATICIP {
            get {
                return ResourceManager.GetString("STATICIP", resourceCulture);
            }
        }
        
        internal static string STOPBIT_1 {
            get {
                return ResourceManager.GetString("STOPBIT_1", resourceCulture);
            }
        }
        
        internal static string STOPBIT_1_5 {
            get {
                return ResourceManager.GetString("STOPBIT_1_5", resourceCulture);
            }
        }
        
        internal static string STOPBIT_2 {
            get {
                return ResourceManager.GetString("STOPBIT_2", resourceCulture);
            }
        }
        
        internal static string TKIP {
            get {
                return ResourceManager.GetString("TKIP", resourceCulture);
            }
        }
        
        internal static string UNDEFINED {
            get {
                return ResourceManager.GetString("UNDEFINED", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_APPLYCONTINUE {
            get {
                return ResourceManager.GetString("WARN_MSG_APPLYCONTINUE", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_APPLYCONTINUE_ISERIAL {
            get {
                return ResourceManager.GetString("WARN_MSG_APPLYCONTINUE_ISERIAL", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_APPLYCONTINUE_RESET {
            get {
                return ResourceManager.GetString("WARN_MSG_APPLYCONTINUE_RESET", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_APPLYCONTINUE_SERIAL {
            get {
                return ResourceManager.GetString("WARN_MSG_APPLYCONTINUE_SERIAL", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_DEFAULTCONTINUE {
            get {
                return ResourceManager.GetString("WARN_MSG_DEFAULTCONTINUE", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_DEFAULTCONTINUE_FROM_PRINTER {
            get {
                return ResourceManager.GetString("WARN_MSG_DEFAULTCONTINUE_FROM_PRINTER", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_DISCARD_CHANGE {
            get {
                return ResourceManager.GetString("WARN_MSG_DISCARD_CHANGE", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_EXITCONTINUE1 {
            get {
                return ResourceManager.GetString("WARN_MSG_EXITCONTINUE1", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_EXITCONTINUE2 {
            get {
                return ResourceManager.GetString("WARN_MSG_EXITCONTINUE2", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_FILECONTINUE {
            get {
                return ResourceManager.GetString("WARN_MSG_FILECONTINUE", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_LOADBROWER {
            get {
                return ResourceManager.GetString("WARN_MSG_LOADBROWER", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_PORTLIST_REFRESH {
            get {
                return ResourceManager.GetString("WARN_MSG_PORTLIST_REFRESH", resourceCulture);
            }
        }
        
        internal static string WARN_MSG_READCONTINUE {
            get {
                return ResourceManager.GetString("WARN_MSG_READCONTINUE", resourceCulture);
            }
        }
        
        internal static string WEP {
            get {
                return ResourceManager.GetString("WEP", resourceCulture);
            }
        }
        
        internal static string WEP128 {
            get {
                return ResourceManager.GetString("WEP128", resourceCulture);
            }
        }
        
        internal static string WEP64 {
            get {
                return ResourceManager.GetString("WEP64", resourceCulture);
            }
        }
        
        internal static string WPA2ENTERPRISE {
            get {
                return ResourceManager.GetString("WPA2ENTERPRISE", resourceCulture);
            }
        }
        
        internal static string WPA2PSK {
            get {
                return ResourceManager.GetString("WPA2PSK", resourceCulture);
            }
        }
        
        internal static string WPAENTERPRISE {
            get {
                return ResourceManager.GetString("WPAENTERPRISE", resourceCulture);
            }
        }
        
        internal static string WPAPSK {
            get {
                return ResourceManager.GetString("WPAPSK", resourceCulture);
            }
        }
    }
}
