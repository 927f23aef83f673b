/*
 * Runs the program and FusClient end to end against a local FUS server started by the
 * StandInServer fixture, which xunit builds once for DownloadTests and disposes after its last
 * test. The fixture binds a free loopback port, starts Server there and points FUS_SERVER at it,
 * so the tests' requests reach that server. Each download test writes into its own fresh folder
 * under one temp folder and compares sorted file names. WithNothingListening briefly points
 * FUS_SERVER at a closed port to check how failures are reported, and to show that a complete file
 * needs no server.
 */
using FusServer;
using Fuddy.Utils;
using Fuddy.ViewModel;
using Fuddy.XML;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Xunit;

namespace Fuddy.Tests
{
    /// <summary>The stand-in FUS server on a free port, with FUS_SERVER pointing at it.</summary>
    public sealed class StandInServer : IDisposable
    {
        readonly Server server;

        public StandInServer()
        {
            var port = FreePort();
            server = Server.Start(port);
            Environment.SetEnvironmentVariable("FUS_SERVER", $"http://127.0.0.1:{port}/");
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused loopback port; the listener is stopped
        /// again so the caller can bind that port itself.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Where the tests download to; deleted with the server.</summary>
        internal static readonly string Downloads = Path.Combine(Path.GetTempPath(), "fuddy-tests");

        public void Dispose()
        {
            server.Stop();
            // The recursive delete removes every per-test folder that NewFolder placed under
            // Downloads.
            Directory.Delete(Downloads, true);
            // Setting null removes the variable from the process environment, so no later code
            // sees the stopped server's address.
            Environment.SetEnvironmentVariable("FUS_SERVER", null);
        }
    }

    /// <summary>
    /// IClassFixture gives every test in this class the same StandInServer instance and the same
    /// port, with Dispose run after the last one.
    /// </summary>
    public class DownloadTests : IClassFixture<StandInServer>
    {
        const string Model = "SM-A000", Region = "XXV", Imei = "355555555555555";
        const string Latest = "A000XXU2BVA1/A000OXM2BVA1/A000XXU2BVA1/A000XXU2BVA1";
        const string File = "SM-A000_1_A000XXU2BVA1_fac.zip.enc4", Zip = "SM-A000_1_A000XXU2BVA1_fac.zip";

        static string NewFolder()
        {
            // The GUID in N format gives each test a folder no other test uses. The folder is not
            // created here.
            return Path.Combine(StandInServer.Downloads, Guid.NewGuid().ToString("N"));
        }

        static string[] Names(string folder)
        {
            // Sorting by name makes the comparison independent of the order in which the file
            // system lists the files.
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void ListsTheVersionsLatestFirst()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured so the printed list can be checked, and the finally block
            // restores it even when an assertion fails.
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.Main(new[] { Model, Region }));
                // A model with no versions makes Main return 1 rather than 0, and a message is
                // still printed.
                Assert.Equal(1, Program.Main(new[] { "SM-Z999", Region }));
            }
            finally
            {
                Console.SetOut(console);
            }
            var lines = new[]
            {
                "Versions of SM-A000 in XXV, latest first:",
                Latest,
                "A000XXU1AUL3/A000OXM1AUL3/A000XXU1AUL3/A000XXU1AUL3",
                "A000XXU1AUK1/A000OXM1AUK1/A000XXU1AUK1/A000XXU1AUK1"
            };
            // The lines are joined with Environment.NewLine, so they must appear consecutively and
            // in this order in the output.
            Assert.Contains(string.Join(Environment.NewLine, lines), output.ToString());
            Assert.Contains("No versions found for SM-Z999 in XXV.", output.ToString());
        }

        /// <summary>
        /// The full mode keeps the encrypted file and the zip and extracts four tar.md5 files. The
        /// Later mode stops at the zip, and the in-memory mode leaves only the zip on disk.
        /// </summary>
        [Theory]
        [InlineData(DownloadMode.DownloadThenDecryptAndUnzip, new[] { "AP_A000XXU2BVA1.tar.md5", "BL_A000XXU2BVA1.tar.md5", "CP_A000XXU2BVA1.tar.md5", "CSC_A000XXU2BVA1.tar.md5", Zip, File })]
        [InlineData(DownloadMode.DownloadThenDecryptAndUnzipLater, new[] { Zip, File })]
        [InlineData(DownloadMode.DownloadInMemoryAndDecrypt, new[] { Zip })]
        public void DownloadsTheLatestInEachMode(DownloadMode mode, string[] expected)
        {
            var folder = NewFolder();
            Assert.Equal(0, Program.Main(new[] { Model, Region, Imei, mode.ToString(), folder }));
            Assert.Equal(expected, Names(folder));
            using (var zip = ZipFile.OpenRead(Path.Combine(folder, Zip)))
            {
                // In every mode the zip holds four entries, the same count as the tar files
                // extracted in the first case.
                Assert.Equal(4, zip.Entries.Count);
            }
        }

