/*
 * Reads a version string from the update server and compares it with DREVO.exe's file version.
 * When the server's is newer, it downloads a new executable as DREVO.new, writes the embedded
 * Updater.exe, starts it and ends this process. When no newer version exists, a leftover
 * Updater.exe is deleted. Errors during the check go to the console only.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using DREVO.Properties;


namespace DREVO
{
class iUpdate
{
    public static Version ResUpdaterVersion = new Version("1.0.0.0");
    public static string localVersion;
    public static string ServerVersion;
    static WebClient webClient = new WebClient();

    static bool NewVersionExists(string localVersion, string versionFromServer)
    {
        Version v1 = new Version(localVersion);
        Version v2 = new Version(versionFromServer);

        return (v1 < v2);
    }

    public static void CheckUpdate()
    {
       
 //Проверка с репозитэрия
        ServerVersion = "http://updates.example/DREVO/version.ini";
        // ServerVersion holds the request address until the response text replaces it.
        try
        {

            FileVersionInfo app = FileVersionInfo.GetVersionInfo("DREVO.exe");

            localVersion = app.FileVersion;

            HttpWebRequest versionRequest = (HttpWebRequest)HttpWebRequest.Create(ServerVersion);
            
            HttpWebResponse versionResponse = (HttpWebResponse)versionRequest.GetResponse();

            using (StreamReader stream = new StreamReader(versionResponse.GetResponseStream()))
            {
                ServerVersion = stream.ReadToEnd();

                if (NewVersionExists(localVersion, ServerVersion))
                {
                    Download();
                }else
                {
                    if (File.Exists("Updater.exe")) File.Delete("Updater.exe");
                }
            }
        }
        catch (Exception exc)
        {
            Console.Write(exc);
        }
        
    }

    

    static void Download()
    {
        
        Uri serverFileUrl = new Uri("http://updates.example/DREVO/DREVO.exe");
        // The call returns at once, and the restart happens later in the completion handler.
        webClient.DownloadFileAsync(serverFileUrl, "DREVO.new");
        webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
        webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
    }

    static void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
    }

    static void webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        // Only a download that finished without error or cancellation and left DREVO.new on disk
        // leads to the restart.
        if (e.Error == null && !e.Cancelled && File.Exists("DREVO.new"))
        {
            try
            {
                // The updater comes from embedded resources and is started before Environment.Exit
                // ends this process.
                File.WriteAllBytes("Updater.exe", Resources.Updater);
                if (File.Exists("Updater.exe"))
                {
                    Process.Start("Updater.exe");
                    Environment.Exit(0);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Возникла ошибка при попытке замены: " + exc + ". Перезапустите или переустановите вручную");
            }
        }
    }
}
}
