/*
 * Checks the Auth helpers and the request builders against fixed expected outputs for one version
 * string and one nonce header. An empty nonce gives empty nonce and signature fields, and a set
 * nonce is decrypted and then signed into the FUS header. Test parallelization is turned off
 * because Auth.Nonce is shared static state and the download tests change the process-wide
 * FUS_SERVER variable.
 */
using Fuddy.Utils;
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fuddy.Tests
{
    // Known answers of the FUS protocol, from an independent implementation.
    public class AuthTests
    {
        const string Version = "A000XXU2BVA1/A000OXM2BVA1/A000XXU2BVA1/A000XXU2BVA1";
        const string NonceHeader = "NXroyx8EV4L1m7GrR/bRJN3z+hdC6BchPIhC0n4Tsjg=";

        [Fact]
        public void AuthorizationHeaderSignsTheNonceAsReceived()
        {
            Auth.Nonce = string.Empty;
            Assert.Equal("FUS nonce=\"\", signature=\"\", nc=\"\", type=\"\", realm=\"\", newauth=\"1\"", Auth.GetAuthorizationHeader());

            // Each header value asserted after this point depends on this nonce, so it must be set
            // before DecryptNonce and GetAuthorizationHeader are called.
            Auth.Nonce = NonceHeader;
            Assert.Equal("Xm3pQ9rT1vB7kL2s", Auth.DecryptNonce(Auth.Nonce));
            Assert.Equal(
                "FUS nonce=\"" + NonceHeader + "\", signature=\"JIfEbN7a1WJde+EC/09s03AfzSEFvFZyWq0w2w+Llik=\", nc=\"\", type=\"\", realm=\"\", newauth=\"1\"",
                Auth.GetAuthorizationHeader());
        }

        [Fact]
        public void RequestsCarryTheLogicCheckOfTheCurrentNonce()
        {
            // Both builders read the current nonce, so it is set here and not left to whichever
            // test ran before.
            Auth.Nonce = NonceHeader;
            Assert.Contains("<LOGIC_CHECK><Data>BA0A0V0X0U021/00</Data></LOGIC_CHECK>", Program.InformXml("SM-A000", "XXV", Version, "1"));
            Assert.Contains("<LOGIC_CHECK><Data>rf16_4qw_eq35_q1</Data></LOGIC_CHECK>", Program.InitXml("SM-A000_1_20220110123456_q1w2e3r4t5_fac.zip.enc4"));
        }

        [Fact]
        public void FileKeyIsMd5OfTheLogicCheckWithTheFactoryValue()
        {
            Assert.Equal("000000XXXXUU22BB", Auth.GetLogicCheck(Version, "a1b2c3d4e5f6g7h8"));
            // The key bytes become lowercase hex without dashes, so the 16-byte digest compares
            // against a 32-character string.
            Assert.Equal("62580feeba225867ffad10a20a75006d", BitConverter.ToString(Auth.GetFileKey(Version, "a1b2c3d4e5f6g7h8")).Replace("-", "").ToLowerInvariant());
        }
    }
}
