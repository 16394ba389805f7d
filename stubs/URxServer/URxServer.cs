// Stand-in for the USB Recorder web service (enterprise and centralized profile server): answers
// the SOAP 1.1 calls of WavPlayer.URxWebService.Service at <site>/USBRecorderWebService/Service.asmx
// and serves the plain CreateAccount page of <site>/USBRecorderWebSite/.
//   mono URxServer.exe <folder> <port>      listens on http://127.0.0.1:<port>/
// In <folder> (made if missing):
//   Accounts.ini            [Accounts] user=password, one line per account (read on each call)
//   Files/<user>/<name>     the account's data files; Files/<user>/Versions.txt their "name|version"
//   Reports.txt             one tab-separated line per SendRecorderStatus:
//                           time, user, host id, box address, status, action, details
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace URxServer
{
    /// <summary>
    /// Main serves requests one at a time, logging any exception from Serve and then closing the
    /// response. For a POST to the service path, the first element in the SOAP Body names the
    /// method, and its child elements give the arguments by local name. Call's result is escaped
    /// into a Result element, and a null result leaves the Response element empty. Any exception, a
    /// missing argument included, becomes a SOAP fault with status 500. GetClientIP needs no login.
    /// TryLogin returns the index among user=password lines, so the second such line gives 1, or -1
    /// when nothing matches. Other methods throw without a match.
    /// </summary>
    public static class Program
    {
        private const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string SERVICE_NS = "http://tempuri.org/";
        private static string m_sFolder;
        private static readonly object m_oLock = new object();

        public static void Main(string[] Args)
        {
            m_sFolder = Path.GetFullPath(Args[0]);
            Directory.CreateDirectory(m_sFolder);
            HttpListener hlListener = new HttpListener();
            hlListener.Prefixes.Add("http://127.0.0.1:" + Args[1] + "/");
            hlListener.Start();
            Console.WriteLine("URxServer listening on http://127.0.0.1:" + Args[1] + "/");
            while (true)
            {
                HttpListenerContext hcContext = hlListener.GetContext();
                try
                {
                    Serve(hcContext);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Request failed: " + ex.Message);
                }
                hcContext.Response.Close();
            }
        }

        private static void Serve(HttpListenerContext Context)
        {
            string sPath = Context.Request.Url.AbsolutePath;
            Console.WriteLine(Context.Request.HttpMethod + " " + sPath);
            if (sPath.EndsWith("/USBRecorderWebSite/CreateAccount.aspx", StringComparison.OrdinalIgnoreCase))
            {
                Reply(Context, 200, "text/html", "<html><head><title>Create Account</title></head><body><h1>USB Recorder - Create Account</h1>"
                    + "<p>Ask the server's administrator to add your user name and password to its accounts.</p></body></html>");
            }
            else if (sPath.EndsWith("/USBRecorderWebService/Service.asmx", StringComparison.OrdinalIgnoreCase) && Context.Request.HttpMethod == "POST")
            {
                XmlDocument xdRequest = new XmlDocument();
                xdRequest.Load(Context.Request.InputStream);
                XmlNamespaceManager nsManager = new XmlNamespaceManager(xdRequest.NameTable);
                nsManager.AddNamespace("soap", SOAP_NS);
                XmlElement xeCall = (XmlElement)xdRequest.SelectSingleNode("/soap:Envelope/soap:Body/*", nsManager);
                Dictionary<string, string> dictArgs = new Dictionary<string, string>();
                foreach (XmlNode xnArg in xeCall.ChildNodes)
                {
                    if (xnArg is XmlElement)
                    {
                        dictArgs[xnArg.LocalName] = xnArg.InnerText;
                    }
                }
                string sResult;
                try
                {
                    sResult = Call(xeCall.LocalName, dictArgs, Context.Request.RemoteEndPoint.Address.ToString());
                }
                catch (Exception ex)
                {
                    Reply(Context, 500, "text/xml; charset=utf-8", Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
                        + Escape(ex.Message) + "</faultstring></soap:Fault>"));
                    return;
                }
                string sResponse = sResult == null ? "<" + xeCall.LocalName + "Response xmlns=\"" + SERVICE_NS + "\" />"
                    : "<" + xeCall.LocalName + "Response xmlns=\"" + SERVICE_NS + "\"><" + xeCall.LocalName + "Result>" + Escape(sResult)
                    + "</" + xeCall.LocalName + "Result></" + xeCall.LocalName + "Response>";
                Reply(Context, 200, "text/xml; charset=utf-8", Envelope(sResponse));
            }
            else
            {
                Reply(Context, 404, "text/plain", "Not found");
            }
        }

        /// <summary>
        /// Does the work of one SOAP method; the result text, or null for a method without one.
        /// </summary>
        private static string Call(string Method, Dictionary<string, string> Args, string ClientIP)
        {
            Console.WriteLine("  " + Method + (Args.ContainsKey("user") ? " user=" + Args["user"] : ""));
            if (Method == "GetClientIP")
            {
                return ClientIP;
            }
            int nAccount = Login(Args["user"], Args["password"]);
            if (Method == "TryLogin")
            {
                return nAccount.ToString();
            }
            if (nAccount < 0)
            {
                throw new Exception("Wrong user name or password.");
            }
            string sUserFolder = Path.Combine(Path.Combine(m_sFolder, "Files"), Args["user"]);
            string sVersionsFile = Path.Combine(sUserFolder, "Versions.txt");
            lock (m_oLock)
            {
                switch (Method)
                {
                    case "SendRecorderStatus":
                        File.AppendAllText(Path.Combine(m_sFolder, "Reports.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + Args["user"] + "\t"
                            + Args["hostId"] + "\t" + Args["usbAddress"] + "\t" + Args["status"] + "\t" + Args["action"] + "\t" + Args["details"] + "\n");
                        return null;
                    case "GetAllDataFilesVersions":
                        return File.Exists(sVersionsFile) ? File.ReadAllText(sVersionsFile) : "";
                    case "GetDataContent":
                        return File.ReadAllText(Path.Combine(sUserFolder, FileName(Args["fileName"])));
                    case "SetDataContent":
                        Directory.CreateDirectory(sUserFolder);
                        File.WriteAllText(Path.Combine(sUserFolder, FileName(Args["fileName"])), Args["content"].Replace("%NewLine%", "\n"));
                        SetVersion(sVersionsFile, Args["fileName"]);
                        return null;
                }
            }
            throw new Exception("Unknown method " + Method + ".");
        }

        /// <summary>
        /// The account's index in Accounts.ini, or -1 when the user or password is wrong.
        /// </summary>
        private static int Login(string User, string Password)
        {
            string sAccounts = Path.Combine(m_sFolder, "Accounts.ini");
            string[] asLines = File.Exists(sAccounts) ? File.ReadAllLines(sAccounts) : new string[0];
            int nIndex = 0;
            foreach (string sLine in asLines)
            {
                int nEquals = sLine.IndexOf('=');
                if (nEquals <= 0 || sLine.StartsWith(";") || sLine.StartsWith("["))
                {
                    continue;
                }
                if (sLine.Substring(0, nEquals).Trim() == User && sLine.Substring(nEquals + 1).Trim() == Password)
                {
                    return nIndex;
                }
                nIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Raises the file's version by one in Versions.txt (1 for a new file).
        /// </summary>
        private static void SetVersion(string VersionsFile, string Name)
        {
            List<string> lstLines = new List<string>(File.Exists(VersionsFile) ? File.ReadAllLines(VersionsFile) : new string[0]);
            int nVersion = 1;
            for (int i = lstLines.Count - 1; i >= 0; i--)
            {
                if (lstLines[i].StartsWith(Name + "|"))
                {
                    nVersion = int.Parse(lstLines[i].Substring(Name.Length + 1)) + 1;
                    lstLines.RemoveAt(i);
                }
            }
            lstLines.Add(Name + "|" + nVersion);
            File.WriteAllText(VersionsFile, string.Join("\n", lstLines.ToArray()) + "\n");
        }

        /// <summary>
        /// A stored file keeps only its own name, so no name reaches outside the account's folder.
        /// </summary>
        private static string FileName(string Name)
        {
            return Path.GetFileName(Name.Replace('\\', '/'));
        }

        private static string Escape(string Text)
        {
            return System.Security.SecurityElement.Escape(Text);
        }

        private static string Envelope(string Body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SOAP_NS + "\"><soap:Body>" + Body + "</soap:Body></soap:Envelope>";
        }

        private static void Reply(HttpListenerContext Context, int Status, string ContentType, string Text)
        {
            byte[] abBody = Encoding.UTF8.GetBytes(Text);
            Context.Response.StatusCode = Status;
            Context.Response.ContentType = ContentType;
            Context.Response.ContentLength64 = abBody.Length;
            Context.Response.OutputStream.Write(abBody, 0, abBody.Length);
        }
    }
}
