namespace DeviceApi
{
  internal static partial class LabelCatalog
  {
    /// <summary>Model slot of a catalog entry; also the type of MainForm.PrinterModel.</summary>
    public enum EntrySlot
    {
      Unknown,
      MiniBasic,
      MiniTank,
      MiniTankColour,
      SportLiteLow,
      SportLiteHigh,
      StudentLow,
      StudentHigh,
      MacroLow,
      MacroHigh,
      StudentColourLow,
      StudentColourHigh,
      ModOne,
      ModOnePlus,
      BootMode,
      NormalMode,
      Default,
      Mpa40_BT,
      Mpa40_WL,
      Mpb20,
      Mpb20t,
      Mpb21L_BT,
      Mpb21L_WL,
      Mpb30_BT,
      Mpb30_WL,
      Mpb30C_BT,
      Mpb30C_WL,
      Mpb30L_BT,
      Mpb30L_WL,
      Slp720Rt,
      Slp720Rt_BT,
      Slp720Rt_L,
      SLP009,
      SLP009_3090,
      SLP009_6611,
      WiFiAccessPoint,
      StandAloneWirelessLan,
      Usb,
      isSLP,
      isSLP_LAN_DHCP,
      isSLP_Wireless
    }

    /// <summary>Kind of a catalog entry; EndB and NotEndB are matched against bit 0x40 of the type ID.</summary>
    public enum EntryKind
    {
      Standard,
      LowTemp,
      HighTemp,
      EndB,
      NotEndB
    }
  }
}
