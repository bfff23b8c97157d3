/*
 * Pairs a note number with a duration in seconds measured from construction, so NeedForStop turns
 * true once that time has passed; a separate flag records starting.
 */
using System;

namespace selleren
{
	public class NoteData {
		private int num;
		private double sec;
		private DateTime startTime;
		private bool started;

		public NoteData(int num, double sec) {
			this.num = num;
			this.sec = sec;
			this.startTime = DateTime.Now;
		}

		public int GetNum() {
			return this.num;
		}

		public bool NeedForStop() {
			return DateTime.Now > startTime.AddMilliseconds(sec*1000d);
		}

		public bool IsStarted() {
			return this.started;
		}

		public void SetStarted() {
			this.started = true;
		}
	}
}
