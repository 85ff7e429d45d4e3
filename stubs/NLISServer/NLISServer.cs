// Stands in for the NLIS web service (SOAP over HTTP), which can't be had here: it answers the holdings
// requests of NLISConnect's SoapManager from a CSV of devices, on 127.0.0.1. No sign-in is checked.
// NLISServer.exe PORT HOLDINGS.csv: the CSV has a header row of the answer's element names, then a row a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace NLISServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("NLISServer listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string csv)
        {
            List<string[]> rows = File.ReadAllLines(csv).Where(line => line.Trim().Length != 0).Select(line => line.Split(',')).ToList();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { Answer(listener.GetContext(), rows[0], rows.Skip(1)); }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        // The devices that match the request's rfid, nlisid or pic; all of them when none is given
        static void Answer(HttpListenerContext context, string[] names, IEnumerable<string[]> devices)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            string[] keys = { "rfid", "nlisid", "pic" };
            string[] columns = { "rfid", "nlisid", "pic-of-consignment" };
            string[] wanted = keys.Select(key => request.GetElementsByTagName(key).Cast<XmlNode>().Select(node => node.InnerText.Trim()).FirstOrDefault() ?? "").ToArray();

            StringBuilder body = new StringBuilder();
            foreach (string[] device in devices)
            {
                bool match = wanted.All(value => value.Length == 0);
                for (int i = 0; i < keys.Length; i++)
                    match |= wanted[i].Length != 0 && device[Array.IndexOf(names, columns[i])] == wanted[i];
                if (!match)
                    continue;
                body.Append("<device>");
                for (int i = 0; i < names.Length; i++)
                    body.Append("<" + names[i] + ">" + SecurityElement.Escape(i < device.Length ? device[i] : "") + "</" + names[i] + ">");
                body.Append("</device>");
            }
            if (body.Length == 0 && wanted[0] + wanted[1] != "")
                body.Append("<messagetext>You are not authorised to view this device</messagetext>");

            byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
