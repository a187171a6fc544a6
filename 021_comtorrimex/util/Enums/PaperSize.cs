namespace com.torrimex.util
{
    /// <summary>
    /// PaperSize values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum PaperSize
    {
        Default = 0,
        MetricLetter = 1,
        Tabloide = 2,
        Legal22x35 = 3,
        Legal34x43 = 4,
        A4 = 5,
        A5 = 6,
        B4 = 7,
        B5 = 8,
        EstatementAmerican = 9,
        Executive = 10,
        FormatoOficio = 11,
        A3 = 12,
        Folio = 13,
        Ledger = 14,
    }
}
