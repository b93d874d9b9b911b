using UnityEngine;
using Supersonic;

public class Quests : MonoBehaviour
{
	public enum questType
	{
		INVALIDTYPE,
		OPENTOKENS,
		REPLAYSECTION,
		FINDFLIGHT,
		FINDTRANSPORT,
		FINDPEOPLE,
		FINDANANIMAL,
		FINDFOOD,
		FINDTRANSPORTORFLIGHT,
		FINDATROPHY,
		COMPLETETHEMEDSECTION,
		COMPLETEEASYSECTION,
		COMPLETEMEDIUMSECTION,
		COMPLETEHARDSECTION,
		COMPLETESUPERHARDSECTION,
		COMPLETEATROPHYSET,
		COMPLETETOPROW,
		COMPLETEBOTTOMROW,
		COMPLETELEFTCOLUMN,
		COMPLETERIGHTCOLUMN,
		USEAHINT,
		PLAYFORXMOREMINUTES,
		EARNXCOINS
	}

	private string questinfostring;
	private string questprogressinfostring;

	public struct questData
	{
		public int slot;
		public int number;
		public questType type;
		public string subtype;
		public string title;
		public int M1;
		public int M2;
	}

	questData[] questdata = new questData[100];

	static private Quests m_component;
	public static Quests comp {get {return m_component;}}

	void Awake()
	{
		m_component = this;
	}

	// Use this for initialization
	void Start()
	{
		for (int a=0;a<100;a++)
		{
			questdata[a].number=-1;
		}
	}

	public void setupQuests()
	{
		//load the quests from the text file

		string quests = "WBPC_Quests";
		string quest_data = Data.instance.GetText(quests);
		Supersonic.TextUtils.LineFilter lineFilter = new Supersonic.TextUtils.LineFilter();
		lineFilter.m_StartsWith.m_Require = new string[]{"#"};
		string[] filteredLines = Supersonic.TextUtils.Lines(quest_data, lineFilter);

		int howmany=0;
		foreach (string item in filteredLines)
		{
			string[] pieces = item.Split(new char[]{'\t'}, System.StringSplitOptions.RemoveEmptyEntries);

			int.TryParse(pieces[1], out questdata[howmany].slot);
			int.TryParse(pieces[2], out questdata[howmany].number);

			questType t = questType.INVALIDTYPE;
			switch (pieces[3])
			{
				case "OPENTOKENS":
					t = questType.OPENTOKENS;
					break;
				case "COMPLETETHEMEDSECTION":
					t = questType.COMPLETETHEMEDSECTION;
					break;
				case "COMPLETEEASYSECTION":
					t = questType.COMPLETEEASYSECTION;
					break;
				case "COMPLETEMEDIUMSECTION":
					t = questType.COMPLETEMEDIUMSECTION;
					break;
				case "COMPLETEHARDSECTION":
					t = questType.COMPLETEHARDSECTION;
					break;
				case "COMPLETESUPERHARDSECTION":
					t = questType.COMPLETESUPERHARDSECTION;
					break;
				case "REPLAYSECTION":
					t = questType.REPLAYSECTION;
					break;
				case "FINDFLIGHT":
					t = questType.FINDFLIGHT;
					break;
				case "FINDTRANSPORTORFLIGHT":
					t = questType.FINDTRANSPORTORFLIGHT;
					break;
				case "FINDTRANSPORT":
					t = questType.FINDTRANSPORT;
					break;
				case "FINDANANIMAL":
					t = questType.FINDANANIMAL;
					break;
				case "FINDPEOPLE":
					t = questType.FINDPEOPLE;
					break;
				case "FINDFOOD":
					t = questType.FINDFOOD;
					break;
				case "FINDATROPHY":
					t = questType.FINDATROPHY;
					break;
				case "USEAHINT":
					t = questType.USEAHINT;
					break;
				case "PLAYFORXMOREMINUTES":
					t = questType.PLAYFORXMOREMINUTES;
					break;
				case "COMPLETEATROPHYSET":
					t = questType.COMPLETEATROPHYSET;
					break;
				case "COMPLETETOPROW":
					t = questType.COMPLETETOPROW;
					break;
				case "COMPLETEBOTTOMROW":
					t = questType.COMPLETEBOTTOMROW;
					break;
				case "COMPLETELEFTCOLUMN":
					t = questType.COMPLETELEFTCOLUMN;
					break;
				case "COMPLETERIGHTCOLUMN":
					t = questType.COMPLETERIGHTCOLUMN;
					break;
				case "EARNXCOINS":
					t = questType.EARNXCOINS;
					break;
			}
			questdata[howmany].type = t;

			questdata[howmany].subtype = pieces[4];

			questdata[howmany].title = pieces[5];

			int.TryParse(pieces[6], out questdata[howmany].M1);
			int.TryParse(pieces[7], out questdata[howmany].M2);

			howmany++;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// this returns the slot number that does not have all 3 quests beaten
	// the quest slots are from 0 to 18, so 19 is when you've done all the quests
	public int findFirstNonCompleteQuestGroup()
	{
		bool found = false;
		int findnum = 0;

		while (found==false)
		{
			found = true;

			if ((PlayerProgress.GetHasPlayerBeatenQuests(findnum*3)==65535) && (PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+1)==65535) && (PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+2)==65535))
				found=false;

			if (found==false)
			{
				findnum++;
				if (findnum==19)
					found=true;
			}
		}

		return findnum;
	}

