/*
 * Reads the "chords" text file into a name-to-Chord table, skipping blank lines and lines starting
 * with ';'. A bracketed, comma-separated name line starts a new Chord shared by all those names.
 * Each following line adds a six-fret variant, with x or X stored as -1.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace selleren
{

	public class ChordsDB {
		private OrderedDictionary chords = new OrderedDictionary();

		public ChordsDB() {
			// Variant lines that come before any name line go into this unnamed Chord.
			Chord chord = new Chord();

			System.IO.StreamReader s = System.IO.File.OpenText("chords");
			String t="";
            String[] namesList = new String[0];
            String[] fields = new String[0];
			try {
			while(s.Peek() >= 0) {
				t = s.ReadLine();
				t = t.Trim();
				if (t.Length == 0 || t[0] == ';')
					continue;
				if (t[0]=='[') {
					t = t.Trim("[]".ToCharArray());
					namesList = t.Split(",".ToCharArray());
                    chord = new Chord();
                    for (int i=0; i<namesList.Length; i++)
					    chords.Add(namesList[i], chord);
					continue;
				}
				fields = t.Split(",".ToCharArray());
				int[] frets = new int[6];
				for(int i=0; i<6; i++) {	
					if ((fields[i] == "x") || (fields[i] == "X"))
						frets[i] = -1;
					else
						frets[i] = Convert.ToInt32(fields[i]);
				}
                chord.AddVariant(frets);
			}
			} finally {
			s.Close();
			}
		}

		public Array GetNotes() {
			return new String[17] { "C", "C#", "Db", "D", "D#", "Eb", "E", "F", "F#", "Gb", "G", "G#", "Ab", "A", "A#", "Bb", "B" };
		}

		public ArrayList GetChordNames(String note) {
			ArrayList temp = new ArrayList();

            String key, keyTest;
            foreach (DictionaryEntry entry in chords) {
                key = (String)entry.Key;
                keyTest = key + " ";
				// The trailing space lets Substring(1,1) work on one-letter names: note "C"
				// matches "Cm" but not "C#m", and "C#" matches through the two-letter prefix.
				if (((keyTest.Substring(0,1) == note) && (keyTest.Substring(1,1) != "#") && (keyTest.Substring(1,1) != "b")) || (keyTest.Substring(0,2) == note))
					temp.Add(key);
			}
			return temp;
		}

		public Chord GetChord(String chordName) {
			return (Chord)chords[chordName];
		}

	}

}
