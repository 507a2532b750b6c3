/*
 * Encodes the given string as a QR code with Q-level error correction and returns the image as
 * bitmap bytes.
 */
using QRCoder;

public class QrCodeRenderer : IQRCodeService
{
    public byte[] GenerateQrCode(string url)
    {
        var qrGenerator = new QRCodeGenerator();
        var qrCodeData = qrGenerator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q);
        var qrCode = new BitmapByteQRCode(qrCodeData);
        // Each QR module is drawn 20 pixels wide, so the image grows with the amount of encoded
        // data.
        var qrCodeImage = qrCode.GetGraphic(20);

        return qrCodeImage;
    }
}