	// this returns true if the player has beaten the specified quest, which is a number from 0 to 2, of the current group of 3 quests
	// this is used for telling the player at the end of the level if they qualify to get a token
	public bool hasPlayerBeatenQuestInSlot(int slot)
	{
		//the player can still get the 3rd quest info even after it is completed - they can only not get the info after the special message screen
		//so don't set the last quest as complete until the last special message appears
		int findnum = findFirstNonCompleteQuestGroup();
		if (findnum==19)	//19 is the size of that array
			return true;	//shouldn't ever happen since if the quests are exhausted you shouldn't really get info from this function, but just in case

		int status = PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+slot);
		int max = questdata[findnum*3+slot].M1;
		if (status==max)
			return true;

		if (status==65535)	//if the quest was completed at record screen, etc
			return true;

		return false;
	}

	//if this has been passed into, please force the status to be equal to the full value - that is, make sure you've done the main part of the quest before calling this
	public string findNameofValidQuestforSlotNum(int slot, bool forcereportcompleted, bool showlastgroup)
	{
		int findnum = findFirstNonCompleteQuestGroup();
		if (findnum==19)	//19 is the size of that array
		{
			return TextHandler.GetString("nomorequestsMess");
		}

		if (showlastgroup == true)
		{
			findnum--;
			if (findnum<0)
				findnum=0;
		}

		string returnme = TextHandler.GetString(questdata[findnum*3+slot].title);

		questType type = questdata[findnum*3+slot].type;
		int curval = PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+slot);
		int maxval = questdata[findnum*3+slot].M1;

		if (forcereportcompleted == true)
			curval = maxval;

		switch(type)
		{
			case questType.OPENTOKENS:
			case questType.REPLAYSECTION:
			case questType.FINDFLIGHT:
			case questType.FINDTRANSPORT:
			case questType.FINDPEOPLE:
			case questType.FINDANANIMAL:
			case questType.FINDFOOD:
			case questType.FINDTRANSPORTORFLIGHT:
			case questType.FINDATROPHY:
			case questType.COMPLETETHEMEDSECTION:
			case questType.COMPLETEEASYSECTION:
			case questType.COMPLETEMEDIUMSECTION:
			case questType.COMPLETEHARDSECTION:
			case questType.COMPLETESUPERHARDSECTION:
			case questType.COMPLETEATROPHYSET:
			case questType.COMPLETETOPROW:
			case questType.COMPLETEBOTTOMROW:
			case questType.COMPLETELEFTCOLUMN:
			case questType.COMPLETERIGHTCOLUMN:
			case questType.USEAHINT:
			case questType.EARNXCOINS:
				{
					if (curval==65535)
						curval=maxval;

					if (maxval!=1)
					{
						returnme = returnme+" ("+curval+"/"+maxval+")";
					}
					break;
				}
			case questType.PLAYFORXMOREMINUTES:
				{
					if (curval==65535)
						curval=maxval;

					returnme = returnme+" ("+getTimeString(curval)+" / "+getTimeString(maxval)+")";
					break;
				}
		}


		return returnme;
	}

	public void checkIfTopBottomOrSideRow(int slot)
	{
		int findnum = findFirstNonCompleteQuestGroup();

		questType type = questdata[findnum*3+slot].type;

		if (type==questType.COMPLETETOPROW)
		{
			int count = 0;
			for (int a=0;a<20;a++)
				if (PlayerProgress.GetStatusOfThisPuzzle(a) >= 2)
					count++;

			SetQuestProgressedNoInfo(findnum*3+slot, count);
		}

		if (type==questType.COMPLETEBOTTOMROW)
		{
			int count = 0;
			for (int a=0;a<20;a++)
				if (PlayerProgress.GetStatusOfThisPuzzle(380+a) >= 2)
					count++;

			SetQuestProgressedNoInfo(findnum*3+slot, count);
		}

		if (type==questType.COMPLETELEFTCOLUMN)
		{
			int count = 0;
			for (int a=0;a<20;a++)
				if (PlayerProgress.GetStatusOfThisPuzzle(20*a) >= 2)
					count++;

			SetQuestProgressedNoInfo(findnum*3+slot, count);
		}

		if (type==questType.COMPLETERIGHTCOLUMN)
		{
			int count = 0;
			for (int a=0;a<20;a++)
				if (PlayerProgress.GetStatusOfThisPuzzle(20*a+19) >= 2)
					count++;

			SetQuestProgressedNoInfo(findnum*3+slot, count);
		}
	}

	public void ensureCurrentQuestsAreBeatable()
	{
		int findnum = findFirstNonCompleteQuestGroup();
		if (findnum==19)	//19 is the size of that array
		{
			return;
		}

		for (int a=0;a<3;a++)
		{
			questType type = questdata[findnum*3+a].type;
			int curval = PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+a);

			if (curval!=65535)
			{
				int maxval = questdata[findnum*3+a].M1;
				int leftval = maxval-curval;

				string subtype = questdata[findnum*3+a].subtype;

				if (TextDataCreator.comp.checkValidQuest(type, leftval, subtype)==false)
				{
					//edit the quest
					questdata[findnum*3+a].type = questType.COMPLETETHEMEDSECTION;
					questdata[findnum*3+a].subtype = "NULL";
					questdata[findnum*3+a].title = "extraquestMess";
					questdata[findnum*3+a].M1 = 1;
					questdata[findnum*3+a].M2 = 0;
				}
			}
		}
	}

	private string getTimeString(int tm)
	{
		int t = tm;

		int hr = (t%3600)/60;
		int min = (t%3600)%60;
		string hrstr;
		string minstr;
		if (hr<10)
			hrstr = "0"+hr;
		else
			hrstr = ""+hr;
		if (min<10)
			minstr = "0"+min;
		else
			minstr = ""+min;

		return hrstr+":"+minstr;
	}

	private void SetQuestProgressedNoInfo(int qnum, int qstatus)
	{
		if (FrontEnd.comp.whichpuzzlepack != 0)
			return;	//do no quests in external packs

		PlayerProgress.SetHasBeatenQuest(qnum, qstatus);
		int slot = qnum%3;
		questprogressinfostring = comp.findNameofValidQuestforSlotNum(slot, false, false);
	}

	private void SetQuestProgressed(int qnum, int qstatus)
	{
		if (FrontEnd.comp.whichpuzzlepack != 0)
			return;	//do no quests in external packs

		if (PlayerProgress.GetNumberOfSectionsCompleted()<2)	//can't earn rewards at the first sign to prevent the hint button quest from being beatable immediately
			return;

		PlayerProgress.SetHasBeatenQuest(qnum, qstatus);

		int slot = qnum%3;
		questprogressinfostring = comp.findNameofValidQuestforSlotNum(slot, false, false);
		Popup2.comp.QueueAQuestProgress();

		Sfx.instance.Play ("questprogress");
	}

	public void SetQuestBeaten(int qnum)
	{
		if (PlayerProgress.GetNumberOfSectionsCompleted()<2)	//can't earn rewards at the first sign to prevent the hint button quest from being beatable immediately
			return;

		if (FrontEnd.comp.whichpuzzlepack != 0)
			return;	//do no quests in external packs

		int slot = qnum%3;
		questinfostring = comp.findNameofValidQuestforSlotNum(slot, true, false);
		PlayerProgress.SetHasBeatenQuest(qnum, 65535);
		Popup.comp.QueueAPopup(Popup.popupid.QUEST_BEATEN, false);
	}

	public string GetQuestProgressInfoString()
	{
		return questprogressinfostring;
	}

	public string GetQuestInfoString()
	{
		return questinfostring;
	}

	// this function is called each time an event happens from anywhere in the game - it quickly filters events that don't apply to the 3 quests going on right now
	public void EventHappened(questType qtype)
	{
		//find the current valid quest group, only concern our game with the 3 quests from this group
		int findnum = findFirstNonCompleteQuestGroup();
		if (findnum==19)	//19 is the size of that array
		{
			return;
		}

		for (int a=0;a<3;a++)
		{
			int durcount = PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+a);
			questType type = questdata[findnum*3+a].type;

			if (durcount!=65535)	// don't need to continue checking if it's steady state on 65535 since you've earned that one already - need to wait for the 3rd one to show up for that one
			{
				switch(type)
				{
					case questType.COMPLETETHEMEDSECTION:
						if (qtype == questType.COMPLETETHEMEDSECTION)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.COMPLETEEASYSECTION:
						if (qtype == questType.COMPLETEEASYSECTION)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.COMPLETEMEDIUMSECTION:
						if (qtype == questType.COMPLETEMEDIUMSECTION)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.COMPLETEHARDSECTION:
						if (qtype == questType.COMPLETEHARDSECTION)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.COMPLETESUPERHARDSECTION:
						if (qtype == questType.COMPLETESUPERHARDSECTION)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.REPLAYSECTION:
						if (qtype == questType.REPLAYSECTION)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.OPENTOKENS:
						if (qtype == questType.OPENTOKENS)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDFLIGHT:
						if (qtype == questType.FINDFLIGHT)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDTRANSPORTORFLIGHT:
						if (qtype == questType.FINDTRANSPORTORFLIGHT)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDTRANSPORT:
						if (qtype == questType.FINDTRANSPORT)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDANANIMAL:
						if (qtype == questType.FINDANANIMAL)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDPEOPLE:
						if (qtype == questType.FINDPEOPLE)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDFOOD:
						if (qtype == questType.FINDFOOD)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.FINDATROPHY:
						if (qtype == questType.FINDATROPHY)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.COMPLETEATROPHYSET:
						if (qtype == questType.FINDATROPHY)	//can only complete a trophy set if you've found a trophy
						{
							int which = PlayerProgress.GetLastTrophyFound()/3;
							if (PlayerProgress.GetDoesPlayerOwnTrophy(which*3)==1 && PlayerProgress.GetDoesPlayerOwnTrophy(which*3+1)==1 && PlayerProgress.GetDoesPlayerOwnTrophy(which*3+2)==1)
							{
								durcount++;
								if (durcount == questdata[findnum*3+a].M1)
									SetQuestBeaten(findnum*3+a);
								else
									SetQuestProgressed(findnum*3+a, durcount);
							}
						}
						break;
					case questType.USEAHINT:
						if (qtype == questType.USEAHINT)
						{
							durcount++;
							if (durcount == questdata[findnum*3+a].M1)
								SetQuestBeaten(findnum*3+a);
							else
								SetQuestProgressed(findnum*3+a, durcount);
						}
						break;
					case questType.COMPLETETOPROW:
						if (qtype == questType.COMPLETETHEMEDSECTION)
						{
							if (PlayerProgress.GetLastThemedPuzzleCompleted() < 20)
							{
								int count = 0;
								for (int b=0;b<20;b++)
									if (PlayerProgress.GetStatusOfThisPuzzle(b) >= 2)
										count++;

								durcount = count;
								if (durcount == questdata[findnum*3+a].M1)
									SetQuestBeaten(findnum*3+a);
								else
									SetQuestProgressed(findnum*3+a, durcount);
							}
						}
						break;
					case questType.COMPLETEBOTTOMROW:
						if (qtype == questType.COMPLETETHEMEDSECTION)
						{
							if (PlayerProgress.GetLastThemedPuzzleCompleted() >= 380)
							{
								int count = 0;
								for (int b=0;b<20;b++)
									if (PlayerProgress.GetStatusOfThisPuzzle(380+b) >= 2)
										count++;

								durcount = count;
								if (durcount == questdata[findnum*3+a].M1)
									SetQuestBeaten(findnum*3+a);
								else
									SetQuestProgressed(findnum*3+a, durcount);
							}
						}
						break;
					case questType.COMPLETELEFTCOLUMN:
						if (qtype == questType.COMPLETETHEMEDSECTION)
						{
							if (PlayerProgress.GetLastThemedPuzzleCompleted() % 20 == 0)
							{
								int count = 0;
								for (int b=0;b<20;b++)
									if (PlayerProgress.GetStatusOfThisPuzzle(b*20) >= 2)
										count++;

								durcount = count;
								if (durcount == questdata[findnum*3+a].M1)
									SetQuestBeaten(findnum*3+a);
								else
									SetQuestProgressed(findnum*3+a, durcount);
							}
						}
						break;
					case questType.COMPLETERIGHTCOLUMN:
						if (qtype == questType.COMPLETETHEMEDSECTION)
						{
							if (PlayerProgress.GetLastThemedPuzzleCompleted() % 20 == 19)
							{
								int count = 0;
								for (int b=0;b<20;b++)
									if (PlayerProgress.GetStatusOfThisPuzzle(b*20+19) >= 2)
										count++;

								durcount = count;
								if (durcount == questdata[findnum*3+a].M1)
									SetQuestBeaten(findnum*3+a);
								else
									SetQuestProgressed(findnum*3+a, durcount);
							}
						}
						break;
					case questType.EARNXCOINS:
						if (qtype == questType.EARNXCOINS)
						{
							durcount += PlayerProgress.getlastCoinsReward();
							if (durcount >= questdata[findnum*3+a].M1)
							{
								SetQuestBeaten(findnum*3+a);
							}
							else
							{
								if (durcount%5==0)	//don't report every single coin - too many popups
									SetQuestProgressed(findnum*3+a, durcount);
								else
									SetQuestProgressedNoInfo(findnum*3+a, durcount);
							}
						}
						break;
				}
			}
		}
	}

	// this function is called each time 10 seconds have elapsed, filters for the time played type quest (player needs to play so many minutes total)
	public void QuestTimeProgressed()
	{
		//find the current valid quest group, only concern our game with the 3 quests from this group
		int findnum = findFirstNonCompleteQuestGroup();
		if (findnum==19)	//19 is the size of that array
		{
			return;
		}

		if (FrontEnd.comp.whichpuzzlepack != 0)
			return;	//don't count time for external packs

		for (int a=0;a<3;a++)
		{
			int durcount = PlayerProgress.GetHasPlayerBeatenQuests(findnum*3+a);
			questType type = questdata[findnum*3+a].type;

			if (durcount!=65535)	// don't need to continue checking if it's steady state on 65535 since you've earned that one already - need to wait for the 3rd one to show up for that one
			{
				switch(type)
				{
					case questType.PLAYFORXMOREMINUTES:
					{
						durcount+=10;
						if (durcount >= questdata[findnum*3+a].M1)
						{
							SetQuestBeaten(findnum*3+a);
						}
						else
						{
							SetQuestProgressedNoInfo(findnum*3+a, durcount);
						}
						break;
					}
				}
			}
		}
	}
}
