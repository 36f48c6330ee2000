/*
 * Holds a fixed, static catalog of supported devices: Entries pairs each display label with a kind
 * and a slot, CategoryNames maps category indexes 0 to 3 to readable names, and DefaultCapacity
 * gives a default number. One shared ScratchEntry is filled in place by SetScratchEntry, which
 * hands back a copy of it.
 */
namespace DeviceApi
{
  /// <summary>
  /// Project parameters.
  /// </summary>
  internal static partial class LabelCatalog
  {
    /// <summary>
    /// Every caller of SetScratchEntry shares this value. Each call overwrites all three fields, so
    /// it holds only the values from the latest call.
    /// </summary>
    public static LabelCatalog.LabelEntry ScratchEntry;

    #region List of supported devices
    /// supported devices. Columns: displayed text, kind, slot.
    public static readonly System.Collections.Generic.List<LabelEntry> Entries = 
      new System.Collections.Generic.List<LabelEntry>() {
          new LabelEntry("Micro (Sport)",			EntryKind.Standard,	 EntrySlot.Unknown),
          new LabelEntry("d1/d2 (Blue vape)",		EntryKind.Standard,	 EntrySlot.Unknown),
          new LabelEntry("Mini (Basic blend)",		EntryKind.LowTemp,	 EntrySlot.MiniBasic),
          new LabelEntry("Mini-tank",				EntryKind.HighTemp,	 EntrySlot.MiniTank),
          new LabelEntry("Mini-tank Colour",		EntryKind.Standard,	 EntrySlot.MiniTankColour),
          new LabelEntry("Mini (Sport Lite)",		EntryKind.LowTemp,	 EntrySlot.SportLiteLow),
          new LabelEntry("Mini (Sport Lite)",		EntryKind.HighTemp, EntrySlot.SportLiteHigh),
          new LabelEntry("Mini (Student)",			EntryKind.LowTemp,	 EntrySlot.StudentLow),
          new LabelEntry("Mini (Student)",			EntryKind.HighTemp, EntrySlot.StudentHigh),
          new LabelEntry("Macro (Eleaf-Tech)",		EntryKind.Standard,	 EntrySlot.MacroLow),
          new LabelEntry("Macro (Eleaf-Tech)",		EntryKind.Standard, EntrySlot.MacroHigh),
          new LabelEntry("Mini (Student) Colour",	EntryKind.LowTemp,	 EntrySlot.StudentColourLow),
          new LabelEntry("Mini (Student) Colour",	EntryKind.HighTemp, EntrySlot.StudentColourHigh),
          new LabelEntry("Mod One",					EntryKind.Standard,	 EntrySlot.ModOne),
          new LabelEntry("Mod One Plus",			EntryKind.Standard,	 EntrySlot.ModOnePlus),
          // The makers' printer IDs are not in this project: these are its own (64 to 79, as hex), as in stubs/printers.conf.
          new LabelEntry("40",					EntryKind.Standard,	 EntrySlot.Default),
          new LabelEntry("41",					EntryKind.Standard,	 EntrySlot.Mpb30_BT),
          new LabelEntry("42",					EntryKind.Standard,	 EntrySlot.Mpb30_WL),
          new LabelEntry("43",					EntryKind.Standard,	 EntrySlot.Mpb30C_BT),
          new LabelEntry("44",					EntryKind.Standard,	 EntrySlot.Mpb30C_WL),
          new LabelEntry("45",					EntryKind.Standard,	 EntrySlot.Mpb30L_BT),
          new LabelEntry("46",					EntryKind.Standard,	 EntrySlot.Mpb30L_WL),
          new LabelEntry("47",					EntryKind.Standard,	 EntrySlot.Mpb21L_BT),
          new LabelEntry("48",					EntryKind.Standard,	 EntrySlot.Mpb21L_WL),
          new LabelEntry("49",					EntryKind.Standard,	 EntrySlot.Mpb20),
          new LabelEntry("4a",					EntryKind.Standard,	 EntrySlot.Mpa40_BT),
          new LabelEntry("4b",					EntryKind.Standard,	 EntrySlot.Mpa40_WL),
          new LabelEntry("4c",					EntryKind.Standard,	 EntrySlot.Slp720Rt),
          new LabelEntry("4d",					EntryKind.Standard,	 EntrySlot.Slp720Rt_L),
          new LabelEntry("4e",					EntryKind.Standard,	 EntrySlot.Slp720Rt_BT),
          new LabelEntry("4f",					EntryKind.Standard,	 EntrySlot.Mpb20t)
      };
    #endregion

    /// <summary>Names by category index.</summary>
    public static System.Collections.Generic.SortedDictionary<int, string> CategoryNames = new System.Collections.Generic.SortedDictionary<int, string>() {
          { 0, "Micro (Sport Mini)" },
          { 1, "Mini (Basic blend) or Macro (Eleaf-Tech) or d1 or d2" },
          { 2, "Mini-Tank or Mini (Sport Lite)" },
          { 3, "Mini (Student) or Mod One" } };

    /// <summary>Default capacity.</summary>
    public static uint DefaultCapacity = 3000;

    /// <summary>
    ///   Catalog entry.
    /// </summary>
    public struct LabelEntry
    {
      /// <summary>
      /// Labels are not unique in Entries. "Mini (Sport Lite)" appears twice, told apart by Kind
      /// and Slot. "Macro (Eleaf-Tech)" also appears twice with the same Kind, so only Slot
      /// separates those two rows.
      /// </summary>
      public string Text;
      /// <summary>
      /// In Entries, Kind is Standard, LowTemp or HighTemp. The paired Sport Lite, Student and
      /// Student Colour rows use LowTemp on the first row and HighTemp on the second.
      /// </summary>
      public EntryKind Kind;
      public EntrySlot Slot;

      /// <summary>
      /// Sets all three fields, so each row in Entries is fully defined by its three arguments in
      /// order: text, kind, slot.
      /// </summary>
      public LabelEntry(string text, EntryKind kind, EntrySlot slot) {
        Text = text;
        Kind = kind;
        Slot = slot;
      }
    }

    /// <summary>
    ///   Define struct instance.
    /// </summary>
    /// <param name="text">the display label</param>
    /// <param name="kind">the entry kind</param>
    /// <param name="slot">the entry slot</param>
    /// <returns>struct instance.</returns>
    private static LabelCatalog.LabelEntry SetScratchEntry(string text, EntryKind kind, EntrySlot slot) {
      // Writing through the static field changes the stored struct in place rather than a local
      // copy.
      ScratchEntry.Text = text;
      ScratchEntry.Kind = kind;
      ScratchEntry.Slot = slot;
      // LabelEntry is a struct, so the caller receives a copy. A later call that rewrites
      // ScratchEntry does not change values that were already returned.
      return ScratchEntry;
    }
  }
}
