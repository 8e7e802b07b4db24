// Stand-in for the tracking server: prints each HTTP request's full URL and answers 200 OK.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.Error.WriteLine("Tracking stand-in listening on 127.0.0.1:" + port);
while (true)
{
    using var client = listener.AcceptTcpClient();
    client.ReceiveTimeout = 5000;
    try
    {
        var stream = client.GetStream();
        var reader = new StreamReader(stream, Encoding.ASCII);
        var requestLine = reader.ReadLine();
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        if (requestLine == null)
        {
            continue;
        }
        var parts = requestLine.Split(' ');
        Console.WriteLine(parts.Length > 1 ? parts[1] : requestLine);
        Console.Out.Flush();
        var body = "{\"ok\":true}";
        var response = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length
            + "\r\nConnection: close\r\n\r\n" + body;
        var bytes = Encoding.ASCII.GetBytes(response);
        stream.Write(bytes, 0, bytes.Length);
    }
    catch (IOException e)
    {
        Console.Error.WriteLine("Tracking stand-in: " + e.Message);
    }
}
