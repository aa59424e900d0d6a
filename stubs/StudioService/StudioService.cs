// Stand-in for the game studio's web service, on loopback: switches from switches.json, a signature check that is always
// asked for and always refuses, and a redeem check that always refuses.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public static class StudioService
{
    public static string SwitchesPath = Path.Combine(AppContext.BaseDirectory, "StudioService", "switches.json");

    static string baseUrl;

    // Starts the service once on a free port; returns its base URL without a trailing slash.
    public static string Start()
    {
        lock (typeof(StudioService))
        {
            if (baseUrl != null) return baseUrl;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            baseUrl = "http://127.0.0.1:" + port;
            return baseUrl;
        }
    }

    static void Serve(HttpListener listener)
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = context.Request.Url.AbsolutePath;
            JsonObject answer;
            try
            {
                Console.WriteLine("[studio service stand-in] " + path + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
                answer = Answer(path);
            }
            catch (Exception e)
            {
                answer = new JsonObject { ["resultCode"] = 500, ["message"] = e.Message };
            }
            int code = (int)answer["resultCode"];
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
            context.Response.StatusCode = code >= 404 ? code : 200;
            context.Response.ContentType = "application/json";
            try
            {
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (HttpListenerException)
            {
                // the client has gone
            }
        }
    }

    // Re-read on every request, so a run can change the switches.
    static JsonObject Switches()
    {
        return (JsonObject)JsonNode.Parse(File.ReadAllText(SwitchesPath));
    }

    static JsonObject Answer(string path)
    {
        JsonObject answer = new JsonObject { ["resultCode"] = 0 };
        switch (path)
        {
            case "/studio/game/crossEncryption":
                foreach (var kv in Switches()) answer[kv.Key] = kv.Value.DeepClone();
                answer["key1"] = "ON"; // the signature (licence) check is always asked for, whatever switches.json says
                break;
            case "/gamestudio/game/cross":
                JsonObject switches = Switches();
                answer["key1"] = switches["key1"].DeepClone();
                answer["key2"] = switches["key2"].DeepClone();
                break;
            case "/studio/game/antiCheatVerification": // the signature (licence) check always refuses
                answer["resultCode"] = 99;
                answer["message"] = "signature not verified";
                break;
            case "/gamestudio/game/verify": // redeem codes are keys: always refused
                answer["resultCode"] = 1;
                answer["message"] = "redeem code not accepted";
                break;
            default:
                answer["resultCode"] = 404;
                break;
        }
        return answer;
    }
}
