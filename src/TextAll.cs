/// <summary>
/// UI strings fetched by text ID through ChooseTextHandle.getFontContent when the class is first
/// used; being static readonly, they keep the text returned at that moment.
/// </summary>
public static class TextAll
{
    public static readonly string[] EQUIP_OTHER_NAME = new string[]{
		ChooseTextHandle.getFontContent(281),
        ChooseTextHandle.getFontContent(487),
        ChooseTextHandle.getFontContent(488),
        ChooseTextHandle.getFontContent(489),
        ChooseTextHandle.getFontContent(490)
    };
    public static readonly string EQIP_MAX = "MAX";
    public static readonly string EQIP_LEVELUP = ChooseTextHandle.getFontContent(274);
    public static readonly string EQIP_LEVELUPCCONSUME = ChooseTextHandle.getFontContent(491);
}
