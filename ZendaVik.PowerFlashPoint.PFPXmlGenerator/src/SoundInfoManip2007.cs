using System;
using System.Collections;

namespace ZendaVik.PowerQuizPoint.PQPSoundInfoManip2007
{
	//////////////////////////////////////////////////////////
	//A sound of a PowerPoint 2007 presentation
	//
	public class SoundInfo2007
	{
		public string soundObjectNameForACScript;
		public int mainSequanceIndex;
	}

	//////////////////////////////////////////////////////////
	//The presentation's sounds, in order (counted from 1)
	//
	public class SoundInfoManip2007
	{
		private ArrayList soundInfoList = new ArrayList();

		public void AddSoundInfo (SoundInfo2007 soundInfo2007)
		{
			soundInfoList.Add(soundInfo2007);
		}

		public int GetSoundsCount ()
		{
			return(soundInfoList.Count);
		}

		public SoundInfo2007 GetSoundInfo (int index)
		{
			// Counted from 1: GetSoundInfo(1) is the first sound added. Zero, or a value above
			// GetSoundsCount(), throws ArgumentOutOfRangeException.
			return((SoundInfo2007)soundInfoList[index - 1]);
		}

	}	//End of the SoundInfoManip2007 class
}
