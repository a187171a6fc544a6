using System;

namespace com.torrimex.util
{
    /// <summary>
    /// Where an event or a function may be used: each member is a bit of its own, combined with |
    /// in [ItemCategory(n, mask)] and tested with HasFlag. A function's mask is read from the
    /// engine's function table.
    /// </summary>
    [Flags]
    public enum ItemMasks
    {
        EventRC = 1 << 0,
        EventOther = 1 << 1,
        EventProxy = 1 << 2,
        ONLY_IN_APPLICATION = 1 << 3,
        NOT_DISPLAY_RICH = 1 << 4,
        NOT_DISPLAY_WEB = 1 << 5,
        Online = 1 << 6,
        Desktop = 1 << 7,
        Mobile = 1 << 8,
        RichClient = 1 << 9,
        WebClient = 1 << 10,
        NRC = 1 << 11,
        NB = 1 << 12,
        NWC = 1 << 13,
        PrintMask = 1 << 14,
        BatchMask = 1 << 15,
        SC = 1 << 16,
        SS = 1 << 17,
        SCRC = 1 << 18,
        SSRC = 1 << 19,
        CMRC = 1 << 20,
        URC = 1 << 21,
        SCWC = 1 << 22,
        SSWC = 1 << 23,
        CMWC = 1 << 24,
        UWC = 1 << 25,
        NOT_ON_BEFORE_WINDOW_OUTPUT = 1 << 26,
        NOT_ON_SUBTASK = 1 << 27,
        NOT_ON_GUI_REPORT = 1 << 28,
        NOT_ON_HTTP_SERVER = 1 << 29,
    }
}
