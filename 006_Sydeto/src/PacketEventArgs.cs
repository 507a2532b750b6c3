/*
 * Event data pairing a payload string with the ColumnKind it belongs to; Payload() and Origin()
 * just return those public fields.
 */
using System;

namespace Sydeto.P10if
{
	public class PacketEventArgs : EventArgs
	{
		public string PayloadText = "";
		protected internal string Label = "";
		public ColumnKind Source;

		[System.NonSerialized]
		internal string savedNote;

		public string Payload()
		{
			return PayloadText;
		}

		public ColumnKind Origin()
		{
			return Source;
		}

		public PacketEventArgs(ColumnKind source, string payload) {
			this.PayloadText = payload;
			this.Source = source;
		}

		public PacketEventArgs()
		{
		}
	}
}
