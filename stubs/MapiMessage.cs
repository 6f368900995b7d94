// Stand-in for the paid Aspose.Email library: only what Program.cs calls.
// The .msg file is read by the MsgReader package.
using System.Collections.Specialized;

namespace Aspose.Email.Mapi
{
    public class MapiMessage
    {
        public NameValueCollection Headers { get; private set; }

        public static MapiMessage FromFile(string path)
        {
            using (var message = new MsgReader.Outlook.Storage.Message(path))
            {
                return new MapiMessage { Headers = message.Headers?.RawHeaders ?? new NameValueCollection() };
            }
        }
    }
}
