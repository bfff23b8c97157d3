/*
 * Holds one chord's fingering variants as int arrays, in insertion order; GetVariant casts back to
 * int[], so other array types added would fail there.
 */
using System;
using System.Collections;

namespace selleren
{
	public class Chord {
		public ArrayList variants = new ArrayList();

		public Chord() {}

		public void AddVariant(Array notes) {
			variants.Add(notes);
		}

		public override String ToString() {
			String res = "";
			foreach (Array item in variants) {
				foreach (int n in item)
					res += n;
				res += '\n';
			}
			return res;
		}

		public int[] GetVariant(int num) {
			return (int[])variants[num];
		}

		public int GetVariantCount() {
			return variants.Count;
		}
	}


}
