/*
 * Holds one six-string chord shape as fret numbers and draws it as a fretboard diagram with GDI+.
 * ShowChord copies a variant into the strings array, which GetStrings, IsBarre, GetBarreNum and
 * Paint all read, so ShowChord must run before Paint for a chord to appear. Horizontal positions
 * come from GetFretX scaled by dy, with the first fret line at x0.
 */
using System;
using System.Drawing;

namespace selleren
{
	/// <summary>
	/// ╠юфхы№ ылтр√ юфэюую ръъюЁфр
	/// </summary>
	public class FretBoardModel
	{
		/// <summary>
		/// Starts as all zeros. Paint skips a 0, draws a gray line and cross for -1, and draws a
		/// dot at any positive fret.
		/// </summary>
		int[] strings = new int[6];
		
		public FretBoardModel()
		{
		}
		
		/// <summary>
		/// ╬ъюры™тр хь ръъюЁф 
		/// </summary>
		/// <param name="variant">юс√Ўэ√щ рЁЁрщ шч 6  ўшёхы (-1, 0..19)</param>
		public void ShowChord(int[] variant){
			// Reads exactly six entries, so a shorter array throws IndexOutOfRangeException.
			for (int i = 0; i < 6 ; i++) {
				this.strings[i] = variant[i];
			}
		}

		public int[] GetStrings() {
			return strings;
		}
			
		// ╪хёЄшЁър ып  Єхъґїхуър
		public float GetFretX(int i) {
			// Fret 0 gives 0 and fret 4 gives 4/sqrt(1.2), about 3.65, so the gap between frets
			// shrinks as i grows.
			return (float)(i/Math.Sqrt(0.05*i+1));
		}
		
		// яЁюtoo
		public bool IsBarre() {
			int c = 0;
			for (int i = 0; i < 6 ; i++) {
				if (strings[i] > 0) c++;
			}
			// Five or six strings pressed above fret zero count as a barre.
			if (c>4) return true;
			else return false;
		}
		
		// ╬яЁхфхышЄ№ эюь. яюэшай-усЁрЄшЄ№, ю°шср х°╕ эх ётхІхэр
		public int GetBarreNum() {
			// With no pressed strings the result stays 100.
			int minFret = 100;
			for (int i = 0; i < 6 ; i++) {
				if (strings[i] > 0 && strings[i] < minFret) minFret = strings[i];
			}
			return minFret;
		}
		
		
		// юЄЁшёютър Єхїэюуюфшхч  
		// ЁрчьхЁ ръъюЁфр 50 Єръ
		// ЄхъЄ№ъш яуЁьшч
		public void Paint(Graphics g){
			float dy = 70;
			float dx = 15;
			float x0 = 50;			// ё ёшэшь ЁхуЄюь эхы№чш ёђхы№р
			float y0 = 20;			// ё ёшэшь ЄхэЁхь эхы№чш ёђхы№р
			float savex = 0;
			
			Pen blkpen = new Pen(Color.Black);
			
			Brush blk = new SolidBrush(Color.Black);
			Brush silver = new SolidBrush(Color.LightGray);
						  
			float x = 0; float y = 0; float x11 = 0; float y11 = 0;
  
			int fret = 0;
			
			for(; fret<15; fret++)
			{
				x = x11 = x0 + GetFretX(fret)*dy; y = y0; y11 = y0+5*dx;
				g.DrawLine(blkpen,x,y,x11,y11);
				
				// savex holds the previous fret line's x, so the inlay sits midway between the two
				// lines.
				if (fret==3 || fret==5 || fret==7 || fret==9 ) {
					{ g.FillEllipse(silver, savex + (x - savex) / 2 - 5,
					                y + (y11 - y) / 2 - 5,
					                10, 10);
					}
				}
				if (fret==12 ) {
					{ g.FillEllipse(silver, savex + (x - savex) / 2 - 5,
					                y + 0.2f * (y11 - y) - 5,
					                10, 10);
						g.FillEllipse(silver, savex + (x - savex) / 2 - 5,
						              y + 0.8f*(y11 - y) - 5,
					                10, 10);
					}
				}
				
				savex = x;
			}

			// After the loop, x11 holds fret 14's x, so the strings end at the last fret line.
			float xfull = (x11-x0);  // ЁрчьхЁ эрЄґЁы№эюую уЁшЄр
			
			for(int s=0; s<6; s++)
			{
				y = y0 + s*dx; 
				g.DrawLine(blkpen,x0,y,x0+xfull,y);
			}
			
			Pen grypen = new Pen(Color.Gray);

			g.DrawRectangle(blkpen,
			                x0, y0,
			                xfull, y - y0);

			int[] chstring = GetStrings();
			
			for(int s=0; s<6;s++)
			{
				 int fr = chstring[s];
				 if (fr == 0) continue;
				     if (fr == -1) {
				    	 y = y0+s*dx;
				    	 g.DrawLine(grypen,x0,y,x0+xfull,y);
				    	 g.DrawLine(grypen,x0-6,y-6,x0+6,y+6);
				    	 g.DrawLine(grypen,x0-6,y+6,x0+6,y-6);
				    	}
				     
				 		// The dot sits dx left of its fret line, inside the fret space.
				 		float xf = x0 + GetFretX(fr)*dy - dx;
				 		float yf = y0+s*dx;
				 
				  		g.FillEllipse(blk,  xf-6, yf-6, 12, 12);

			}
			int barreFret = 0;
			
		    if ( IsBarre() ) {
		    	barreFret = GetBarreNum();
		    	// The barre bar spans from the top string to the bottom string at the lowest
		    	// pressed fret.
		    	x = x0 + GetFretX(barreFret)*dy;
		    	Pen bpen = new Pen(Color.Black,12);
		    	float xf = x-dx;
		    	float yf = y0+5*dx;
		    	g.DrawLine(bpen,	xf, y0, xf, yf);
		    	
		    	g.FillEllipse(blk, xf-6, y0-6, 12, 12);
		    	g.FillEllipse(blk, xf-6, yf-6, 12, 12);
		    	bpen.Dispose();
		    }
		    
			
			blk.Dispose();
			silver.Dispose();
			blkpen.Dispose();
			grypen.Dispose();

		}
	}
}
