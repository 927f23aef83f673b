namespace Fuddy.ViewModel
{
    /// <summary>
    /// How FusClient.DownloadBinary and FileUtils.HandleStream treat the firmware file.
    /// </summary>
    public enum DownloadMode
    {
        /// <summary>Save the encrypted file, decrypt it to a zip, then extract the zip.</summary>
        DownloadThenDecryptAndUnzip,
        /// <summary>Save the encrypted file and decrypt it to a zip, left unextracted.</summary>
        DownloadThenDecryptAndUnzipLater,
        /// <summary>Decrypt while downloading; only the decrypted zip reaches disk.</summary>
        DownloadInMemoryAndDecrypt
    }
}
