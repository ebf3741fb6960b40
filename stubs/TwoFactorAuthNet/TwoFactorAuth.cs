// Stand-in for the TwoFactorAuth.Net package, which no registry here serves: only the members the
// panel calls. Codes are handed to Otp.NET (TOTP, RFC 6238) and the QR image to QRCoder.
using System;
using OtpNet;
using QRCoder;
using TwoFactorAuthNet.Providers.Qr;

namespace TwoFactorAuthNet
{
    public class TwoFactorAuth
    {
        private readonly string issuer;

        public TwoFactorAuth(string issuer)
        {
            this.issuer = issuer;
        }

        /// <summary>A random secret of the given number of bits, in Base32.</summary>
        public string CreateSecret(int bits)
        {
            return Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(bits / 8));
        }

        /// <summary>True when code is the current 6-digit code for secret (one step either way allowed).</summary>
        public bool VerifyCode(string secret, string code)
        {
            long step;
            return !string.IsNullOrEmpty(code) && new Totp(Base32Encoding.ToBytes(secret)).VerifyTotp(code.Trim(), out step, new VerificationWindow(1, 1));
        }

        /// <summary>A data URI of a PNG QR code holding the otpauth URI that authenticator apps read.</summary>
        public string GetQrCodeImageAsDataUri(string label, string secret)
        {
            string uri = "otpauth://totp/" + Uri.EscapeDataString(label) + "?secret=" + secret + "&issuer=" + Uri.EscapeDataString(issuer);
            return "data:image/png;base64," + Convert.ToBase64String(new QRCoderQrCodeProvider().GetQrCodeImage(uri));
        }
    }
}

namespace TwoFactorAuthNet.Providers.Qr
{
    /// <summary>Draws a QR code as PNG bytes with QRCoder.</summary>
    public class QRCoderQrCodeProvider
    {
        public byte[] GetQrCodeImage(string text)
        {
            return new PngByteQRCode(new QRCodeGenerator().CreateQrCode(text, QRCodeGenerator.ECCLevel.Q)).GetGraphic(4);
        }
    }
}
