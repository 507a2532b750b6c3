/// <summary>
/// Renders the QR code an authenticator app scans; implemented by Infrastructure's QrCodeRenderer.
/// </summary>
public interface IQRCodeService
{
    byte[] GenerateQrCode(string url);
}
