using Fuddy.Utils;
using Fuddy.ViewModel;
using Fuddy.XML;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Fuddy
{
    /// <summary>
    /// The console start: Program &lt;model&gt; &lt;region&gt; [imei] [mode] [folder]. Lists the
    /// model's versions for the region, latest first; with an IMEI or serial number it downloads
    /// the latest. Exit code 0 on success, 1 otherwise.
    /// </summary>
    static class Program
    {
        // Line breaks and tabs are for the reader; FusClient strips them before posting.
        const string InformTemplate = @"<FUSMsg>
	<FUSHdr><ProtoVer>1.0</ProtoVer></FUSHdr>
	<FUSBody>
		<Put>
			<ACCESS_MODE><Data>2</Data></ACCESS_MODE>
			<BINARY_NATURE><Data>1</Data></BINARY_NATURE>
			<CLIENT_PRODUCT><Data>Smart Switch</Data></CLIENT_PRODUCT>
			<CLIENT_VERSION><Data>4.3.23123_1</Data></CLIENT_VERSION>
			<DEVICE_IMEI_PUSH><Data>{3}</Data></DEVICE_IMEI_PUSH>
			<DEVICE_FW_VERSION><Data>{2}</Data></DEVICE_FW_VERSION>
			<DEVICE_LOCAL_CODE><Data>{1}</Data></DEVICE_LOCAL_CODE>
			<DEVICE_MODEL_NAME><Data>{0}</Data></DEVICE_MODEL_NAME>
			<LOGIC_CHECK><Data>{4}</Data></LOGIC_CHECK>
		</Put>
	</FUSBody>
</FUSMsg>";

        const string InitTemplate = @"<FUSMsg>
	<FUSHdr><ProtoVer>1.0</ProtoVer></FUSHdr>
	<FUSBody>
		<Put>
			<BINARY_FILE_NAME><Data>{0}</Data></BINARY_FILE_NAME>
			<LOGIC_CHECK><Data>{1}</Data></LOGIC_CHECK>
		</Put>
	</FUSBody>
</FUSMsg>";

        /// <summary>
        /// Enum.TryParse with no ignoreCase argument is case-sensitive, so a mode must be typed as
        /// one of these names; a numeric string also parses.
        /// </summary>
        static readonly string Modes = string.Join(", ", Enum.GetNames(typeof(DownloadMode)));

        internal static int Main(string[] args)
        {
            // GetResult rethrows Run's own exception rather than an AggregateException, so an
            // unhandled failure surfaces with its real type.
            return Run(args).GetAwaiter().GetResult();
        }

        static async Task<int> Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Program <model> <region> [imei] [mode] [folder]");
                Console.WriteLine("mode: " + Modes);
                return 1;
            }
            string model = args[0], region = args[1];
            // The mode is only read from the fourth argument, so it needs an IMEI in the third;
            // with three arguments this default is used.
            var mode = DownloadMode.DownloadThenDecryptAndUnzip;
            if (args.Length > 3 && !Enum.TryParse(args[3], out mode))
            {
                Console.WriteLine($"Unknown mode {args[3]}; use one of {Modes}");
                return 1;
            }
            // The folder is only created just before a download, so listing versions never creates
            // it.
            var folder = args.Length > 4 ? args[4] : Directory.GetCurrentDirectory();

            var cancel = new CancellationTokenSource();
            Console.CancelKeyPress += (sender, e) =>
            {
                // Setting e.Cancel keeps the process alive, so Ctrl+C cancels the token instead of
                // ending the program. Only GetFotaList and DownloadBinary take the token; the
                // nonce, inform and init calls run to completion.
                e.Cancel = true;
                cancel.Cancel();
            };

            var versions = await FusClient.GetFotaList(model, region, cancel.Token).ConfigureAwait(false);
            // An unknown model or region gives an empty list, and so does a server that doesn't
            // answer; both exit with 1.
            if (versions.Count == 0)
            {
                Console.WriteLine($"No versions found for {model} in {region}.");
                return 1;
            }
            Console.WriteLine($"Versions of {model} in {region}, latest first:");
            versions.ForEach(Console.WriteLine);
            // With only model and region, listing is the whole job and it succeeds.
            if (args.Length < 3)
            {
                return 0;
            }

            // Only the latest version is ever downloaded.
            var version = versions[0];
            Console.WriteLine($"Downloading {version}");
            // This must come first: InformXml and InitXml build LOGIC_CHECK from Auth.Nonce, which
            // this call sets.
            if (!await FusClient.GenerateNonce().ConfigureAwait(false))
            {
                Console.WriteLine("No nonce from the FUS server.");
                return 1;
            }
            var inform = ReadReply("Inform", await FusClient.DownloadBinaryInform(InformXml(model, region, version, args[2])).ConfigureAwait(false));
            if (inform == null)
            {
                return 1;
            }
            var put = inform.FUSBody.Put;
            var file = put.BINARY_NAME.Data;
            // FileKey is static, so it is one value for the whole process. It is set from this
            // version's LOGIC_VALUE_FACTORY before the download starts.
            FileUtils.FileKey = Auth.GetFileKey(version, put.LOGIC_VALUE_FACTORY.Data);
            // Only the status of the init reply matters; its content is not used.
            if (ReadReply("Init", await FusClient.DownloadBinaryInit(InitXml(file)).ConfigureAwait(false)) == null)
            {
                return 1;
            }

            Directory.CreateDirectory(folder);
            Console.WriteLine($"{file} ({put.BINARY_BYTE_SIZE.Data} bytes) to {folder}, {mode}");
            var done = await FusClient.DownloadBinary(
                put.MODEL_PATH.Data,
                file,
                folder,
                mode,
                long.Parse(put.BINARY_BYTE_SIZE.Data),
                cancel.Token).ConfigureAwait(false);
            Console.WriteLine(done ? "Download complete." : "Download failed.");
            return done ? 0 : 1;
        }

        /// <summary>
        /// The inform request for version, its LOGIC_CHECK made with the current nonce.
        /// </summary>
        internal static string InformXml(string model, string region, string version, string imei)
        {
            var logicCheck = Auth.GetLogicCheck(version, Auth.DecryptNonce(Auth.Nonce));
            // The arguments follow the template's placeholder numbers, {0} model to {4}
            // LOGIC_CHECK, not the order in which the elements appear. A new element needs a
            // matching argument here.
            return string.Format(InformTemplate, model, region, version, imei, logicCheck);
        }

        /// <summary>
        /// The init request for file, its LOGIC_CHECK made with the current nonce from the last
        /// 16 characters of the name before its first '.'.
        /// </summary>
        internal static string InitXml(string file)
        {
            // Split always returns at least one part, so a name without '.' is used whole. For
            // example, SM-A000_1_A000XXU2BVA1_fac.zip.enc4 gives SM-A000_1_A000XXU2BVA1_fac, whose
            // last 16 characters are A000XXU2BVA1_fac.
            var name = file.Split('.')[0];
            // A name part shorter than 16 characters makes Substring throw
            // ArgumentOutOfRangeException.
            var logicCheck = Auth.GetLogicCheck(name.Substring(name.Length - 16), Auth.DecryptNonce(Auth.Nonce));
            return string.Format(InitTemplate, file, logicCheck);
        }

        /// <summary>
        /// The reply of a FUS request, or null, with the reason printed, when its HTTP status or
        /// its Results status is not 200.
        /// </summary>
        internal static FUSMsg ReadReply(string step, FusRequest request)
        {
            // The HTTP status is checked first because the body is only parsed after a 200. Status
            // 0 is what a request gets when nothing listens.
            if (request.Status != 200)
            {
                Console.WriteLine($"{step} failed: HTTP status {request.Status}");
                return null;
            }
            using (var reader = new StringReader(request.XMLResponse))
            {
                // A body that is not a FUSMsg makes Deserialize throw InvalidOperationException,
                // which is not caught here.
                var reply = (FUSMsg)new XmlSerializer(typeof(FUSMsg)).Deserialize(reader);
                if (reply.FUSBody.Results.Status != 200)
                {
                    Console.WriteLine($"{step} failed: status {reply.FUSBody.Results.Status}");
                    return null;
                }
                return reply;
            }
        }
    }
}
