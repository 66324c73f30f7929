using Network;

// The player's endless score on the server's ranking: read at the first connection, raised by
// uploading a new best score. A failed upload opens the CommitScore board, whose button retries it.
public class MarchManager
{
    private const uint QUERY_CMD = 100072u;
    private const uint UPLOAD_CMD = 100074u;
    // Points type of the endless ranking; type 1 is the cat-and-dog event.
    private const int POINTS_TYPE = 2;
    private static MarchManager m_instance = new MarchManager();

    public bool m_notFirstConnect = true;
    private int m_points;
    private CSUploadPointsReq m_upload;

    public static MarchManager Instance
    {
        get { return m_instance; }
    }

    public void GetMarchInfo()
    {
        CSQueryPointsReq req = new CSQueryPointsReq();
        req.machine_code = FunctionSwitch.UID;
        req.type = POINTS_TYPE;
        HttpUtility.Instance.HttpRequest(2, false, false, QUERY_CMD, req, OnGetMarchInfo);
    }

    private void OnGetMarchInfo(uint _cmd, byte[] _content)
    {
        CSQueryPointsRes res = PackCodec.Deserialize<CSQueryPointsRes>(_content);
        if (res != null && res.status == 0)
        {
            m_points = res.Points;
        }
    }

    public void UploadScore(int _score)
    {
        if (_score <= m_points)
        {
            return;
        }
        m_upload = new CSUploadPointsReq();
        m_upload.machine_code = FunctionSwitch.UID;
        m_upload.type = POINTS_TYPE;
        m_upload.phone_num = string.Empty;
        m_upload.Points = _score;
        ReHttpRequest();
    }

    public void ReHttpRequest()
    {
        if (m_upload != null)
        {
            HttpUtility.Instance.HttpRequest(2, false, false, UPLOAD_CMD, m_upload, OnUpload);
        }
    }

    private void OnUpload(uint _cmd, byte[] _content)
    {
        CSQueryPointsRes res = PackCodec.Deserialize<CSQueryPointsRes>(_content);
        if (res != null && res.status == 0)
        {
            m_points = m_upload.Points;
            m_upload = null;
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CommitScore, false);
        }
    }
}
