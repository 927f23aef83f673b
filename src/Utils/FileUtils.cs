using Fuddy.Helpers;
using Fuddy.ViewModel;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Fuddy.Utils
{
    /// <summary>
    /// Writes the downloaded firmware to disk, decrypts the .enc4 file (AES-128-ECB) to its zip,
    /// and extracts the zip when asked.
    /// </summary>
    static class FileUtils
    {
        /// <summary>
        /// The key of the .enc4 file (Auth.GetFileKey); the start sets it before the download.
        /// </summary>
        public static byte[] FileKey;

        static readonly SpeedCalculator speed = new SpeedCalculator();

        /// <summary>
        /// Appends the response to the file in saveFolder (FusClient asked only for the missing
        /// range), then decrypts it. In DownloadInMemoryAndDecrypt the blocks are decrypted as
        /// they arrive and appended to the file without its last extension, so nothing encrypted
        /// reaches disk. Returns false when the stream breaks off or the decryption fails.
        /// </summary>
        public static async Task<bool> HandleStream(
            CancellationToken token,
            Stream stream,
            string saveFolder,
            DownloadMode mode,
            string file)
        {
            speed.Reset();
            try
            {
                if (mode == DownloadMode.DownloadInMemoryAndDecrypt)
                {
                    using (var aes = CreateAes())
                    using (var decryptor = aes.CreateDecryptor())
                    using (var output = new FileStream(Path.Combine(saveFolder, Path.GetFileNameWithoutExtension(file)), FileMode.Append))
                    {
                        await CopyStream(token, stream, output, decryptor).ConfigureAwait(false);
                    }
                    return true;
                }

                var filePath = Path.Combine(saveFolder, file);
                using (var output = new FileStream(filePath, FileMode.Append))
                {
                    await CopyStream(token, stream, output, null).ConfigureAwait(false);
                }
                using (var encryptedFileStream = File.OpenRead(filePath))
                {
                    return await HandleEncryptedFile(
                        token,
                        encryptedFileStream,
                        saveFolder,
                        mode == DownloadMode.DownloadThenDecryptAndUnzipLater).ConfigureAwait(false);
                }
            }
            catch (Exception e) when (!token.IsCancellationRequested)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Decrypts the .enc4 file that stream reads into saveFolder under its name without
        /// ".enc4", which is a zip archive. Unless unzipLater, the zip's entries are then
        /// extracted into saveFolder, over any left by an earlier run.
        /// </summary>
        public static async Task<bool> HandleEncryptedFile(
            CancellationToken token,
            Stream stream,
            string saveFolder,
            bool unzipLater)
        {
            try
            {
                var zipPath = Path.Combine(saveFolder, Path.GetFileNameWithoutExtension(((FileStream)stream).Name));
                using (var aes = CreateAes())
                using (var decrypted = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var output = File.Create(zipPath))
                {
                    await decrypted.CopyToAsync(output, 81920, token).ConfigureAwait(false);
                }
                if (!unzipLater)
                {
                    using (var archive = ZipFile.OpenRead(zipPath))
                    {
                        foreach (var entry in archive.Entries)
                        {
                            var entryPath = Path.Combine(saveFolder, entry.FullName);
                            Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                            if (entry.Name.Length > 0)
                            {
                                entry.ExtractToFile(entryPath, true);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e) when (!token.IsCancellationRequested)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies input to output, decrypting on the way when a decryptor is given, and writes
        /// the download speed to the console about once a second and once at the end. The
        /// decryptor keeps back the last block until the stream ends, so a stream that breaks off
        /// leaves only whole, final blocks in output and a later Range request continues at a
        /// block boundary.
        /// </summary>
        static async Task CopyStream(CancellationToken token, Stream input, Stream output, ICryptoTransform decryptor)
        {
            var buffer = new byte[81920];
            var decrypted = new byte[buffer.Length + 16];
            var pending = 0;
            long bytes = 0;
            var watch = Stopwatch.StartNew();
            void ReportSpeed()
            {
                Console.WriteLine(speed.GetSpeed(bytes, watch.ElapsedMilliseconds));
                bytes = 0;
                watch.Restart();
            }
            int read;
            while ((read = await input.ReadAsync(buffer, pending, buffer.Length - pending, token).ConfigureAwait(false)) > 0)
            {
                bytes += read;
                if (watch.ElapsedMilliseconds >= 1000)
                {
                    ReportSpeed();
                }
                if (decryptor == null)
                {
                    await output.WriteAsync(buffer, 0, read, token).ConfigureAwait(false);
                    continue;
                }
                pending += read;
                var blocks = pending - pending % 16;
                if (blocks == 0)
                {
                    continue;
                }
                var count = decryptor.TransformBlock(buffer, 0, blocks, decrypted, 0);
                await output.WriteAsync(decrypted, 0, count, token).ConfigureAwait(false);
                Buffer.BlockCopy(buffer, blocks, buffer, 0, pending - blocks);
                pending -= blocks;
            }
            if (watch.ElapsedMilliseconds > 0)
            {
                ReportSpeed();
            }
            if (decryptor != null)
            {
                var last = decryptor.TransformFinalBlock(buffer, 0, pending);
                await output.WriteAsync(last, 0, last.Length, token).ConfigureAwait(false);
            }
        }

        static Aes CreateAes()
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = FileKey;
            return aes;
        }
    }
}
