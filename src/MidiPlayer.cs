/*
 * Plays MIDI notes on a background thread. The constructor starts a loop that polls a shared list
 * every 20 ms, PlayNote adds entries under a lock, and Stop ends the loop. Each pass sends note-on
 * for new entries and note-off for those NoteData reports as due, then drops the finished ones.
 */
using System;
using System.Collections;
using System.Threading;

using Sanford.Multimedia;
using Sanford.Multimedia.Midi;
using Sanford.Multimedia.Timers;


namespace selleren
{
	public class MidiPlayer
	{
		private Thread thr;
		private ArrayList notes = new ArrayList();
		private Object locker = new Object();
		private bool stop = false;

		public MidiPlayer()
		{
			// The thread starts in the constructor, so output device 0 opens as soon as an
			// instance exists.
			thr = new Thread( new ThreadStart(this.Cycle) );
			thr.Start();
		}

		public void Stop()
		{
			stop = true;
		}

		public void PlayNote( int noteNum )
		{
			// This uses the same lock as Cycle, so adding never overlaps a pass over the list.
			lock(locker)
			{
				NoteData n = new NoteData( noteNum, 5 );
				notes.Add( n );
			}
		}

		public void Cycle()
		{
			using( OutputDevice od = new OutputDevice(0))
			{
				while(!stop)
				{
					lock(locker)
					{
						ArrayList removedNotes = new ArrayList();
						
						foreach(NoteData n in notes)
						{
							if(!n.IsStarted())
							{
								ChannelMessageBuilder builder = new ChannelMessageBuilder();

								// A program change goes out before every note-on, both on channel
								// 2.
								builder.Command = ChannelCommand.ProgramChange;
								builder.MidiChannel = 2;
								builder.Data1 = 25;
								builder.Data2 = 127;
								builder.Build();
								od.Send(builder.Result);

								builder.Command = ChannelCommand.NoteOn;
								builder.MidiChannel = 2;
								builder.Data1 = n.GetNum();
								builder.Data2 = 127;
								builder.Build();
								od.Send(builder.Result);
								
									
								n.SetStarted();
							}

							if (n.NeedForStop())
							{
								ChannelMessageBuilder builder = new ChannelMessageBuilder();
								builder.Command = ChannelCommand.NoteOff;
								builder.MidiChannel = 2;
								builder.Data1 = n.GetNum();
								builder.Data2 = 0;
								builder.Build();
								od.Send(builder.Result);
								removedNotes.Add(n);
							}
						}
						
						// Removal waits until after the loop because an ArrayList cannot change
						// while foreach enumerates it.
						foreach(Object o in removedNotes)
							notes.Remove(o);
					}
					// The sleep is outside the lock, so PlayNote callers wait only during a pass.
					Thread.Sleep(20);
				}
			}
		}
	}
}
