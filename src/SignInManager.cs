using BestHTTP;

// The server's time decides the sign-in day: it is kept and the lobby's sign-in marks refresh.
public class SignInManager
{
    public static void setSignState(HTTPResponse _response)
    {
        long seconds;
        if (!_response.IsSuccess || !long.TryParse(_response.DataAsText, out seconds))
        {
            return;
        }
        NetTimeManager.Instance.m_netTime = HttpUtility.StrToDateTime(_response.DataAsText);
        vp_GlobalEvent.Send(EventName.UPDATE_SIGNIN_IMG);
        vp_GlobalEvent.Send(EventName.CHANGE_SIGN_TIPS);
        vp_GlobalEvent.Send(EventName.ATTENDMONTHDAY);
    }
}
