namespace Pelmeto.Mitemex.BL.Enum
{
    /// <summary>
    /// MYMITEMEX and MORE share index 4, because only one of them is created as a tab.
    /// </summary>
    public enum TabBarIndexEnum
    {
        FILMSEVENTS,
        SCAN,
        TICKETS,
        CINEMA,
        MYMITEMEX,
        MORE = 4
    };
}
