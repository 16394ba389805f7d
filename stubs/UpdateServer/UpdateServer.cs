// Stand-in for the update server the player's auto update talks to: the web service
// AUWebService.Service1 (SOAP GetFilesList(project), namespace http://tempuri.org/) and the HTTP
// folder UpdateFilesBasePath that UpdateProcess downloads from.
//   mono UpdateServer.exe <port> <folder>
// <folder> holds one folder of update files per project. GetFilesList(project) answers one line
// per file of <folder>\<project>: "\relative\path,size,last write ticks,MD5" (MD5 as
// GeneralFunctions.GetFileMD5 writes it). GET /<project>/<relative path> serves that file.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace UpdateServer
{
    class Program
    {
        private static string m_sRoot = "";

        static void Main(string[] args)
        {
            int nPort = args.Length > 0 ? Convert.ToInt32(args[0]) : 8731;
            m_sRoot = Path.GetFullPath(args.Length > 1 ? args[1] : "UpdateFiles");
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
            oListener.Start();
            Console.WriteLine("Update server on http://127.0.0.1:" + nPort + "/ serving " + m_sRoot);
            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                try
                {
                    if (oContext.Request.HttpMethod == "POST")
                        AnswerSoap(oContext);
                    else
                        ServeFile(oContext);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                    oContext.Response.StatusCode = 500;
                }
                oContext.Response.Close();
            }
        }

        private static void AnswerSoap(HttpListenerContext Context)
        {
            string sAction = (Context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            XmlDocument oRequest = new XmlDocument();
            oRequest.Load(Context.Request.InputStream);
            XmlNodeList oProject = oRequest.GetElementsByTagName("project", "http://tempuri.org/");
            if (sAction != "http://tempuri.org/GetFilesList" || oProject.Count == 0)
            {
                Console.WriteLine("Unknown call " + sAction);
                Context.Response.StatusCode = 400;
                return;
            }
            string sProject = oProject[0].InnerText;
            Console.WriteLine("GetFilesList(" + sProject + ")");
            string sList = FilesList(sProject);
            string sReply = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<GetFilesListResponse xmlns=\"http://tempuri.org/\"><GetFilesListResult>" +
                System.Security.SecurityElement.Escape(sList) +
                "</GetFilesListResult></GetFilesListResponse></soap:Body></soap:Envelope>";
            byte[] abReply = Encoding.UTF8.GetBytes(sReply);
            Context.Response.ContentType = "text/xml; charset=utf-8";
            Context.Response.OutputStream.Write(abReply, 0, abReply.Length);
        }

        /// <summary>One line per file under the project's folder, in the format the player reads.</summary>
        private static string FilesList(string Project)
        {
            string sFolder = Path.Combine(m_sRoot, Project);
            StringBuilder sb = new StringBuilder();
            if (Project == "" || !Directory.Exists(sFolder) || !IsInsideRoot(sFolder))
                return "";
            foreach (string sFile in Directory.GetFiles(sFolder, "*", SearchOption.AllDirectories))
            {
                FileInfo fi = new FileInfo(sFile);
                string sRelative = sFile.Substring(sFolder.Length).Replace(Path.DirectorySeparatorChar, '\\');
                sb.Append(sRelative + "," + fi.Length + "," + fi.LastWriteTime.Ticks + "," + GetFileMD5(sFile) + "\n");
            }
            return sb.ToString();
        }

        private static string GetFileMD5(string FileName)
        {
            StringBuilder sb = new StringBuilder();
            using (FileStream oFile = File.OpenRead(FileName))
            {
                foreach (byte b in MD5.Create().ComputeHash(oFile))
                    sb.Append(string.Format("{0:X1}", b));
            }
            return sb.ToString();
        }

        private static void ServeFile(HttpListenerContext Context)
        {
            string[] asParts = Context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string sFile = Path.Combine(m_sRoot, Uri.UnescapeDataString(string.Join(Path.DirectorySeparatorChar.ToString(), asParts)));
            Console.WriteLine("GET " + Context.Request.Url.AbsolutePath);
            if (!IsInsideRoot(sFile) || !File.Exists(sFile))
            {
                Context.Response.StatusCode = 404;
                return;
            }
            byte[] abFile = File.ReadAllBytes(sFile);
            Context.Response.ContentType = "application/octet-stream";
            Context.Response.ContentLength64 = abFile.Length;
            Context.Response.OutputStream.Write(abFile, 0, abFile.Length);
        }

        private static bool IsInsideRoot(string FullPath)
        {
            return Path.GetFullPath(FullPath).StartsWith(m_sRoot + Path.DirectorySeparatorChar);
        }
    }
}
