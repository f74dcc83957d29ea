// Stand-in for a SQL Server Reporting Services 2005 report server and its renderer, which can't be had here.
// It listens on 127.0.0.1 at the port it is given and answers the SOAP 1.1 calls that SSRSPluginCore's
// proxies make at /<virtualdir>/reportservice2005.asmx and /<virtualdir>/ReportExecution2005.asmx.
// Its catalog is a folder of report files (*.report): "name: value" lines (description, creator,
// parameters), a line "---", then the body, where {Parameter} stands for that parameter's value.
// Rendering gives the body with the values filled in, whatever the format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ReportServer
{
    public class Server
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Rs = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";

        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_catalog;
        /// <summary>
        /// Executions stay in this dictionary until the process ends, whereas a real report server
        /// drops an execution session once its timeout passes.
        /// </summary>
        private readonly Dictionary<string, Execution> m_executions = new Dictionary<string, Execution>();

        private class Execution
        {
            public string ID;
            public Report Report;
            public Dictionary<string, string> Values = new Dictionary<string, string>();
        }

        private class Report
        {
            public string Path, Description, Creator, Body;
            public string[] Parameters;
        }

        private class Fault : Exception
        {
            public Fault(string message) : base(message) { }
        }

        public Server(int port, string catalog)
        {
            m_catalog = System.IO.Path.GetFullPath(catalog);
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: ReportServer.exe <port> <catalog folder>");
                return;
            }
            new Server(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Report server listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                // Requests are answered one at a time under this lock, unlike a real report
                // server, which serves them concurrently.
                lock (m_executions)
                {
                    Answer(context);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XElement header = null;
            XElement result;
            try
            {
                XDocument request = XDocument.Load(context.Request.InputStream);
                XElement call = request.Root.Element(Soap + "Body").Elements().First();
                string service = context.Request.Url.AbsolutePath.ToLowerInvariant();
                if (service.EndsWith("/reportservice2005.asmx"))
                {
                    result = CatalogCall(call);
                }
                else if (service.EndsWith("/reportexecution2005.asmx"))
                {
                    result = ExecutionCall(call, request.Root.Element(Soap + "Header"), out header);
                }
                else
                {
                    throw new Fault("There is no service at " + service);
                }
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                // The fault carries only a code and a message, whereas a real report server also
                // sends a detail element holding its own error code.
                result = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
            }
            XDocument response = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                header == null ? null : new XElement(Soap + "Header", header), new XElement(Soap + "Body", result)));
            byte[] bytes = new UTF8Encoding(false).GetBytes(response.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Argument(XElement call, string name)
        {
            XElement argument = call.Element(Rs + name);
            return argument == null ? null : argument.Value;
        }

        private XElement CatalogCall(XElement call)
        {
            switch (call.Name.LocalName)
            {
                case "ListChildren":
                    string folder = Path.Combine(m_catalog, Argument(call, "Item").Trim('/'));
                    if (!Directory.Exists(folder))
                    {
                        throw new Fault("The item '" + Argument(call, "Item") + "' cannot be found.");
                    }
                    return new XElement(Rs + "ListChildrenResponse",
                        new XElement(Rs + "CatalogItems", ListChildren(folder, Argument(call, "Recursive") == "true")));
                case "GetReportParameters":
                    Report report = ReadReport(Argument(call, "Report"));
                    return new XElement(Rs + "GetReportParametersResponse",
                        new XElement(Rs + "Parameters", report.Parameters.Select(name => new XElement(Rs + "ReportParameter", new XElement(Rs + "Name", name)))));
            }
            throw new Fault("Unknown method " + call.Name.LocalName);
        }

        private IEnumerable<XElement> ListChildren(string folder, bool recursive)
        {
            foreach (string directory in Directory.GetDirectories(folder).OrderBy(d => d))
            {
                yield return CatalogItem(directory, "Folder", null, null);
                if (recursive)
                {
                    foreach (XElement item in ListChildren(directory, true))
                    {
                        yield return item;
                    }
                }
            }
            foreach (string file in Directory.GetFiles(folder, "*.report").OrderBy(f => f))
            {
                Report report = ReadReport(ItemPath(file));
                yield return CatalogItem(file, "Report", report.Description, report.Creator);
            }
        }

        private string ItemPath(string file)
        {
            string path = file.Substring(m_catalog.Length).Replace('\\', '/');
            return path.EndsWith(".report") ? path.Substring(0, path.Length - ".report".Length) : path;
        }

        private XElement CatalogItem(string file, string type, string description, string creator)
        {
            string path = ItemPath(file);
            Guid id;
            using (MD5 md5 = MD5.Create())
            {
                // Item IDs here come from an MD5 hash of the catalog path, so a given path keeps
                // its ID across restarts, whereas a real server assigns and stores its own GUIDs.
                id = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(path)));
            }
            return new XElement(Rs + "CatalogItem",
                new XElement(Rs + "ID", id.ToString()),
                new XElement(Rs + "Name", System.IO.Path.GetFileName(path)),
                new XElement(Rs + "Path", path),
                new XElement(Rs + "Type", type),
                description == null ? null : new XElement(Rs + "Description", description),
                new XElement(Rs + "CreationDate", XmlConvert.ToString(File.GetCreationTimeUtc(file), XmlDateTimeSerializationMode.Utc)),
                new XElement(Rs + "ModifiedDate", XmlConvert.ToString(File.GetLastWriteTimeUtc(file), XmlDateTimeSerializationMode.Utc)),
                creator == null ? null : new XElement(Rs + "CreatedBy", creator),
                creator == null ? null : new XElement(Rs + "ModifiedBy", creator));
        }

        private Report ReadReport(string path)
        {
            string file = Path.Combine(m_catalog, (path ?? "").Trim('/') + ".report");
            if (!File.Exists(file))
            {
                throw new Fault("The item '" + path + "' cannot be found.");
            }
            string text = File.ReadAllText(file);
            int separator = text.IndexOf("\n---\n");
            Report report = new Report();
            report.Path = ItemPath(file);
            report.Body = text.Substring(separator + "\n---\n".Length);
            report.Parameters = new string[0];
            foreach (string line in text.Substring(0, separator).Split('\n'))
            {
                string[] pair = line.Split(new[] { ':' }, 2);
                string value = pair.Length == 2 ? pair[1].Trim() : "";
                switch (pair[0].Trim())
                {
                    case "description": report.Description = value; break;
                    case "creator": report.Creator = value; break;
                    case "parameters": report.Parameters = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToArray(); break;
                }
            }
            return report;
        }

        private XElement ExecutionCall(XElement call, XElement requestHeader, out XElement header)
        {
            header = null;
            string method = call.Name.LocalName;
            Execution execution;
            if (method == "LoadReport")
            {
                execution = new Execution();
                execution.Report = ReadReport(Argument(call, "Report"));
                execution.ID = Guid.NewGuid().ToString("N");
                m_executions[execution.ID] = execution;
                header = new XElement(Rs + "ExecutionHeader", new XElement(Rs + "ExecutionID", execution.ID));
                return new XElement(Rs + "LoadReportResponse", Describe(execution));
            }

            XElement id = requestHeader == null ? null : requestHeader.Descendants(Rs + "ExecutionID").FirstOrDefault();
            if (id == null || !m_executions.TryGetValue(id.Value, out execution))
            {
                throw new Fault("The report execution has expired or cannot be found.");
            }
            switch (method)
            {
                case "SetExecutionParameters":
                    foreach (XElement value in call.Element(Rs + "Parameters").Elements(Rs + "ParameterValue"))
                    {
                        execution.Values[value.Element(Rs + "Name").Value] = value.Element(Rs + "Value").Value;
                    }
                    return new XElement(Rs + "SetExecutionParametersResponse", Describe(execution));
                case "Render":
                    string body = execution.Report.Body;
                    foreach (string name in execution.Report.Parameters)
                    {
                        if (!execution.Values.ContainsKey(name))
                        {
                            // A parameter with no value set is a fault here, because these reports
                            // have no defaults, whereas a real report can fall back on a
                            // parameter's default value.
                            throw new Fault("The '" + name + "' parameter is missing a value.");
                        }
                        body = body.Replace("{" + name + "}", execution.Values[name]);
                    }
                    // Only the rendered bytes come back, whereas a real RenderResponse also gives
                    // the extension, MIME type, encoding, warnings and stream IDs.
                    return new XElement(Rs + "RenderResponse", new XElement(Rs + "Result", Convert.ToBase64String(Encoding.UTF8.GetBytes(body))));
                case "GetExecutionInfo":
                    return new XElement(Rs + "GetExecutionInfoResponse", Describe(execution));
            }
            throw new Fault("Unknown method " + method);
        }

        private static XElement Describe(Execution execution)
        {
            return new XElement(Rs + "executionInfo",
                new XElement(Rs + "ExecutionID", execution.ID),
                new XElement(Rs + "ReportPath", execution.Report.Path),
                new XElement(Rs + "ParametersRequired", execution.Report.Parameters.Any(name => !execution.Values.ContainsKey(name)) ? "true" : "false"));
        }
    }
}
