namespace BelreNia
{
    /// <summary>Texts appended to messages, device names compared with defDeviceName, switch values.</summary>
    internal static class StrMsg
    {
        public const string COM = "COM";
        public const string USB = "USB";
        public const string LAN = "LAN";
        public const string BT = "BT";
        public const string DEVNAME_TM_T88V = "TM-T88V";
        public const string DEVNAME_TM_L90LFC = "TM-L90LFC";
        public const string DEVNAME_TM88VII = "TM88VII";
        public const string SW_ON = "1";
        public const string SW_OFF = "0";
        /// <summary>Default DHCP timeout in seconds, within BaseInfo's 1 to 300.</summary>
        public const string DEF_DHCPTIMEOUT = "60";
        /// <summary>Default receive timeout in seconds, within BaseInfo's 60 to 300.</summary>
        public const string DEF_RECEIVE_TIMEOUT = "300";
    }

    /// <summary>The WLAN security-protocol numbers as the printer sends them (ASCII decimal).</summary>
    internal static class CommandStr
    {
        public const string WLAN_SEC_PROT_0 = "0";
        public const string WLAN_SEC_PROT_8 = "8";
        public const string WLAN_SEC_PROT_9 = "9";
        public const string WLAN_SEC_PROT_10 = "10";
        public const string WLAN_SEC_PROT_11 = "11";
        public const string WLAN_SEC_PROT_12 = "12";
        public const string WLAN_SEC_PROT_13 = "13";
        public const string WLAN_SEC_PROT_14 = "14";
        public const string WLAN_SEC_PROT_15 = "15";
        public const string WLAN_SEC_PROT_16 = "16";
    }

    internal static class mGlbConst
    {
        /// <summary>A blank space.</summary>
        public const string Def_BSPACE = " ";
        public const string Def_hips3720 = "hips3720";
        public const string Def_hips3730 = "hips3730";
        public const string Def_hips3730g = "hips3730g";
        public const string Def_hips3750 = "hips3750";
    }
}
