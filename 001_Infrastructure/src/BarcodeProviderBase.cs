/// <summary>
/// Renders the QR code of an authenticator-app set-up address; implemented by QrCodeRenderer.
/// </summary>
public interface BarcodeProviderBase
{
    byte[] GenerateQrCode(string url);
}
