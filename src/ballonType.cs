// The balloon kinds, as the rows of the ballon table.
public enum ballonType
{
    Normal = 0,
    Cat = 1,
    Dog = 2,
}
