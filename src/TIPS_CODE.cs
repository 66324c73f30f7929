// Status codes of the server's answers; CONNECT stands for no answer at all.
public enum TIPS_CODE
{
    CONNECT = -2,
    SUCCEED = 0,
    ACCOUNT_ERR = 1,
}
