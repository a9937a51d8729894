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
        /// Starts the program while a server on 127.0.0.1, reached as through http_proxy, gives
        /// each request its answer in turn; waits until every answer is sent and the program had
        /// time to act on it. Returns the request lines.
        /// </summary>
        static string[] StartWithServer(params string[] answers)
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            Task<string[]> requests = Task.Run(() =>
            {
                string[] lines = new string[answers.Length];
                for (int i = 0; i < answers.Length; i++)
                    using (TcpClient client = server.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(stream);
                        lines[i] = reader.ReadLine();
                        while (reader.ReadLine() != "") { }
                        byte[] answer = Encoding.ASCII.GetBytes(answers[i]);
                        stream.Write(answer, 0, answer.Length);
                    }
                return lines;
            });

            try
            {
                Form0 start = new Form0();
                start.Show();
                for (int i = 0; i < 20 || !requests.IsCompleted; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Form1.SelfRef.Close();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Stop();
            }
            return requests.Result;
        }

        /// <summary>
        /// No newer version: the program goes on and removes a left-over Updater.exe.
        /// </summary>
        [Fact]
        public void StartWithoutNewerVersionRemovesTheLeftOverUpdater()
        {
            Workspace.Reset(null);
            File.WriteAllText("Updater.exe", "");

            string[] requests = StartWithServer("HTTP/1.0 200 OK\r\nContent-Length: 7\r\n\r\n1.0.0.0");

            Assert.StartsWith("GET http://updates.example/DREVO/version.ini ", requests[0]);
            Assert.False(File.Exists("Updater.exe"));
            Assert.NotNull(Form1.SelfRef);
        }

        /// <summary>
        /// A newer version whose download fails: nothing is installed and the program goes on.
        /// </summary>
        [Fact]
        public void FailedDownloadIsNotInstalled()
        {
            Workspace.Reset(null);

            string[] requests = StartWithServer("HTTP/1.0 200 OK\r\nContent-Length: 7\r\n\r\n1.0.0.1",
                "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n");

            Assert.StartsWith("GET http://updates.example/DREVO/DREVO.exe ", requests[1]);
            Assert.False(File.Exists("Updater.exe"));
            Assert.NotNull(Form1.SelfRef);
        }
    }
}
