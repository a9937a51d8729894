using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DREVO.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// The start asks a server on 127.0.0.1, reached as through http_proxy, for its version:
        /// no newer one, so the program goes on and removes a left-over Updater.exe.
        /// </summary>
        [Fact]
        public void StartWithoutNewerVersionRemovesTheLeftOverUpdater()
        {
            Workspace.Reset(null);
            File.WriteAllText("Updater.exe", "");
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            Task<string> request = Task.Run(() =>
            {
                using (TcpClient client = server.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    string line = reader.ReadLine();
                    while (reader.ReadLine() != "") { }
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 7\r\n\r\n1.0.0.0");
                    stream.Write(answer, 0, answer.Length);
                    return line;
                }
            });

            try
            {
                Form0 start = new Form0();
                start.Show();
                Application.DoEvents();
                Form1.SelfRef.Close();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Stop();
            }

            Assert.StartsWith("GET http://updates.example/DREVO/version.ini ", request.Result);
            Assert.False(File.Exists("Updater.exe"));
            Assert.NotNull(Form1.SelfRef);
        }
    }
}
