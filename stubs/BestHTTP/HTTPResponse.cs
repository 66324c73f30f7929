// Stand-in for BestHTTP's HTTPResponse (BestHTTP): the status and body of an answered request.
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        private string m_text;

        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }

        public byte[] Data { get; private set; }

        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300 || StatusCode == 304; }
        }

        public string DataAsText
        {
            get
            {
                if (m_text == null)
                {
                    m_text = Encoding.UTF8.GetString(Data);
                }
                return m_text;
            }
        }
    }
}
