// Stand-in for the FUS servers and the FOTA version server, for running and testing the program
// on a machine with no route to the real ones. It is not part of the program: it answers the
// requests the program makes, computing every answer from catalogue.txt and the FUS protocol.
// Start: mono FusServer.exe <port>, listening on 127.0.0.1; or Server.Start(port) in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace FusServer
{
    public class Server
    {
        const string Key1 = "vicopx7dqu06emacgpnpy8j8zwhduwlh";
        const string Key2 = "9u7qab84rpc16gvk";
        const string Letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        readonly HttpListener listener = new HttpListener();
        readonly Random random = new Random();
        // "model region" -> versions, latest first
        readonly Dictionary<string, string[]> catalogue = new Dictionary<string, string[]>();
        // LOGIC_VALUE_FACTORY of every firmware, drawn at start
        readonly string factory;
        // session -> plain nonce, and the files its init allowed
        readonly Dictionary<string, string> nonces = new Dictionary<string, string>();
        readonly Dictionary<string, HashSet<string>> allowed = new Dictionary<string, HashSet<string>>();
        // MODEL_PATH + BINARY_NAME -> encrypted firmware
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        Server(int port)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var line in File.ReadAllLines(Path.Combine(folder, "catalogue.txt")))
            {
                var fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 2 && !line.StartsWith("#"))
                {
                    catalogue[fields[0] + " " + fields[1]] = fields.Skip(2).ToArray();
                }
            }
            factory = RandomText(16);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: FusServer <port>");
                Environment.Exit(1);
            }
            Start(int.Parse(args[0]));
            Console.WriteLine($"FUS stand-in listening on http://127.0.0.1:{args[0]}/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:port until Stop.</summary>
        public static Server Start(int port)
        {
            var server = new Server(port);
            server.listener.Start();
            Task.Run(server.Listen);
            return server;
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = request.Url.AbsolutePath;
                Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery}");
                var fota = Regex.Match(path, "^/firmware/([^/]+)/([^/]+)/version.xml$");
                if (fota.Success)
                {
                    VersionXml(response, fota.Groups[2].Value, fota.Groups[1].Value);
                }
                else if (path == "/NF_DownloadGenerateNonce.do")
                {
                    GenerateNonce(request, response);
                }
                else if (!Authorized(request))
                {
                    response.StatusCode = 401;
                }
                else if (path == "/NF_DownloadBinaryForMass.do")
                {
                    Download(request, response);
                }
                else
                {
                    var body = XDocument.Parse(new StreamReader(request.InputStream).ReadToEnd());
                    if (path == "/NF_DownloadBinaryInform.do")
                    {
                        Inform(request, response, body);
                    }
                    else if (path == "/NF_DownloadBinaryInitForMass.do")
                    {
                        Init(request, response, body);
                    }
                    else
                    {
                        response.StatusCode = 404;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                response.StatusCode = 500;
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                    // the client has gone
                }
            }
        }

        void VersionXml(HttpListenerResponse response, string model, string region)
        {
            if (!catalogue.TryGetValue(model + " " + region, out var versions))
            {
                response.StatusCode = 404;
                return;
            }
            var xml = new XElement("versioninfo",
                new XElement("firmware",
                    new XElement("model", model),
                    new XElement("cc", region),
                    new XElement("version",
                        new XElement("latest", versions[0]),
                        new XElement("upgrade", versions.Skip(1).Select(v => new XElement("value", v))))));
            Send(response, Encoding.UTF8.GetBytes(xml.ToString()));
        }

        void GenerateNonce(HttpListenerRequest request, HttpListenerResponse response)
        {
            var session = request.Cookies["JSESSIONID"]?.Value;
            lock (this)
            {
                if (session == null || !nonces.ContainsKey(session))
                {
                    session = Guid.NewGuid().ToString("N");
                    response.AppendHeader("Set-Cookie", $"JSESSIONID={session}; Path=/");
                }
                nonces[session] = RandomText(16);
                response.AddHeader("NONCE", Convert.ToBase64String(Encrypt(CipherMode.CBC, Encoding.ASCII.GetBytes(Key1), Encoding.ASCII.GetBytes(nonces[session]))));
            }
        }

        /// <summary>The Authorization header signs the nonce that this session was last given.</summary>
        bool Authorized(HttpListenerRequest request)
        {
            var nonce = Nonce(request);
            var signature = Regex.Match(request.Headers["Authorization"] ?? "", "signature=\"([^\"]*)\"").Groups[1].Value;
            if (nonce == null)
            {
                return false;
            }
            var key = LogicCheck(Key1, nonce) + Key2;
            return signature == Convert.ToBase64String(Encrypt(CipherMode.CBC, Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(nonce)));
        }

        void Inform(HttpListenerRequest request, HttpListenerResponse response, XDocument body)
        {
            string model = Data(body, "DEVICE_MODEL_NAME"), region = Data(body, "DEVICE_LOCAL_CODE"), version = Data(body, "DEVICE_FW_VERSION");
            if (version.Length < 16 || Data(body, "LOGIC_CHECK") != LogicCheck(version, Nonce(request)) || Data(body, "DEVICE_IMEI_PUSH") == "")
            {
                Reply(response, 400);
            }
            else if (!catalogue.TryGetValue(model + " " + region, out var versions) || !versions.Contains(version))
            {
                Reply(response, 404);
            }
            else
            {
                var size = Firmware(model, version).Length;
                Reply(response, 200,
                    new XElement("BINARY_NAME", new XElement("Data", BinaryName(model, version))),
                    new XElement("BINARY_BYTE_SIZE", new XElement("Data", size)),
                    new XElement("MODEL_PATH", new XElement("Data", ModelPath(model, version))),
                    new XElement("LOGIC_VALUE_FACTORY", new XElement("Data", factory)));
            }
        }

        void Init(HttpListenerRequest request, HttpListenerResponse response, XDocument body)
        {
            var file = Data(body, "BINARY_FILE_NAME");
            var name = file.Split('.')[0];
            if (name.Length < 16 || Data(body, "LOGIC_CHECK") != LogicCheck(name.Substring(name.Length - 16), Nonce(request)))
            {
                Reply(response, 400);
                return;
            }
            lock (this)
            {
                var session = request.Cookies["JSESSIONID"].Value;
                if (!allowed.ContainsKey(session))
                {
                    allowed[session] = new HashSet<string>();
                }
                allowed[session].Add(file);
            }
            Reply(response, 200);
        }

        void Download(HttpListenerRequest request, HttpListenerResponse response)
        {
            var file = request.QueryString["file"] ?? "";
            byte[] data;
            lock (this)
            {
                if (!allowed.TryGetValue(request.Cookies["JSESSIONID"].Value, out var names) || !names.Contains(Path.GetFileName(file)) || !files.TryGetValue(file, out data))
                {
                    response.StatusCode = 403;
                    return;
                }
            }
            var range = Regex.Match(request.Headers["Range"] ?? "", @"^bytes=(\d+)-$");
            var start = range.Success ? long.Parse(range.Groups[1].Value) : 0;
            if (start >= data.Length)
            {
                response.StatusCode = 416;
                return;
            }
            if (range.Success)
            {
                response.StatusCode = 206;
                response.AddHeader("Content-Range", $"bytes {start}-{data.Length - 1}/{data.Length}");
            }
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = data.Length - start;
            response.OutputStream.Write(data, (int)start, (int)(data.Length - start));
        }

        /// <summary>The plain nonce of the request's session, or null when it has none.</summary>
        string Nonce(HttpListenerRequest request)
        {
            var session = request.Cookies["JSESSIONID"]?.Value;
            lock (this)
            {
                return session != null && nonces.TryGetValue(session, out var nonce) ? nonce : null;
            }
        }

        static string Data(XDocument body, string name)
        {
            return body.Root?.Element("FUSBody")?.Element("Put")?.Element(name)?.Element("Data")?.Value ?? "";
        }

        static string LogicCheck(string text, string nonce)
        {
            return new string(nonce.Select(c => text[c & 0xF]).ToArray());
        }

        static string BinaryName(string model, string version)
        {
            return $"{model}_1_{version.Split('/')[0]}_fac.zip.enc4";
        }

        static string ModelPath(string model, string version)
        {
            return $"/neofus/{model}/{version.Split('/')[0]}/";
        }

        /// <summary>
        /// The encrypted firmware of a version: a zip of four entries whose bytes follow from the
        /// model and version, encrypted with the key of that version and factory.
        /// </summary>
        byte[] Firmware(string model, string version)
        {
            var file = ModelPath(model, version) + BinaryName(model, version);
            lock (this)
            {
                if (files.TryGetValue(file, out var data))
                {
                    return data;
                }
                var pda = version.Split('/')[0];
                using (var zipped = new MemoryStream())
                {
                    using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create))
                    {
                        foreach (var part in new[] { "AP", "BL", "CP", "CSC" })
                        {
                            var name = $"{part}_{pda}.tar.md5";
                            var bytes = new byte[256 * 1024];
                            using (var md5 = MD5.Create())
                            {
                                new Random(BitConverter.ToInt32(md5.ComputeHash(Encoding.UTF8.GetBytes(model + version + name)), 0)).NextBytes(bytes);
                            }
                            using (var entry = zip.CreateEntry(name, CompressionLevel.NoCompression).Open())
                            {
                                entry.Write(bytes, 0, bytes.Length);
                            }
                        }
                    }
                    using (var md5 = MD5.Create())
                    {
                        var key = md5.ComputeHash(Encoding.ASCII.GetBytes(LogicCheck(version, factory)));
                        return files[file] = Encrypt(CipherMode.ECB, key, zipped.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// AES with PKCS7 padding; in CBC the first 16 bytes of the key are the IV.
        /// </summary>
        static byte[] Encrypt(CipherMode mode, byte[] key, byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = mode;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = key;
                if (mode == CipherMode.CBC)
                {
                    aes.IV = key.Take(16).ToArray();
                }
                using (var transform = aes.CreateEncryptor())
                {
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }

        static void Reply(HttpListenerResponse response, int status, params XElement[] put)
        {
            var xml = new XElement("FUSMsg",
                new XElement("FUSHdr", new XElement("ProtoVer", "1.0")),
                new XElement("FUSBody",
                    new XElement("Results", new XElement("Status", status)),
                    new XElement("Put", put)));
            Send(response, Encoding.UTF8.GetBytes(xml.ToString()));
        }

        static void Send(HttpListenerResponse response, byte[] data)
        {
            response.ContentType = "application/xml; charset=utf-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        string RandomText(int length)
        {
            lock (random)
            {
                return new string(Enumerable.Range(0, length).Select(i => Letters[random.Next(Letters.Length)]).ToArray());
            }
        }
    }
}
