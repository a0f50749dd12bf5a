/*
 * Lists eighteen radio stations in a fixed order. With no explicit values, each member's number is
 * its position, from 0 for the first to 17 for PUBLICANNOUNCEMENT.
 */
namespace Zalnovel
{
    /// <summary>
    /// Any code that casts these values to or from integers depends on this order, so inserting a
    /// member shifts every value after it.
    /// </summary>
    public enum RadioStation
    {
        LSRocksGtAAmericanRadio,
        NonStopPopFMHottest100,
        RadioLosSantosAmericanUrbanHits80Hz,
        ChannelXPeoplesDeclarationofPunkatxxxHours56Hz,
        WestCoastTalkRadioIdontcarewhatyousay42Hz,
        RebelRadiotopno1country2892Hz,
        SoulwaxFM00fashionableandfashionastical,
        EastLosFM15chillandhopnetc,
        WestCoastClassics90sWestCoastohwhatagood,
        TheBlueArkCandcatandraggaNleanL33,
        WorldWideFMItdoesnthaveaHz90sneptuneapose,
        FlyLoFMSuperammobellabellasungawbellasungawbellasungaw,
        TheLowdown911deliveringthegoodstonq,
        TheLab,
        RadioMirrorParkTweeterat,
        SpaceBlows103FunkandDiscow00t0t,
        VinewoodBoulevRadio,
        PUBLICANNOUNCEMENT
    }
}
