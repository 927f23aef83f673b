/*
 * Sends requests to the firmware update servers over HTTP. The XML POSTs and the nonce call share
 * one cookie jar and carry an Authorization header from Auth, and the NONCE response header on
 * these calls updates Auth.Nonce. DownloadBinary resumes or retries a file download, then passes
 * the stream, or an already complete file, to FileUtils according to the DownloadMode. GetFotaList
 * fetches a version.xml through a separate HttpClient and flattens its version strings into a
 * list. The FUS_SERVER variable overrides each base address.
 */
using Flurl;
using Flurl.Http;
using Flurl.Util;
using Fuddy.XML;
using System;
using Fuddy.ViewModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Fuddy.Utils
{
    class FusClient
    {
        /// <summary>
        /// Used here only by GetFOTAInfo; the Flurl calls use their own client. Proxying is off,
        /// and each request times out after 10 seconds.
        /// </summary>
        public static readonly HttpClient client;
        /// <summary>
        /// Shared by every Flurl call, so cookies set by one response are sent with later requests.
        /// </summary>
        internal static CookieJar jar;

        static FusClient()
        {
            jar = new CookieJar();
            var handler = new HttpClientHandler { Proxy = null, UseProxy = false };
            client = new HttpClient(handler)
            {
                Timeout = TimeSpan.FromSeconds(10)
            };
        }
        /// <summary>
        /// The base address every request goes to: the FUS_SERVER environment variable when it is
        /// set, else host.
        /// </summary>
        static string Host(string host) => Environment.GetEnvironmentVariable("FUS_SERVER") ?? host;
        /// <summary>
        /// Posts an empty body to the nonce endpoint. Returns true only for status 200 with a NONCE
        /// header. Any exception, including a failure status that Flurl throws on, is logged and
        /// gives false.
        /// </summary>
        public static async Task<bool> GenerateNonce()
        {
            try
            {
                var response = await Host("https://neofussvr.sslcs.cdngc.net/")
                    .AppendPathSegment("NF_DownloadGenerateNonce.do")
                    .WithCookies(jar)
                    .WithHeader("Content-Type", "application/xml; charset=utf-8")
                    .WithHeader("User-Agent", "Kies2.0_FUS")
                    .WithHeader("Cache-Control", "no-cache")
                    .WithHeader("Authorization", Auth.GetAuthorizationHeader())
                    .SendStringAsync(HttpMethod.Post, string.Empty)
                    .ConfigureAwait(false);
                
                if (response.StatusCode == 200)
                {
                    return SetNonce(response.Headers);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }
        /// <summary>
        /// Takes only the first NONCE value, because the loop returns on its first item. When the
        /// header is absent, Auth.Nonce is left unchanged and the result is false.
        /// </summary>
        static bool SetNonce(IReadOnlyNameValueList<string> headers)
        {
            try
            {
                var nonce = headers.GetAll("NONCE");
                if (nonce.Count() > 0)
                {
                    foreach (var value in nonce)
                    {
                        Auth.Nonce = value;
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }
        /// <summary>
        /// The two wrappers differ only in endpoint; the caller supplies the XML body.
        /// </summary>
        public static async Task<FusRequest> DownloadBinaryInform(string xml)
        {
            return await XMLFUSRequest("NF_DownloadBinaryInform.do", xml).ConfigureAwait(false);
        }

        public static async Task<FusRequest> DownloadBinaryInit(string xml)
        {
            return await XMLFUSRequest("NF_DownloadBinaryInitForMass.do", xml).ConfigureAwait(false);
        }
        /// <summary>
        /// Fetches path+file into saveFolder and returns whether FileUtils reported success. A
        /// partly present local file is resumed with a Range header from its current length.
        /// Failures recurse with retry raised, so at most three attempts run before false.
        /// </summary>
        public static async Task<bool> DownloadBinary(
            string path, 
            string file, 
            string saveFolder, 
            DownloadMode mode, 
            long FileSize,
            CancellationToken token, 
            int retry = 0)
        {
            bool isCompleted = false;
            // Calls with retry 0, 1 and 2 proceed; the call with retry 3 stops.
            if(retry == 3)
            {
                return false;
            }
            var filePath = string.Empty;
            var range = string.Empty;
            
            //Handling download progress
            if(mode == DownloadMode.DownloadThenDecryptAndUnzip|| mode == DownloadMode.DownloadThenDecryptAndUnzipLater)
            {
                // In these modes the encrypted file keeps its own name, so its size shows how much
                // has arrived. For example, 1,000 bytes on disk with FileSize 5,000 sends
                // "bytes=1000-".
                filePath = Path.Combine(saveFolder, file);
                if (File.Exists(filePath))
                {
                    FileInfo info = new FileInfo(filePath);
                    // A file up to 16 bytes short of FileSize counts as complete. With FileSize
                    // 5,000, a length of 4,984 is complete.
                    if (info.Length + 16 < FileSize)
                    {
                        range = $"bytes={info.Length}-";
                    }
                    else
                    {
                        // A complete file skips the network and goes to the decryption branch
                        // below.
                        isCompleted = true;
                    }
                }
                
            }
            else if(mode == DownloadMode.DownloadInMemoryAndDecrypt)
            {
                // Here the checked file is the output named without its last extension. If that
                // output is already large enough, true is returned at once.
                var outputName = Path.GetFileNameWithoutExtension(file);
                filePath = Path.Combine(saveFolder, outputName);
                if (File.Exists(filePath))
                {
                    FileInfo info = new FileInfo(filePath);
                    if (info.Length + 16 < FileSize)
                    {
                        range = $"bytes={info.Length}-";
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            
            if (!isCompleted)
            {
                
                try
                {
                        // path and file are concatenated directly, with no separator added between
                        // them.
                        var req = Host("https://cloud-neofussvr.samsungmobile.com/")
                        .AppendPathSegment("NF_DownloadBinaryForMass.do")
                        .SetQueryParams(new[] { "file=" + path + file })
                        .WithCookies(jar)
                        .WithHeader("User-Agent", "Kies2.0_FUS")
                        .WithHeader("Cache-Control", "no-cache")
                        .WithHeader("Authorization", Auth.GetAuthorizationHeader());

                    if (!string.IsNullOrEmpty(range))
                    {
                        req.WithHeader("Range", range);
                    }

                    // ResponseHeadersRead returns as soon as headers arrive, so the body is
                    // streamed to FileUtils instead of being buffered.
                    var response = await req.SendAsync(HttpMethod.Get, null, token, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);

                    // 206 is the answer to a Range request. Any other status that reaches here
                    // gives false without a retry.
                    if (response.StatusCode == 200 || response.StatusCode == 206)
                    {
                        using (var respStream = await response.GetStreamAsync().ConfigureAwait(false))
                        {
                            var result = await FileUtils.HandleStream(
                                token,
                                respStream,
                                saveFolder,
                                mode,
                                file).ConfigureAwait(false);

                            if(!result)
                            {
                                // A new nonce is requested before the retry. Its result is not
                                // checked, so the retry goes ahead even if that request fails.
                                await GenerateNonce().ConfigureAwait(false);
                                retry++;
                                //Retry if download is not successful
                                return await DownloadBinary(
                                    path,
                                    file,
                                    saveFolder,
                                    mode,
                                    FileSize,
                                    token,
                                    retry).ConfigureAwait(false);
                            }

                            return result;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation ends the download with false and no retry.
                    return false;
                }
                catch (FlurlHttpException e)
                {   
                    Console.WriteLine(e.ToString());

                    // HTTP errors retry only while not cancelled and under three retries. At the
                    // limit, control leaves the catch and reaches the final false.
                    if(!token.IsCancellationRequested)
                    {
                         if(retry < 3)
                        {
                            await GenerateNonce().ConfigureAwait(false);
                            return await DownloadBinary(
                                path,
                                file,
                                saveFolder,
                                mode,
                                FileSize,
                                token,
                                 ++retry).ConfigureAwait(false);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                    return false;
                }

            }
            else
            {
                // The complete file is decrypted from disk. The last argument is false for
                // DownloadThenDecryptAndUnzip and true for the Later mode.
                var filename = Path.Combine(saveFolder, file);
                try
                {
                    using (var EncryptedFileStream = File.OpenRead(filename))
                    {
                        if (mode == DownloadMode.DownloadThenDecryptAndUnzip)
                        {
                            return await FileUtils.HandleEncryptedFile(
                                token,
                                EncryptedFileStream,
                                saveFolder, false).ConfigureAwait(false);
                        }
                        else
                        {
                            return await FileUtils.HandleEncryptedFile(
                            token,
                            EncryptedFileStream,
                            saveFolder, true).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    return false;
                }
            }

            return false;
        }
        /// <summary>
        /// Strips every CR, LF and tab from the XML, though spaces are kept, then posts it and
        /// returns the status and body. Any exception gives Status 0 with an empty body.
        /// </summary>
        private static async Task<FusRequest> XMLFUSRequest(string path, string xml)
        {
            xml = Regex.Replace(xml, @"\r\n?|\n|\t", string.Empty);
            try
            {
                var response = await Host("https://neofussvr.sslcs.cdngc.net/")
                    .AppendPathSegment(path)
                    .WithCookies(jar)
                    .WithHeader("Content-Type", "application/xml; charset=utf-8")
                    .WithHeader("User-Agent", "Kies2.0_FUS")
                    .WithHeader("Cache-Control", "no-cache")
                    .WithHeader("Authorization", Auth.GetAuthorizationHeader())
                    .SendStringAsync(HttpMethod.Post, xml)
                    .ConfigureAwait(false);

                // The result is ignored, so a response without NONCE keeps the previous nonce.
                SetNonce(response.Headers);
                var request = new FusRequest();
                request.Status = response.StatusCode;
                var data = await response.GetStringAsync().ConfigureAwait(false);
                request.XMLResponse = data;
                
                return request;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                Console.WriteLine(e.HResult);
                Console.WriteLine(e.InnerException);
                return new FusRequest { Status = 0, XMLResponse = string.Empty };
            }
        }
        /// <summary>
        /// Uses the plain HttpClient, so no cookies or Authorization header are sent. A failure
        /// status gives an empty body with that status. Any exception, including a timeout or
        /// cancellation, gives Status 0.
        /// </summary>
        public static async Task<FusRequest> GetFOTAInfo(string path, CancellationToken token)
        {
            try
            { 
                // The base and path are joined as plain strings, so a FUS_SERVER value gets no
                // separator added.
                HttpRequestMessage req = new HttpRequestMessage()
                {
                    Method = System.Net.Http.HttpMethod.Get,
                    RequestUri = new Uri(Host("https://fota-cloud-dn.ospserver.net/") + path),
                };

                var response = await client.SendAsync(req, token).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    return new FusRequest { 
                        Status = (int)response.StatusCode, 
                        XMLResponse = await response.Content.ReadAsStringAsync().ConfigureAwait(false),
                    };
                }

                return new FusRequest
                {
                    Status = (int)response.StatusCode,
                    XMLResponse = string.Empty,
                };
            }
            catch(Exception)
            {
                return new FusRequest { Status = 0, XMLResponse = string.Empty };
            }
        }

        /// <summary>
        /// Lists the latest version first, then each non-empty upgrade value. Latest A with
        /// upgrades B and C gives [A, B, C]. A non-200 response gives an empty list, and a parse
        /// failure returns what was collected so far.
        /// </summary>
        public static async Task<List<string>> GetFotaList(string model, string region, CancellationToken token)
        {
            var response = await GetFOTAInfo($"firmware/{region}/{model}/version.xml", token).ConfigureAwait(false);

            if (response.Status != 200)
                return new List<string>();

            List<string> list = new List<string>();
            var serializer = new XmlSerializer(typeof(Versioninfo));

            try
            {
                using (var reader = new StringReader(response.XMLResponse))
                {
                    var result = (Versioninfo)serializer.Deserialize(reader);
                    if (!string.IsNullOrEmpty(result.Firmware.Version.Latest.Text))
                    {
                        list.Add(result.Firmware.Version.Latest.Text);
                    }
                    foreach (var value in result.Firmware.Version.Upgrade.Value)
                    {
                        if (!string.IsNullOrEmpty(value.Text))
                        {
                            list.Add(value.Text);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return list;
            }
            return list;
        }
    }

    /// <summary>
    /// Status is the HTTP status code, or 0 when the request threw.
    /// </summary>
    class FusRequest
    {
        public int Status { get; set; }
        public string XMLResponse { get; set; } = string.Empty;
    }
}
