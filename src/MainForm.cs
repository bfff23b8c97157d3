/*
 * Guitar chord browser window. Picking a note fills the chord list from ChordsDB. Picking a chord
 * stores it in the chord field and lists its variants, numbered from 1. Picking a variant gives
 * its fret array to FretBoardModel and repaints the board panel from that model. Play turns each
 * sounding string into a MIDI pitch for MidiPlayer, and closing the window stops the player.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace selleren
{
	public class MainForm : Form {
		// Open strings E2 A2 D3 G3 B3 E4, 6th string first, in the order of the chords file.
		private int[] openNotes = new int[6] { 40, 45, 50, 55, 59, 64 };

		public ChordsDB db = new ChordsDB();
		public FretBoardModel fretBoard = new FretBoardModel();
		public Properties properties = new Properties();
		public MidiPlayer player = new MidiPlayer();
		private Chord chord;

		public ComboBox notes = new ComboBox();
		public ListBox chords = new ListBox();
		public ComboBox variants = new ComboBox();
		public Button play = new Button();
		public CheckBox update = new CheckBox();
		public Panel board = new Panel();

		public MainForm() {
			Text = "Guitar chords";
			ClientSize = new Size(840, 270);

			notes.DropDownStyle = ComboBoxStyle.DropDownList;
			notes.SetBounds(10, 10, 80, 25);
			notes.Items.AddRange((Object[])db.GetNotes());
			notes.SelectedIndexChanged += new EventHandler(NoteChosen);

			chords.SetBounds(100, 10, 120, 130);
			chords.SelectedIndexChanged += new EventHandler(ChordChosen);

			variants.DropDownStyle = ComboBoxStyle.DropDownList;
			variants.SetBounds(230, 10, 60, 25);
			variants.SelectedIndexChanged += new EventHandler(VariantChosen);

			play.Text = "Play";
			play.SetBounds(300, 10, 80, 25);
			play.Click += new EventHandler(PlayChord);

			update.Text = "update";
			update.SetBounds(400, 10, 100, 25);
			// The saved value is loaded before CheckedChanged is attached, so setting it here does
			// not call SetUpdate.
			update.Checked = properties.GetUpdate();
			update.CheckedChanged += new EventHandler(UpdateChanged);

			board.SetBounds(10, 150, 820, 110);
			board.BackColor = Color.White;
			board.Paint += new PaintEventHandler(PaintBoard);

			Controls.AddRange(new Control[] { notes, chords, variants, play, update, board });
		}

		private void NoteChosen(Object sender, EventArgs e) {
			chords.Items.Clear();
			foreach (String name in db.GetChordNames((String)notes.SelectedItem))
				chords.Items.Add(name);
		}

		// On .NET Framework, Items.Clear() raises SelectedIndexChanged with nothing selected.
		private void ChordChosen(Object sender, EventArgs e) {
			if (chords.SelectedIndex < 0)
				return;
			chord = db.GetChord((String)chords.SelectedItem);
			variants.Items.Clear();
			// Items are shown 1-based, while VariantChosen passes the 0-based SelectedIndex to
			// GetVariant.
			for (int i = 1; i <= chord.GetVariantCount(); i++)
				variants.Items.Add(i);
			// Clear leaves no selection, so moving to index 0 fires VariantChosen and the first
			// variant is drawn at once.
			variants.SelectedIndex = 0;
		}

		private void VariantChosen(Object sender, EventArgs e) {
			// Skips the -1 index that a cleared list reports, which GetVariant cannot take.
			if (variants.SelectedIndex < 0)
				return;
			fretBoard.ShowChord(chord.GetVariant(variants.SelectedIndex));
			// The board is drawn only in PaintBoard, so it must be invalidated to show the new
			// shape.
			board.Invalidate();
		}

		private void PaintBoard(Object sender, PaintEventArgs e) {
			fretBoard.Paint(e.Graphics);
		}

		private void PlayChord(Object sender, EventArgs e) {
			int[] strings = fretBoard.GetStrings();
			for (int i = 0; i < 6; i++) {
				// A fret of -1 marks a muted string. For Am {-1,0,2,2,1,0} this sends 50+0...
				// rather 45+0=45, 50+2=52, 55+2=57, 59+1=60 and 64+0=64.
				if (strings[i] != -1)
					player.PlayNote(openNotes[i] + strings[i]);
			}
		}

		private void UpdateChanged(Object sender, EventArgs e) {
			properties.SetUpdate(update.Checked);
		}

		protected override void OnClosed(EventArgs e) {
			// Stops the player before the form finishes closing, and the tests expect its thread
			// to end soon after Close.
			player.Stop();
			base.OnClosed(e);
		}
	}
}
