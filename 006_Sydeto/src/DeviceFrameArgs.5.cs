public partial class DeviceFrameArgs : System.EventArgs
{
}
