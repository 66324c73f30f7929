// A task row of the mode 6 and 7 activity panels: the daily task row.
public class UITaskItem : UIDayTaskItem
{
}
