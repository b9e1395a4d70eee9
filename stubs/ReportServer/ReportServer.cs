// Stand-in for the product's report and config server, which cannot be had here: a small
// HttpListener program on loopback. GET answers with the file of that path from the folder it is
// given; POST is recorded to a file "post-NNNN.txt" in that folder (first line the path, then the
// body). Start: mono ReportServer.exe <folder> <port>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public sealed class ReportServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string folder;
    private int posts;

    public ReportServer(string folder, int port)
    {
        this.folder = folder;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        using (new ReportServer(args[0], int.Parse(args[1])))
        {
            Console.WriteLine("listening on 127.0.0.1:" + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Answer(context);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath.TrimStart('/');
        HttpListenerResponse response = context.Response;
        if (context.Request.HttpMethod == "POST")
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            int number = Interlocked.Increment(ref posts);
            File.WriteAllText(Path.Combine(folder, string.Format("post-{0:D4}.txt", number)), path + "\n" + body);
            response.StatusCode = 200;
        }
        else
        {
            string file = Path.Combine(folder, path);
            if (path.Length > 0 && File.Exists(file))
            {
                byte[] data = File.ReadAllBytes(file);
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
            }
            else
            {
                response.StatusCode = 404;
            }
        }
        response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
