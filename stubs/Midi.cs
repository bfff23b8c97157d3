// Stand-in for the Sanford MIDI toolkit, which no registry here serves, and for its output device,
// which no machine here has. OutputDevice opens nothing: it prints each message it is sent, one
// line each, so a run shows what would have sounded.
using System;

namespace Sanford.Multimedia.Timers
{
}

namespace Sanford.Multimedia.Midi
{
	public enum ChannelCommand {
		NoteOff = 0x80,
		NoteOn = 0x90,
		ProgramChange = 0xC0
	}

	public class ChannelMessage {
		public readonly ChannelCommand Command;
		public readonly int MidiChannel;
		public readonly int Data1;
		public readonly int Data2;

		public ChannelMessage(ChannelCommand command, int midiChannel, int data1, int data2) {
			Command = command;
			MidiChannel = midiChannel;
			Data1 = data1;
			Data2 = data2;
		}

		public override String ToString() {
			return String.Format("{0} channel {1} data {2} {3}", Command, MidiChannel, Data1, Data2);
		}
	}

	public class ChannelMessageBuilder {
		public ChannelCommand Command;
		public int MidiChannel;
		public int Data1;
		public int Data2;
		private ChannelMessage result;

		public ChannelMessage Result {
			get { return result; }
		}

		public void Build() {
			result = new ChannelMessage(Command, MidiChannel, Data1, Data2);
		}
	}

	public class OutputDevice : IDisposable {
		public OutputDevice(int deviceId) {}

		public void Send(ChannelMessage message) {
			Console.WriteLine("MIDI " + message);
		}

		public void Dispose() {}
	}
}
