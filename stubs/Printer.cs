// Stand-in for a label printer: each connection is a job, its text put into Jobs; ~HS gets the flags (0 or 1).
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZPLDemo;

public class Printer
{
    public int PaperOut, Paused, HeadOpen, RibbonOut;
    public BlockingCollection<string> Jobs = new();
    TcpListener listener = new(IPAddress.Loopback, 0);

    public Printer()
    {
        listener.Start();
        Listen();
    }

    public string Setting => "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

    async void Listen()
    {
        while (true)
            _ = Serve(await listener.AcceptTcpClientAsync());
    }

    async Task Serve(TcpClient client)
    {
        using var stream = client.GetStream();
        var reader = new StreamReader(stream);
        var buffer = new char[4096];
        var text = "";
        // Answers ~HS only when it ends the text read so far; a printer answers it anywhere.
        for (int n; (n = await reader.ReadAsync(buffer)) > 0;)
            if ((text += new string(buffer, 0, n)).EndsWith("~HS"))
                stream.Write(Encoding.ASCII.GetBytes($"\u0002030,{PaperOut},{Paused},1218,000,0,0,0,000,0,0,0\u0003\r\n"
                    + $"\u0002001,0,{HeadOpen},{RibbonOut},1,2,6,0,00000000,1,000\u0003\r\n\u00021234,0\u0003\r\n"));
        Jobs.Add(text);
    }
}
