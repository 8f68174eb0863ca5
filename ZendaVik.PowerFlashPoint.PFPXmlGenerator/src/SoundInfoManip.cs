using System;
using System.Collections;

namespace ZendaVik.PowerFlashPoint.PFPSoundInfoManip
{
	//////////////////////////////////////////////////////////
	//A sound of the presentation
	//
	public class SoundInfo
	{
		public string soundObjectNameForACScript;
		public string srcShapeID;
		public int mainSequanceIndex;
	}

	//////////////////////////////////////////////////////////
	//The presentation's sounds, in order (counted from 1)
	//
	public class SoundInfoManip
	{
		private ArrayList soundInfoList = new ArrayList();

		public void AddSoundInfo (SoundInfo soundInfo)
		{
			soundInfoList.Add(soundInfo);
		}

		public int GetSoundsCount ()
		{
			return(soundInfoList.Count);
		}

		public SoundInfo GetSoundInfo (int index)
		{
			// Counted from 1: GetSoundInfo(1) is the first sound added. Zero, or a value above
			// GetSoundsCount(), throws ArgumentOutOfRangeException.
			return((SoundInfo)soundInfoList[index - 1]);
		}

	}	//End of the SoundInfoManip class
}
