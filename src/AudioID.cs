// Sound ids of the allAudio table used by name.
public class AudioID
{
    public enum fieldAudios
    {
        Goldman_Hit_01,
        player_die1,
        player_die2,
        player_femaledie1,
        player_femaledie2,
        BOSS_dw_die,
    }
}
