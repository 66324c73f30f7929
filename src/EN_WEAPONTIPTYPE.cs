// What the new-weapon board announces about the weapons it shows.
public enum EN_WEAPONTIPTYPE
{
    e_GetSuccess,
}
