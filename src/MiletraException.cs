using System;
namespace Miletra
{
    public class MiletraException : Exception
    {
        public MiletraException(string Message) : base(Message)
        { ErrorStackTrace = Message; }
        public MiletraException(string Message, int Code) : base(Message)
        {
            ErrorStackTrace = Message;
            ErrorCode = Code;
        }
        public string ErrorMessage { get; private set; }
        public int ErrorCode { get; private set; }
        private string _ErrorStackTrace;
        public string ErrorStackTrace
        {
            get { return _ErrorStackTrace; }
            set 
            { 
                _ErrorStackTrace = value;
                ErrorMessage = _ErrorStackTrace.Split('\r')[0];
            }
        }
    }
}
