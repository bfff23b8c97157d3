/*
 * Tests for chord lookup, barre detection and drawing, note timing, and the whole window flow.
 * xUnit creates a new instance for each test, and each instance sends Console.Out to its own
 * StringWriter and restores it in Dispose. Sent picks out the "MIDI ..." lines that OutputDevice
 * writes, so the tests check what was played as plain text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

// The MIDI stand-in prints to the one standard output, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace selleren
{
	public class Tests : IDisposable {
		/// <summary>
		/// Keeps the original writer so that Dispose can restore it.
		/// </summary>
		private TextWriter console = Console.Out;
		private StringWriter output = new StringWriter();

		public Tests() {
			Console.SetOut(output);
		}

		public void Dispose() {
			Console.SetOut(console);
		}

		private String[] Sent(String command) {
			// Sent("") matches every MIDI line, so it counts all the messages sent.
			return Array.FindAll(output.ToString().Split('\n'), delegate(String line) { return line.StartsWith("MIDI " + command); });
		}

		private static bool Ends(MidiPlayer player) {
			Thread thr = (Thread)typeof(MidiPlayer).GetField("thr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
			// Join returns false if the player's thread is still running after one second.
			return thr.Join(1000);
		}

		[Fact]
		public void ShippedChordsAreFoundByEveryNoteName() {
			ChordsDB db = new ChordsDB();
			Assert.Equal(new String[] { "C", "Cm", "C7" }, db.GetChordNames("C").ToArray());
			Assert.Equal(new String[] { "Db", "Dbm", "Db7" }, db.GetChordNames("Db").ToArray());
			// Sharp and flat spellings must resolve to the same Chord object.
			Assert.Same(db.GetChord("C#m"), db.GetChord("Dbm"));
			foreach (String note in db.GetNotes())
				Assert.Equal(3, db.GetChordNames(note).Count);
			Assert.Equal(-1, db.GetChord("C").GetVariant(0)[0]);
			Assert.Equal(2, db.GetChord("F").GetVariantCount());
		}

		[Fact]
		public void FretBoardFindsTheBarreAndDrawsIt() {
			FretBoardModel model = new FretBoardModel();
			model.ShowChord(new int[] { -1, 3, 2, 0, 1, 0 });
			Assert.False(model.IsBarre());
			model.ShowChord(new int[] { -1, 3, 5, 5, 5, 3 });
			Assert.True(model.IsBarre());
			// For the shape -1,3,5,5,5,3 the barre is expected at fret 3.
			Assert.Equal(3, model.GetBarreNum());

			Bitmap bitmap = new Bitmap(820, 110);
			using (Graphics g = Graphics.FromImage(bitmap))
				model.Paint(g);
			// The barre also covers the gap between the 6th and 5th strings; the muted 6th string is crossed out.
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel((int)(50 + model.GetFretX(3) * 70 - 15), 27).ToArgb());
			Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(53, 23).ToArgb());
		}

		[Fact]
		public void PlayerStopsEachNoteAfterItsTime() {
			MidiPlayer player = new MidiPlayer();
			player.PlayNote(52);
			// After one second the NoteOn has been sent but no NoteOff yet.
			Thread.Sleep(1000);
			Assert.Equal(new String[] { "MIDI ProgramChange channel 2 data 25 127" }, Sent("ProgramChange"));
			Assert.Equal(new String[] { "MIDI NoteOn channel 2 data 52 127" }, Sent("NoteOn"));
			Assert.Empty(Sent("NoteOff"));
			// After about 5.5 seconds in total the NoteOff must have been sent.
			Thread.Sleep(4500);
			Assert.Equal(new String[] { "MIDI NoteOff channel 2 data 52 0" }, Sent("NoteOff"));
			// Exactly three messages are sent: program change, note on and note off.
			Assert.Equal(3, Sent("").Length);
			player.Stop();
			Assert.True(Ends(player));
		}

		[Fact]
		public void WindowShowsPlaysAndKeepsTheOption() {
			MainForm form = new MainForm();
			try {
				form.Show();
				// Setting SelectedItem runs the same handlers that a user's choice would.
				form.notes.SelectedItem = "A";
				form.chords.SelectedItem = "Am";
				Assert.Equal(new int[] { -1, 0, 2, 2, 1, 0 }, form.fretBoard.GetStrings());
				form.chords.SelectedItem = "A7";
				// Index 1 is the second variant, which the list shows as 2.
				form.variants.SelectedIndex = 1;
				Assert.Equal(new int[] { 5, 7, 5, 6, 5, 5 }, form.fretBoard.GetStrings());

				form.chords.SelectedItem = "Am";
				form.play.PerformClick();
				// Gives the player time to send its notes before the output is read.
				Thread.Sleep(200);
				Assert.Equal(new String[] { "MIDI NoteOn channel 2 data 45 127", "MIDI NoteOn channel 2 data 52 127",
					"MIDI NoteOn channel 2 data 57 127", "MIDI NoteOn channel 2 data 60 127", "MIDI NoteOn channel 2 data 64 127" }, Sent("NoteOn"));

				bool update = form.update.Checked;
				form.update.Checked = !update;
				// A fresh Properties reads back the stored value, which shows that the handler
				// saved it. The next line restores the original setting.
				Assert.Equal(!update, new Properties().GetUpdate());
				form.update.Checked = update;
				Assert.Equal(update, new Properties().GetUpdate());
			} finally {
				form.Close();
			}
			Assert.True(Ends(form.player));
		}
	}
}