        [Fact]
        public async Task ResumesAPartialFileAndDecryptsACompleteOne()
        {
            var full = NewFolder();
            Assert.Equal(0, Program.Main(new[] { Model, Region, Imei, "DownloadThenDecryptAndUnzipLater", full }));
            var encrypted = System.IO.File.ReadAllBytes(Path.Combine(full, File));

            var partial = NewFolder();
            Directory.CreateDirectory(partial);
            // Only a prefix of the encrypted file is written. The second run must resume it into
            // the same bytes as the full download and produce an identical zip.
            System.IO.File.WriteAllBytes(Path.Combine(partial, File), encrypted.Take(300001).ToArray());
            Assert.Equal(0, Program.Main(new[] { Model, Region, Imei, "DownloadThenDecryptAndUnzipLater", partial }));
            Assert.Equal(encrypted, System.IO.File.ReadAllBytes(Path.Combine(partial, File)));
            Assert.Equal(System.IO.File.ReadAllBytes(Path.Combine(full, Zip)), System.IO.File.ReadAllBytes(Path.Combine(partial, Zip)));

            // With the file complete, nothing is downloaded: no server is needed.
            System.IO.File.Delete(Path.Combine(full, Zip));
            // Passing the full encrypted length as the size makes the existing file count as
            // complete. The call must therefore succeed with no server and then decrypt and unzip.
            await WithNothingListening(async () =>
                Assert.True(await FusClient.DownloadBinary("/unused/", File, full, DownloadMode.DownloadThenDecryptAndUnzip, encrypted.Length, CancellationToken.None)));
            // The six names are the encrypted file, the recreated zip and the four extracted tar
            // files.
            Assert.Equal(6, Names(full).Length);
        }

        [Fact]
        public async Task UnknownVersionAndRefusedDownloadFail()
        {
            // A nonce is requested first because the inform request carries values derived from
            // it.
            Assert.True(await FusClient.GenerateNonce());
            // Replacing U2 with U9 asks for a version the server does not list. The HTTP reply is
            // still 200, but the FUS body carries a non-200 status, and ReadReply returns null for
            // it.
            var inform = await FusClient.DownloadBinaryInform(Program.InformXml(Model, Region, Latest.Replace("U2", "U9"), Imei));
            Assert.Equal(200, inform.Status);
            var reply = (FUSMsg)new XmlSerializer(typeof(FUSMsg)).Deserialize(new StringReader(inform.XMLResponse));
            Assert.NotEqual(200, reply.FUSBody.Results.Status);
            Assert.Null(Program.ReadReply("Inform", inform));

            // No init allowed this file to the session, so the server refuses it on every try.
            var folder = NewFolder();
            Directory.CreateDirectory(folder);
            // The refusal comes back as false rather than as an exception.
            Assert.False(await FusClient.DownloadBinary("/neofus/SM-A000/A000XXU9BVA1/", "SM-A000_1_A000XXU9BVA1_fac.zip.enc4", folder, DownloadMode.DownloadThenDecryptAndUnzip, 1049424, CancellationToken.None));
        }

        [Fact]
        public async Task NothingListening()
        {
            await WithNothingListening(async () =>
            {
                Assert.False(await FusClient.GenerateNonce());
                // An unreachable server shows up as return values: false, status 0 and an empty
                // list.
                Assert.Equal(0, (await FusClient.DownloadBinaryInform("<FUSMsg/>")).Status);
                Assert.Empty(await FusClient.GetFotaList(Model, Region, CancellationToken.None));
            });
        }

        /// <summary>Runs test with FUS_SERVER pointing at a port where nothing listens.</summary>
        static async Task WithNothingListening(Func<Task> test)
        {
            // The previous address is saved and restored in finally, so the following tests reach
            // the fixture's server even if test throws.
            var server = Environment.GetEnvironmentVariable("FUS_SERVER");
            Environment.SetEnvironmentVariable("FUS_SERVER", $"http://127.0.0.1:{StandInServer.FreePort()}/");
            try
            {
                await test();
            }
            finally
            {
                Environment.SetEnvironmentVariable("FUS_SERVER", server);
            }
        }
    }
}
