/*
 * Builds the shared popup's whole widget tree in one pass and routes what its buttons do.
 * CreatePopup creates every picture, text, button, slider and container and stores each one in a
 * field of Popup.comp. It parents them under popupContainer, or under root for the quest-progress
 * strip, attaches touch handlers, then hides popupContainer and sets popupStatus to START.
 * Handlers for presses 0 and 1 call methods on Popup.comp, while presses 2 to 9 run the methods in
 * this class, which switch on Popup.comp.popupID. Every menu change increments
 * popupMenuArrayIndex, writes the target popupid at that index, then sets popupStatus to
 * GOTO_MENU.
 */
using System.Collections.Generic;
using UnityEngine;
using SocialGamingManagerTypes;
using System.Text;
using System;
using Supersonic;
using System.IO;
using TapjoyUnity;
/// <summary>
/// Unity component whose static instance lets other code reach CreatePopup and the press handlers.
/// The class holds no widget state of its own: everything CreatePopup builds is stored on
/// Popup.comp.
/// </summary>
public class Popup2: MonoBehaviour
{
	/// <summary>
	/// Set only in Awake, so comp is null until a Popup2 component has awakened. If several
	/// instances awaken, the last one to run Awake is kept.
	/// </summary>
	static Popup2 m_component;
	public static Popup2 comp { get { return m_component; } }
	/// <summary>
	/// Registers this instance as the shared one. No widgets are made here; they are created only
	/// when CreatePopup is called explicitly.
	/// </summary>
	void Awake ()
	{
		m_component=this;
	}
	void Start ()
	{
	}
	void Update ()
	{
	}
	/// <summary>
	/// Call it once, after Popup.comp, Example.comp and the renderers exist, because every line
	/// dereferences them. A second call would build a second set of widgets and add a second
	/// handler to the static FacebookWBCW.postSuccessfulAction event. Each successful post would
	/// then run the reward code twice. root receives the two top-level containers as children.
	/// </summary>
	public void CreatePopup(NuiRoot root)
	{
	
		// Runs before any Grid colour is read here, so popuptextcol, popuptextcol2, questpopupcol
		// and the popupbutton colours copied later in this method hold whatever
		// SetupColourSwatches assigns.
		Grid.SetupColourSwatches();
		// popupTextColor1 is copied from textCol just below. Because Color is a value type, later
		// changes to textCol do not recolour the texts created in this method.
		Popup.comp.textCol = Grid.popuptextcol;
		
			float fontsize;
		
			float fontX;
			Color popupTextColor1=Popup.comp.textCol;
			Color popupTextColor2=Grid.popuptextcol2;
			// Color is a struct, so the channel writes below change only this local copy and never
			// Color.grey itself. Alpha keeps the 1 that Color.grey supplies.
			Color trophyTextColor3=Color.grey;
			trophyTextColor3.r=0.8784314f;
			trophyTextColor3.g=0.8784314f;
			trophyTextColor3.b=0.8784314f;
			// White at 0.75 alpha, used later as the pressed colour of the daily-reward collect
			// and double buttons.
			Color popupWhiteish=Color.white;
			popupWhiteish.a=0.75f;
			// Main container, placed 20 units down. Nearly every widget ends up under it, so the
			// hiddenRecursive call at the end of the method hides the whole popup in one step.
			Popup.comp.popupContainer=NuiContainer.Create("popupContainer",new Vector2(0,-20));
			Popup.comp.popupContainer.parent = root;
			
			// The quest-progress strip is a direct child of root at y 440, not of popupContainer.
			// The final hiddenRecursive call on popupContainer therefore does not reach it.
			Popup.comp.questprogressContainer=NuiContainer.Create("questprogressContainer",new Vector2(0,440));
			Popup.comp.questprogressContainer.parent = root;
			
			// layer and layerS are passed as the last argument of each Create call. layer is 6 for
			// the quest strip and then 5 for most of what follows. layerS (4) goes with the trophy
			// renderer widgets, and layerS-1 gives 3 for their texts.
			int layer=6;
			
			int layerS=4;
			
			fontX=0.3125f;
			
			// The strip has two texts, both wrapping at width 520. text0 holds a fixed heading
			// string, and text1 starts empty 40 units below it.
			Popup.comp.questprogresstext0=NuiFlowingText.Create("questprogresstext0",Example.comp.popupFontRenderer,new Vector2(0,40),520,TextHandler.GetString("questprogressMess"),fontX,popupTextColor1,layer);
			Popup.comp.questprogresstext0.parent = Popup.comp.questprogressContainer;
			Popup.comp.questprogresstext1=NuiFlowingText.Create("questprogresstext1",Example.comp.popupFontRenderer,new Vector2(0,0),520,"",fontX,popupTextColor1,layer);
			Popup.comp.questprogresstext1.parent = Popup.comp.questprogressContainer;
		
			// The strip background is a sibling of its two texts in the same container, not their
			// parent, and is tinted with Grid.questpopupcol.
			Popup.comp.questprogressbackground=NuiPicture.Create("questprogressbackground",Example.comp.popupBlendRenderer,new Vector2(0,0),"Button_Menu_An.png",layer);
			Popup.comp.questprogressbackground.colour = Grid.questpopupcol;
			Popup.comp.questprogressbackground.parent=Popup.comp.questprogressContainer;
		
			// speachbubble
			Popup.comp.specialbackground=NuiPicture.Create("popupspecialbackground",Example.comp.popupBlendRenderer,new Vector2(0,0),"MessageBoxHighlight_An.png",9);
			// The highlight picture is enlarged 6.5 times and turned 45 degrees. It uses the
			// literal layer 9 rather than the layer variable.
			Popup.comp.specialbackground.scale= new Vector2(6.5f,6.5f);
			Popup.comp.specialbackground.parent=Popup.comp.popupContainer;
			Popup.comp.specialbackground.localRotation=45;
		
			//popup
			layer=5;
			// From here layer is 5. The eight body texts share size 0.5 and wrap width 615, at y
			// 260, 80, 40, 0, -60, -100, -140 and -180. text1 stands well above the rest, and the
			// others are 40 apart except for the 60 gap between text4 and text5.
			fontsize=0.5f;
			Popup.comp.popuptext1=NuiFlowingText.Create("popuptext1",Example.comp.popupFontRenderer,new Vector2(0,260),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext1.parent=Popup.comp.popupContainer;
			Popup.comp.popuptext2=NuiFlowingText.Create("popuptext2",Example.comp.popupFontRenderer,new Vector2(0,80),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext2.parent=Popup.comp.popupContainer;
			Popup.comp.popuptext3=NuiFlowingText.Create("popuptext3",Example.comp.popupFontRenderer,new Vector2(0,40),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext3.parent=Popup.comp.popupContainer;
			Popup.comp.popuptext4=NuiFlowingText.Create("popuptext4",Example.comp.popupFontRenderer,new Vector2(0,0),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext4.parent=Popup.comp.popupContainer;
			Popup.comp.popuptext5=NuiFlowingText.Create("popuptext5",Example.comp.popupFontRenderer,new Vector2(0,-60),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext5.parent=Popup.comp.popupContainer;	
			Popup.comp.popuptext6=NuiFlowingText.Create("popuptext6",Example.comp.popupFontRenderer,new Vector2(0,-100),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext6.parent=Popup.comp.popupContainer;	
			Popup.comp.popuptext7=NuiFlowingText.Create("popuptext7",Example.comp.popupFontRenderer,new Vector2(0,-140),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext7.parent=Popup.comp.popupContainer;
			Popup.comp.popuptext8=NuiFlowingText.Create("popuptext8",Example.comp.popupFontRenderer,new Vector2(0,-180),615,"",fontsize,popupTextColor1,layer);
			Popup.comp.popuptext8.parent=Popup.comp.popupContainer;

		
			// Line spacing is scaled to 0.8 on all eight body texts so that wrapped lines sit
			// closer together.
			Popup.comp.popuptext1.lineSpacingScale=0.8f;
			Popup.comp.popuptext2.lineSpacingScale=0.8f;
			Popup.comp.popuptext3.lineSpacingScale=0.8f;
			Popup.comp.popuptext4.lineSpacingScale=0.8f;
			Popup.comp.popuptext5.lineSpacingScale=0.8f;
			Popup.comp.popuptext6.lineSpacingScale=0.8f;
			Popup.comp.popuptext7.lineSpacingScale=0.8f;
			Popup.comp.popuptext8.lineSpacingScale=0.8f;
		
			
			Color white=Color.white;
			
			// The panel is made of two pictures. The bottom half is a child of the top one, 410
			// down and 1 right, so moving the top moves both. Each is widened 2% and given a plain
			// white colour.
			Popup.comp.popupbackground=NuiPicture.Create("popupfadebackground",Example.comp.popupBlendRenderer,new Vector2(0,0),"Box_MenuTop_An.png",layer);
			Popup.comp.popupbackground.parent=Popup.comp.popupContainer;
			Popup.comp.popupbackgroundbottom=NuiPicture.Create("popupbackgroundbottom",Example.comp.popupBlendRenderer,new Vector2(1,-410),"Box_MenuBottom_An.png",layer);
			Popup.comp.popupbackgroundbottom.parent=Popup.comp.popupbackground;
			Popup.comp.popupbackground.colour = white;
			Popup.comp.popupbackground.scale = new Vector2(1.02f,1.0f);
			Popup.comp.popupbackgroundbottom.colour = white;
			Popup.comp.popupbackgroundbottom.scale = new Vector2(1.02f,1.0f);
		
			// The help button sits at the bottom panel's origin, so it follows that panel. A touch
			// calls ShowFAQHelp in this class.
			Popup.comp.popuphelpbutton=NuiButton.Create("popuphelpbutton",Example.comp.popupBlendRenderer,new Vector2(0,0),"Button_Help_An.png","Button_Help_Ap.png",4);
			Popup.comp.popuphelpbutton.parent=Popup.comp.popupbackgroundbottom;
			Popup.comp.popuphelpbutton.onTouchEnded += delegate (NuiButton a,CustomTouch b)
			{
				
				ShowFAQHelp();
			};
		Popup.comp.popuphelpbuttontext=NuiText.Create("popuphelpbuttontext",Example.comp.popupFontRenderer,new Vector2(0,30),TextHandler.GetString("HelpMess"),0.6f,Color.white,4);
			Popup.comp.popuphelpbuttontext.parent=Popup.comp.popuphelpbutton;
			
			
		// The exclamation mark is a child of the help button, 256 to its right at 65% scale, so it
		// appears and moves with the button.
		Popup.comp.popuphelpexclamation=NuiPicture.Create("popuphelpexclamation",Example.comp.popupBlendRenderer,new Vector2(256,0),"Button_Exclamation.png",4);
		Popup.comp.popuphelpexclamation.scale=new Vector2(0.65f,0.65f);
		Popup.comp.popuphelpexclamation.parent=Popup.comp.popuphelpbutton;

		
		//iap box
		Popup.comp.buypackIAPbackground=NuiPicture.Create("buypackIAPbackground",Example.comp.popupBlendRenderer,new Vector2(0,0),"Offer PopUp Panel Unlock All.png",layer);
		// IAP offer panel. It carries a number badge from the trophy renderer with a text starting
		// at "100", and a buy button 200 below that hands the press to
		// Popup.comp.processPopupButtonPress0.
		Popup.comp.buypackIAPbackground.parent=Popup.comp.popupContainer;
		Popup.comp.buypackIAPhidenumber=NuiPicture.Create("buypackIAPhidenumber",Example.comp.popupTrophyRenderer,new Vector2(0,-30),"Offer PopUp Puzzle Number.png",layerS);
		Popup.comp.buypackIAPhidenumber.parent=Popup.comp.buypackIAPbackground;
		// (float)layerS-1 casts first and then subtracts, so the text gets layer 3.0, one below
		// the badge it sits on.
		Popup.comp.buypackIAPhidenumbertext=NuiText.Create("buypackIAPhidenumbertext",Example.comp.trophyFontRenderer,new Vector2(0,20),"100",0.475f,Color.black,(float)layerS-1);
		Popup.comp.buypackIAPhidenumbertext.parent=Popup.comp.buypackIAPhidenumber;
		Popup.comp.buypackIAPlowerpanel=NuiButton.Create("buypackIAPlowerpanel",Example.comp.popupBlendRenderer,new Vector2(0,-200),"Offer PopUp Button Buy.png","Offer PopUp Button Buy.png","Offer PopUp Button Buy.png",layer);
		Popup.comp.buypackIAPlowerpanel.parent=Popup.comp.buypackIAPbackground;
		// Pressed and locked states both tint grey. All three texture names passed to Create are
		// the same file, so those colours are the only visual change.
		Popup.comp.buypackIAPlowerpanel.downColour = Color.grey;
		Popup.comp.buypackIAPlowerpanel.lockedColour = Color.grey;

		Popup.comp.buypackIAPlowerpanel.onTouchEnded += delegate (NuiButton a,CustomTouch b)
		{
			Popup.comp.processPopupButtonPress0();
		};
	

		
		//iap mini box
		Popup.comp.popupminibackground=NuiPicture.Create("popupminibackground",Example.comp.popupBlendRenderer,new Vector2(0,-340),"Box_Information_Bn.png",layer);
		// Mini information panel 340 below centre, squashed to 87.5% height and tinted plain
		// white.
		Popup.comp.popupminibackground.parent=Popup.comp.popupContainer;
		Popup.comp.popupminibackground.scale = new Vector2(1.0f,0.875f);
		
		Popup.comp.popupminibackground.colour = white;

		//puzzle complete
		Popup.comp.gamecompletebackground=NuiPicture.Create("gamecompletebackground",Example.comp.popupTrophyRenderer,new Vector2(0,0),"GameComplete2pw.png",layerS);
		// The puzzle-complete base picture is scaled 4.3 times. A second picture 100 up, a button
		// 350 down that routes to press 0, and three texts are all its children, so they move with
		// it.
		Popup.comp.gamecompletebackground.scale= new Vector2(4.3f,4.3f);
		
		Popup.comp.gamecompletebackground.parent=Popup.comp.popupContainer;
		
		Popup.comp.gamecompletebackground2=NuiPicture.Create("gamecompletebackground2",Example.comp.popupTrophyRenderer,new Vector2(0,100),"GameComplete1pw.png",layerS);
		Popup.comp.gamecompletebackground2.scale= new Vector2(1.0f,1.01f);
		Popup.comp.gamecompletebackground2.parent=Popup.comp.gamecompletebackground;
		
		Popup.comp.gamecompleteButton=NuiButton.Create("gamecompleteButton",Example.comp.popupTrophyRenderer,new Vector2(0,-350),"GameCompleteButton_n.png","GameCompleteButton_p.png",layerS);
		Popup.comp.gamecompleteButton.parent=Popup.comp.gamecompletebackground;
		Popup.comp.gamecompleteButton.onTouchEnded += delegate (NuiButton a,CustomTouch b)
		{
			Popup.comp.processPopupButtonPress0();
		};
		Popup.comp.gamecompleteButtonText=NuiText.Create("gamecompleteButtonText",Example.comp.trophyFontRenderer,new Vector2(0,30),"",0.6f,Color.white,layerS);
		Popup.comp.gamecompleteButtonText.parent=Popup.comp.gamecompleteButton;
		// Size for the two lower completion messages is 0.5 by default, 0.4 in Portuguese, 0.475
		// in Russian and 0.425 in German. GetLanguageEnum returns one value, so at most one
		// override applies.
		float fonty=0.5f;
		if (Example.GetLanguageEnum()==Example.lang.PORTUGUESE)
		fonty=0.4f;
		if (Example.GetLanguageEnum()==Example.lang.RUSSIAN)
		fonty=0.475f;
		if (Example.GetLanguageEnum()==Example.lang.GERMAN)
		fonty=0.425f;
		Popup.comp.gamecompleteText1=NuiText.Create("gamecompleteText1",Example.comp.trophyFontRenderer,new Vector2(0,-150),TextHandler.GetString("lastbeatenMess"),fonty,Color.white,layerS);
		Popup.comp.gamecompleteText1.parent=Popup.comp.gamecompletebackground;
		Popup.comp.gamecompleteText2=NuiText.Create("gamecompleteText2",Example.comp.trophyFontRenderer,new Vector2(0,-200),TextHandler.GetString("PCTryAfterDarkMess"),fonty,Color.white,layerS);
		Popup.comp.gamecompleteText2.parent=Popup.comp.gamecompletebackground;
		// The congratulations line keeps a fixed size of 0.6 and uses Popup.comp.brown instead of
		// white, regardless of language.
		Popup.comp.gamecompleteText3=NuiText.Create("gamecompleteText3",Example.comp.trophyFontRenderer,new Vector2(0,-14),TextHandler.GetString("congratulationsMess"),0.6f,Popup.comp.brown,layerS);
		Popup.comp.gamecompleteText3.parent=Popup.comp.gamecompletebackground;
		
	
			//facebook / twitter
			Color fbcol=Color.green;
			// fbcol starts as Color.green and has all three channels replaced, keeping only its
			// alpha of 1. It colours the reward captions on both share buttons.
			fbcol.r=0.47372553f;
			fbcol.g=0.74352944f;
			fbcol.b=0.056470588f;

			
			// The share buttons mirror each other at x +230 (facebook) and -230 (twitter), y 40.
			// Each has an empty caption and a token icon as children, and the captions use
			// layer-1, which is 4 at this point.
			Popup.comp.faceBookButton=NuiButton.Create("facebookbutton",Example.comp.popupBlendRenderer,new Vector2( 230,40),"Button_Facebook_An.png","Button_Facebook_Ap.png",4);
			Popup.comp.faceBookButton.parent=Popup.comp.popupContainer;
			Popup.comp.faceBookButtonText=NuiText.Create("facebookbuttonText",Example.comp.popupFontRenderer,new Vector2(20,-50),"",0.375f,fbcol,(float)layer-1);
			Popup.comp.faceBookButtonText.parent=Popup.comp.faceBookButton;
		
			Popup.comp.faceBookButtonPicture=NuiPicture.Create("facebookbuttonPicture",Example.comp.popupBlendRenderer,new Vector2(-20,-65),"Icon_Token_An.png",layer);
			Popup.comp.faceBookButtonPicture.parent=Popup.comp.faceBookButton;
		
		// Hides the button before posting, so it cannot be pressed twice while the popup stays
		// open. Type 0 joins two strings with a space, and type 1 builds a quest-status line. Any
		// other facebookposttype leaves aa empty, and an empty string is posted.
		Popup.comp.faceBookButton.onTouchEnded += delegate (NuiButton a,CustomTouch b)
		{
			Popup.comp.faceBookButton.hiddenRecursive=true;
				string aa="";
				if (Popup.comp.facebookposttype==0)
				{
					aa=TextHandler.GetString("PCthemedsectionMess");
					aa=aa+" "+TextHandler.GetString("getitfreeMess");
				}
				if (Popup.comp.facebookposttype==1)
				{
				
					aa=TextHandler.GetString("PCfbbeatenquestMess");
					// The status level is quests beaten divided by 3 with integer division, plus
					// 1. For 7 quests, 7/3 = 2, so the level is 3, the key is PCstatuslevel3Mess
					// and the text reads "3. " followed by that string.
					string ss="PCstatuslevel"+((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1)+"Mess";
					string statusText=((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1)+". "+TextHandler.GetString(ss);
					aa=aa+statusText;
					
					aa=aa+".  ";
						aa=aa+TextHandler.GetString("getitfreeMess");
				}
				FacebookWBCW.comp.Post(aa);
			
			
		};
			// Runs after a successful post and reads facebookposttype at that moment, not at the
			// press. Type 0 pays NumTokensForFacebookPost only when the stored count is 0;
			// otherwise the count goes up and wraps to 0 once it exceeds
			// NumFaceBookPostsForFreeToken. With that setting at 3 the count goes 0→1 (paid), 2,
			// 3, 4→0, so posts 1, 5, 9 are paid. Type 1 pays NumTokensForQuestFacebookPost every
			// time.
			FacebookWBCW.postSuccessfulAction +=delegate(bool first,string secondt) 
			{
				if (Popup.comp.facebookposttype==0)
				{
				// special Popup
				if (PlayerProgress.GetNumFaceBookPosts()==0)
				{
					PlayerProgress.GiveTokens(ConfigHandler.GetInt("NumTokensForFacebookPost"));
					PlayerProgress.SetNumNumFacebookPosts( PlayerProgress.GetNumFaceBookPosts()+1);
				}
				else
				{
				PlayerProgress.SetNumNumFacebookPosts( PlayerProgress.GetNumFaceBookPosts()+1);
								int bb=PlayerProgress.GetNumFaceBookPosts();
								int aa=ConfigHandler.GetInt("NumFaceBookPostsForFreeToken");
								if (bb>aa)
								{
									PlayerProgress.SetNumNumFacebookPosts(0);
								}
			}
				}
				if (Popup.comp.facebookposttype==1)
				{
					PlayerProgress.GiveTokens(ConfigHandler.GetInt("NumTokensForQuestFacebookPost"));
					
				}
				
				// The analytics event is logged after every successful post, whatever its type and
				// whether or not tokens were paid.
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POSTED_TO_FACEBOOK);
			};
	
			Popup.comp.twitterButton=NuiButton.Create("twitterButton",Example.comp.popupBlendRenderer,new Vector2(-230,40),"Button_Twitter_An.png","Button_Twitter_Ap.png",4);
			Popup.comp.twitterButton.parent=Popup.comp.popupContainer;
			Popup.comp.twitterButtonText=NuiText.Create("twitterButtonText",Example.comp.popupFontRenderer,new Vector2(20,-50),"",0.375f,fbcol,(float)layer-1);
			Popup.comp.twitterButtonText.parent=Popup.comp.twitterButton;
		
			Popup.comp.twitterButtonPicture=NuiPicture.Create("twitterButtonPicture",Example.comp.popupBlendRenderer,new Vector2(-20,-65),"Icon_Token_An.png",layer);
			Popup.comp.twitterButtonPicture.parent=Popup.comp.twitterButton;
		

			// Like the facebook handler, it hides its button first and chooses the text by
			// facebookposttype, which is also passed to PostTweet as its second argument. For type
			// 0 the text is the section message, a "\n\r" break, then the URL text. Any other type
			// leaves the text empty.
			Popup.comp.twitterButton.onTouchEnded += delegate (NuiButton a,CustomTouch b)
			{
				
				Popup.comp.twitterButton.hiddenRecursive=true;
	
				string aa="";
				if (Popup.comp.facebookposttype==0)
				{
				
					aa=TextHandler.GetString("PCthemedsectionTwitterMess");
			
					aa=aa+"\n\r"+TextHandler.GetString("PCtwitterURLMess");
					if (Example.GetLanguageEnum()==Example.lang.ENGLISH)
					{
						// Insert places the title in front of the first "xxxx", and Replace with
						// null then deletes every "xxxx". For example, "Play xxxx!" with title
						// "Cats" becomes "Play Catsxxxx!" and then "Play Cats!". The English
						// string must contain the marker, because IndexOf returns -1 otherwise and
						// Insert then throws ArgumentOutOfRangeException.
						aa=aa.Insert(aa.IndexOf("xxxx"),Titles.comp.puzzleTitle.label.text);
						aa=aa.Replace("xxxx",null);
						aa=aa+"\n\r";
					}
				}
				
				
				
				if (Popup.comp.facebookposttype==1)
				{
				
					aa=TextHandler.GetString("PCtwitterbeatenquestMess");
						string ss="PCstatuslevel"+((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1)+"Mess";
					// For type 1, other languages append a space, an opening quote and the status
					// name. English substitutes the status name for "xxxx" and then adds a closing
					// quote, a break, the URL text and a final break. No level number is added,
					// unlike the facebook text.
					if (Example.GetLanguageEnum()!=Example.lang.ENGLISH)
					{
						
						aa=aa+" '"+TextHandler.GetString(ss);
					
					}
					else
					{
						
						aa=aa.Insert(aa.IndexOf("xxxx"),TextHandler.GetString(ss));
						aa=aa.Replace("xxxx",null);
						aa=aa+"'\n\r"+TextHandler.GetString("PCtwitterURLMess")+"\n\r";
					}
				
				}
				
				Twitter.comp.PostTweet(aa, Popup.comp.facebookposttype);
		
		};
		
			// Title text at y 360 and size 0.85. It is created holding the pause message string.
			Popup.comp.popupTitle=NuiText.Create("popupTitle",Example.comp.popupFontRenderer,new Vector2(0,360),TextHandler.GetString("pauseMess"),0.85f,Color.white,5);
			Popup.comp.popupTitle.parent=Popup.comp.popupContainer;
		
			// ratethis app
			Popup.comp.ratethisappbackground=NuiPicture.Create("ratethisappbackground",Example.comp.popupBlendRenderer,new Vector2(0,0),"RateGame Panel.png",layer);
			// Rate-the-app panel. A logo child sits at y 270 on the trophy renderer at scale 1.15.
			// Two buttons sit 110 either side of centre and 140 down: the right one routes to
			// press 0 and the left one to press 1.
			Popup.comp.ratethisappbackground.parent=Popup.comp.popupContainer;
			Popup.comp.ratethisappduck=NuiPicture.Create("ratethisappduck",Example.comp.popupTrophyRenderer,new Vector2(0,270),"Logo Duck.png",layer);
			Popup.comp.ratethisappduck.parent=Popup.comp.ratethisappbackground;
			Popup.comp.ratethisappduck.scale=new Vector2(1.15f,1.15f);
			
			Popup.comp.thumbsup=NuiButton.Create("thumbsup",Example.comp.popupBlendRenderer,new Vector2(110,-140),"RateGame Button Rate.png","RateGame Button Rate.png","RateGame Button Rate.png",layer);
			Popup.comp.thumbsup.parent=Popup.comp.ratethisappbackground;
			Popup.comp.thumbsup.downColour = Color.grey;
			Popup.comp.thumbsup.onTouchEnded += delegate (NuiButton a,CustomTouch b){
				Popup.comp.processPopupButtonPress0();
			};
			Popup.comp.thumbsdown=NuiButton.Create("thumbsdown",Example.comp.popupBlendRenderer,new Vector2(-110,-140),"RateGame Button Close.png","RateGame Button Close.png","RateGame Button Close.png",layer);
			Popup.comp.thumbsdown.parent=Popup.comp.ratethisappbackground;
			Popup.comp.thumbsdown.downColour = Color.grey;
			Popup.comp.thumbsdown.onTouchEnded += delegate (NuiButton a,CustomTouch b){
				Popup.comp.processPopupButtonPress1();
			};

		
			// The close and back buttons sit at the two top corners (±295, 350). They hand off to
			// Popup.comp.processXButtonPress and processBackButtonPress, and presses 2 and 8
			// unhide the back button when they open the audio settings.
			Popup.comp.xButton=NuiButton.Create("popupxbutton",Example.comp.popupBlendRenderer,new Vector2(295,350),"Button_Close_An.png","Button_Close_Ap.png",4);
			Popup.comp.xButton.parent=Popup.comp.popupContainer;
			Popup.comp.xButton.onTouchEnded += delegate (NuiButton a,CustomTouch b){
				Popup.comp.processXButtonPress();
			};
			Popup.comp.backButton=NuiButton.Create("popupbackbutton",Example.comp.popupBlendRenderer,new Vector2(-295,350),"Button_Back_An.png","Button_Back_Ap.png",4);
			Popup.comp.backButton.parent=Popup.comp.popupContainer;
			Popup.comp.backButton.onTouchEnded += delegate (NuiButton a,CustomTouch b){
				Popup.comp.processBackButtonPress();
			};

		
		
		// special offer
			string[] specialfiles;
			// Frame order matters: index 0 is the coins panel, 1 the tokens panel and 2 the
			// combined panel. Any code that selects a frame on specialofferbackground must use
			// these indices.
			specialfiles=new string[3];
			specialfiles[0]="Offer PopUp Panel Coins.png";
			specialfiles[1]="Offer PopUp Panel Tokens.png";
			specialfiles[2]="Offer PopUp Panel TokensCoins.png";
			
			Popup.comp.specialofferbackground=NuiMultiPicture.Create("specialofferbackground",Example.comp.popupBlendRenderer,new Vector2(0,0),specialfiles,layer);
			Popup.comp.specialofferbackground.parent=Popup.comp.popupContainer;
		
			Popup.comp.specialofferlowerpanel=NuiButton.Create("specialofferlowerpanel",Example.comp.popupBlendRenderer,new Vector2(0,-200),"Offer PopUp Button Store.png","Offer PopUp Button Store.png","Offer PopUp Button Store.png",layer);
			Popup.comp.specialofferlowerpanel.parent=Popup.comp.specialofferbackground;
			Popup.comp.specialofferlowerpanel.downColour = Color.grey;
		
			// Runs press 0 first and only then unhides both halves of the main background. These
			// two lines therefore set the final visibility of those panels, whatever press 0 left.
			Popup.comp.specialofferlowerpanel.onTouchEnded += delegate (NuiButton a,CustomTouch b)
			{
				Popup.comp.processPopupButtonPress0();
				Popup.comp.popupbackground.hidden=false;
				Popup.comp.popupbackgroundbottom.hidden=false;
			};
		
		
		
			// The tag picture sits at the panel's lower right. Its "!!!" text is rotated -15
			// degrees, and both use the literal layer 5.
			Popup.comp.specialoffertag=NuiPicture.Create("specialoffertag",Example.comp.popupBlendRenderer,new Vector2(170,-80),"Offer PopUp Tag.png",5);
			Popup.comp.specialoffertag.parent=Popup.comp.specialofferbackground;
			Popup.comp.specialoffertagtext=NuiText.Create("specialoffertagtext",Example.comp.popupFontRenderer,new Vector2(10,42),"!!!",0.9f,Color.yellow,5);
			Popup.comp.specialoffertagtext.localRotation=-15;
			Popup.comp.specialoffertagtext.parent=Popup.comp.specialoffertag;
			
			// The offer's own close button does the same as the corner X and calls
			// processXButtonPress.
			Popup.comp.specialoffercloseButton=NuiButton.Create("specialoffercloseButton",Example.comp.popupBlendRenderer,new Vector2(172,202),"Offer PopUp Close.png","Offer PopUp Close.png","Offer PopUp Close.png",layer);
			Popup.comp.specialoffercloseButton.parent=Popup.comp.specialofferbackground;
			Popup.comp.specialoffercloseButton.downColour = Color.grey;
			Popup.comp.specialoffercloseButton.onTouchEnded += delegate (NuiButton a,CustomTouch b)
			{
			Popup.comp.processXButtonPress();
			};
		
		
		
		//store
			float aiy=150;
			
			// Store entry buttons: coins at x +144 routes to press 0, and tokens at x -144 to
			// press 1. Both sit 110 below centre and turn grey when pressed.
			Popup.comp.coinsButton=NuiButton.Create("coinsButton",Example.comp.popupBlendRenderer,new Vector2(144,-110),"Store Main Button Coins.png","Store Main Button Coins.png","Store Main Button Coins.png",4);
			Popup.comp.coinsButton.parent=Popup.comp.popupContainer;
			Popup.comp.tokensButton=NuiButton.Create("tokensButton",Example.comp.popupBlendRenderer,new Vector2(-144,-110),"Store Main Button Tokens.png","Store Main Button Tokens.png","Store Main Button Tokens.png",4);
			Popup.comp.tokensButton.parent=Popup.comp.popupContainer;
			Color theCol=Color.grey;
			Popup.comp.tokensButton.downColour=theCol;
			Popup.comp.coinsButton.downColour=theCol;

			Popup.comp.coinsButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2)
			{
				Popup.comp.processPopupButtonPress0();
			};
			Popup.comp.tokensButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2)
			{
				Popup.comp.processPopupButtonPress1();
			};

	// Offer bar at y 190, with side pictures 250 either side. The coins and tokens offer buttons
	// are both placed at the bar's centre, so they overlap unless one is hidden. Coins routes to
	// press 0 and tokens to press 1, and each has a rotated tag and a time text on layer 3.
	Popup.comp.storebanner=NuiPicture.Create("storebanner",Example.comp.popupBlendRenderer,new Vector2( 0,190),"Offer Bar Panel.png",4);
	Popup.comp.storebanner.parent=Popup.comp.popupContainer;
	Popup.comp.storebannergirl=NuiPicture.Create("storebannergirl",Example.comp.popupBlendRenderer,new Vector2(-250,0),"Offer Bar Girlx4.png",4);
	Popup.comp.storebannergirl.parent=Popup.comp.storebanner;
	Popup.comp.storebannerboy=NuiPicture.Create("storebannerboy",Example.comp.popupBlendRenderer,new Vector2(250,0),"Offer Bar Boyx4.png",4);
	Popup.comp.storebannerboy.parent=Popup.comp.storebanner;
	Popup.comp.offerbarcoinsButton=NuiButton.Create("offerbarcoinsButton",Example.comp.popupBlendRenderer,new Vector2( 0,0),"Offer Bar Button Coins.png","Offer Bar Button Coins.png","Offer Bar Button Coins.png",4);
	Popup.comp.offerbarcoinsButton.parent=Popup.comp.storebanner;
	Popup.comp.offerbarcoinsButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2)
			{
				Popup.comp.processPopupButtonPress0();
			};
	Popup.comp.offerbarcoinsTag=NuiPicture.Create("offerbarcoinsTag",Example.comp.popupBlendRenderer,new Vector2(34,-8),"Offer Bar Tag.png",4);
	Popup.comp.offerbarcoinsTag.parent=Popup.comp.offerbarcoinsButton;
	Popup.comp.offerbarcoinsTagtext=NuiText.Create("offerbarcoinsTagtext",Example.comp.trophyFontRenderer,new Vector2(4,18),"!!!",0.325f,Color.yellow,(float)4-1);
	Popup.comp.offerbarcoinsTagtext.localRotation=-15;
	Popup.comp.offerbarcoinsTagtext.parent=Popup.comp.offerbarcoinsTag;
	Popup.comp.offerbarcoinstimetext=NuiText.Create("offerbarcoinstimetext",Example.comp.trophyFontRenderer,new Vector2(0,-23),"12:23:45",0.345f,Color.white,(float)4-1);
	Popup.comp.offerbarcoinstimetext.parent=Popup.comp.offerbarcoinsButton;
	Popup.comp.offerbartokensButton=NuiButton.Create("offerbartokensButton",Example.comp.popupBlendRenderer,new Vector2( 0,0),"Offer Bar Button Tokens.png","Offer Bar Button Tokens.png","Offer Bar Button Tokens.png",4);
	Popup.comp.offerbartokensButton.parent=Popup.comp.storebanner;
	Popup.comp.offerbartokensButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2)
			{
				Popup.comp.processPopupButtonPress1();
			};
	Popup.comp.offerbartokensTag=NuiPicture.Create("offerbartokensTag",Example.comp.popupBlendRenderer,new Vector2(34,-8),"Offer Bar Tag.png",4);
	Popup.comp.offerbartokensTag.parent=Popup.comp.offerbartokensButton;
	Popup.comp.offerbartokensTagtext=NuiText.Create("offerbartokensTagtext",Example.comp.trophyFontRenderer,new Vector2(4,18),"!!!",0.325f,Color.yellow,(float)4-1);
	Popup.comp.offerbartokensTagtext.localRotation=-15;
	Popup.comp.offerbartokensTagtext.parent=Popup.comp.offerbartokensTag;
	Popup.comp.offerbartokenstimetext=NuiText.Create("offerbartokenstimetext",Example.comp.trophyFontRenderer,new Vector2(0,-23),"12:23:45",0.345f,Color.white,(float)4-1);
	Popup.comp.offerbartokenstimetext.parent=Popup.comp.offerbartokensButton;

			// fontX is reused at 0.75 for the two store-entry captions. They sit 230 above their
			// buttons, wrap at 500 and draw on layer 3.
			fontX=0.75f;
			Popup.comp.coinsbuttonLabel=NuiFlowingText.Create("coinsbuttonLabel",Example.comp.trophyFontRenderer,new Vector2(0,230),500,"",fontX,popupTextColor1,(float)layerS-1);
			Popup.comp.coinsbuttonLabel.parent=Popup.comp.coinsButton;
			Popup.comp.tokensbuttonLabel=NuiFlowingText.Create("tokensbuttonLabel",Example.comp.trophyFontRenderer,new Vector2(0,230),500,"",fontX,popupTextColor1,(float)layerS-1);
			Popup.comp.tokensbuttonLabel.parent=Popup.comp.tokensButton;
			
			// back buttons - Tomap, Tohome
			
			Popup.comp.popupBackTomap=NuiButton.Create("popupBackTomap",Example.comp.popupBlendRenderer,new Vector2(-144,aiy-312),"Button_Menu_Bn.png","Button_Menu_Bn.png","Button_Menu_Bn.png",4);
			// The back-to-map button (x -144) and the home button (x +144) share the menu button
			// colours, grey when locked, and are squashed to 87.5% height.
			Popup.comp.popupBackTomap.upColour=Grid.popupbuttoncolup;
			Popup.comp.popupBackTomap.downColour=Grid.popupbuttoncoldown;
			Popup.comp.popupBackTomap.lockedColour = Color.grey;
			Popup.comp.popupBackTomap.parent=Popup.comp.popupContainer;
			Popup.comp.popupBackTomap.scale = new Vector2(0.98f,0.875f);
			
			
			// Caption size and y offset for back-to-map depend on language. The default is 0.5 at
			// y 44, French 0.7 at 32, German 0.4 at 24, Portuguese 0.45 at 38 and Russian 0.7 at
			// 32. The caption wraps at width 120 and is offset 44 to the left.
			fontsize=0.5f;
			float fontyplus=44;
			if (Example.GetLanguageEnum()==Example.lang.FRENCH)
			{
				fontyplus=32;
				fontsize=0.7f;
			}
			if (Example.GetLanguageEnum()==Example.lang.GERMAN)
			{
				fontsize=0.4f;
				fontyplus=24;
			}
			if (Example.GetLanguageEnum()==Example.lang.PORTUGUESE)
			{
				fontyplus=38;
				fontsize=0.45f;
			}
			
			
			if (Example.GetLanguageEnum()==Example.lang.RUSSIAN)
			{
				fontyplus=32;
				fontsize=0.7f;
			}
			
			Popup.comp.popupBackTomaptext=NuiFlowingText.Create("popupBackTomaptext",Example.comp.popupFontRenderer,new Vector2(-44,fontyplus),120,TextHandler.GetString("puzzlemapMess"),fontsize,popupTextColor1,3f);
			Popup.comp.popupBackTomaptext.parent=Popup.comp.popupBackTomap;
			Popup.comp.popupBackTomaptext.lineSpacingScale=0.8f;
			
			// Leaves the popup straight away instead of pushing a menu. It sets restartTimerFlag
			// and DISMISS_POPUP, then saves progress for the current puzzle, validGrids[0].
			Popup.comp.popupBackTomap.onTouchEnded += delegate (NuiButton a2, CustomTouch b2)
			{
				Sfx.instance.Play("select");
				Popup.comp.restartTimerFlag=true;
				Popup.comp.popupStatus=Popup.popupstatus.DISMISS_POPUP;
				PlayerProgress.UpDateSaveForThisPuzzle(Grid.comp.validGrids[0]);
				// The tutorial counts as complete when the current grid index equals
				// firstpuzzleY*20+firstpuzzleX in pack 0. With x 3 and y 2 that index is 43, so
				// grid indices here are row-major with 20 per row.
				if (Grid.comp.validGrids[0]==(PlayerProgress.firstpuzzleY*20+PlayerProgress.firstpuzzleX) && FrontEnd.comp.whichpuzzlepack==0)
				{
					PlayerProgress.SetTutorialPuzzleComplete();
					
				}
				// Every exit through this button sets the HUD aim to 1 and clears tutorial mode,
				// whichever branch follows.
				Info.comp.tophudonoffaim=1;
				Grid.comp.doingTutorial=0;

				// The gacha branch comes first: it hides the puzzle duck and the reveal button,
				// then calls PictureCrossArcadeButtonPressed(0). Otherwise the map opens only when
				// viewModeAim is 0 and the first puzzle is beaten. If neither holds, the dismissal
				// above is the only effect.
				if (FrontEnd.comp.gachaButtonPressed==1)
				{
					Grid.comp.PuzzleDuck.hidden=true;
					Info.comp.RevealButton.hiddenRecursive=true;
					FrontEnd.comp.PictureCrossArcadeButtonPressed(0);
				}
				else if(Grid.comp.viewModeAim==0 && PlayerProgress.HasPlayerBeatenFirstPuzzle())
				{
					FrontEnd.comp.tutorialButtonPressed=0;
					Grid.comp.SetMapMode();
				}

			};






			// The home button calls processPopupButtonPress3 in this class. What it does therefore
			// follows the current popupID exactly as for the fourth menu button: main menu return
			// on pause, pack 3 in stores, stats in the profile.
			Popup.comp.popupBackTohome=NuiButton.Create("popupBackTohome",Example.comp.popupBlendRenderer,new Vector2(144,aiy-312),"Button_Menu_Bn.png","Button_Menu_Bn.png","Button_Menu_Bn.png",4);
			Popup.comp.popupBackTohome.upColour=Grid.popupbuttoncolup;
			Popup.comp.popupBackTohome.downColour=Grid.popupbuttoncoldown;
			Popup.comp.popupBackTohome.lockedColour = Color.grey;
			Popup.comp.popupBackTohome.parent=Popup.comp.popupContainer;
			Popup.comp.popupBackTohome.scale = new Vector2(0.98f,0.875f);
			Popup.comp.popupBackTohome.onTouchEnded += delegate (NuiButton a2, CustomTouch b2)
			{
					processPopupButtonPress3();
			};
			// The home caption is 0.5 at y 44, except in German, where it is 0.475 at y 28.
			fontsize=0.5f;
			fontyplus=44;
			if (Example.GetLanguageEnum()==Example.lang.GERMAN)
			{
				fontsize=0.475f;
				fontyplus=28;
			}


			Popup.comp.popupBackTohometext=NuiFlowingText.Create("popupBackTohometext",Example.comp.popupFontRenderer,new Vector2(-44,fontyplus),120,TextHandler.GetString("MainMenuMess"),fontsize,popupTextColor1,3f);
			Popup.comp.popupBackTohometext.parent=Popup.comp.popupBackTohome;
			Popup.comp.popupBackTohometext.lineSpacingScale=0.8f;
		
			//	five buttons
		
		for (int aaa=0;aaa<5;aaa++)
		{
			// Five stacked menu buttons at x 0, from y 150 down to -250, 100 apart. All share the
			// name "popupbutton", so they are told apart only by their index in popupButton.
			Popup.comp.popupButton[aaa]=NuiButton.Create("popupbutton",Example.comp.popupBlendRenderer,new Vector2(0,aiy-aaa*100),"Button_Menu_An.png","Button_Menu_An.png","Button_Menu_An.png",4);
			Popup.comp.popupButton[aaa].upColour=Grid.popupbuttoncolup;
			Popup.comp.popupButton[aaa].downColour=Grid.popupbuttoncoldown;
			Popup.comp.popupButton[aaa].lockedColour = Color.grey;
			Popup.comp.popupButton[aaa].parent=Popup.comp.popupContainer;
		}
			// Button i routes to press i. Presses 0 and 1 are methods of Popup.comp, and presses 2
			// to 4 are the methods in this class.
			Popup.comp.popupButton[0].onTouchEnded += delegate (NuiButton a, CustomTouch b){
			Popup.comp.processPopupButtonPress0();
		};
		
			Popup.comp.popupButton[1].onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processPopupButtonPress1();
		};
		Popup.comp.popupButton[2].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress2();
		};
		Popup.comp.popupButton[3].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress3();
		};
		Popup.comp.popupButton[4].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress4();
		};
		
		
		// Buttons 5 (x +175) and 6 (x -175) sit at y -150 with the C texture and no locked colour.
		// They route to presses 5 and 6 here.
		Popup.comp.popupButton[5]=NuiButton.Create("popupbutton",Example.comp.popupBlendRenderer,new Vector2(175,aiy-300),"Button_Menu_Cn.png","Button_Menu_Cn.png",4);
		Popup.comp.popupButton[5].upColour=Grid.popupbuttoncolup;
		Popup.comp.popupButton[5].downColour=Grid.popupbuttoncoldown;
		Popup.comp.popupButton[5].parent=Popup.comp.popupContainer;
		Popup.comp.popupButton[5].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress5();
		};

		Popup.comp.popupButton[6]=NuiButton.Create("popupbutton",Example.comp.popupBlendRenderer,new Vector2(-175,aiy-300),"Button_Menu_Cn.png","Button_Menu_Cn.png",4);
		Popup.comp.popupButton[6].upColour=Grid.popupbuttoncolup;
		Popup.comp.popupButton[6].downColour=Grid.popupbuttoncoldown;
		Popup.comp.popupButton[6].parent=Popup.comp.popupContainer;
		Popup.comp.popupButton[6].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress6();
		};

		// Button 7 sits at (-30, -287) and is narrowed to 70% width. Buttons 8 and 9 sit at x -175
		// and +175, y -166. All three route to the matching press method in this class.
		Popup.comp.popupButton[7]=NuiButton.Create("popupbutton",Example.comp.popupBlendRenderer,new Vector2(-30,aiy-437),"Button_Menu_Cn.png","Button_Menu_Cn.png",4);
		Popup.comp.popupButton[7].upColour=Grid.popupbuttoncolup;
		Popup.comp.popupButton[7].downColour=Grid.popupbuttoncoldown;
		Popup.comp.popupButton[7].parent=Popup.comp.popupContainer;
		Popup.comp.popupButton[7].scale = new Vector2(0.7f,1);
		Popup.comp.popupButton[7].onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				processPopupButtonPress7();
		};
		Popup.comp.popupButton[8]=NuiButton.Create("popupbutton",Example.comp.popupBlendRenderer,new Vector2(-175,aiy-316),"Button_Menu_Cn.png","Button_Menu_Cn.png",4);
		Popup.comp.popupButton[8].upColour=Grid.popupbuttoncolup;
		Popup.comp.popupButton[8].downColour=Grid.popupbuttoncoldown;
		Popup.comp.popupButton[8].parent=Popup.comp.popupContainer;
		Popup.comp.popupButton[8].onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				processPopupButtonPress8();
		};
		Popup.comp.popupButton[9]=NuiButton.Create("popupbutton",Example.comp.popupBlendRenderer,new Vector2(175,aiy-316),"Button_Menu_Cn.png","Button_Menu_Cn.png",4);
		Popup.comp.popupButton[9].upColour=Grid.popupbuttoncolup;
		Popup.comp.popupButton[9].downColour=Grid.popupbuttoncoldown;
		Popup.comp.popupButton[9].parent=Popup.comp.popupContainer;
		Popup.comp.popupButton[9].onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				processPopupButtonPress9();
		};
		
		// Each of buttons 0 to 4 gets an empty main label of size 0.75, 40 above its centre,
		// wrapping at 500. fontyplus is reset to 0 on every pass, so the offset is always 40.
		for (int aaa=0;aaa<5;aaa++)
		{
			fontyplus=0;
			fontsize=0.75f;
			Popup.comp.popupLabel[aaa]=NuiFlowingText.Create("popuplabel",Example.comp.popupFontRenderer,new Vector2(0,fontyplus+40),500,"",fontsize,popupTextColor1,3f);
			Popup.comp.popupLabel[aaa].parent=Popup.comp.popupButton[aaa];
		}
		
		// Buttons 0 to 8 each get a second, empty white label of size 0.4 at their centre. This
		// loop reads popupButton[5] to [8], so it must stay after those buttons are created.
		for (int zzz=0;zzz<9;zzz++)
		{
			fontyplus=0;
			fontsize=0.4f;
			Popup.comp.popupLabel2[zzz]=NuiFlowingText.Create("popuplabel2",Example.comp.popupFontRenderer,new Vector2(0,fontyplus),500,"",fontsize,Color.white,3f);
			Popup.comp.popupLabel2[zzz].parent=Popup.comp.popupButton[zzz];
		}
		
		fontyplus=0;
		fontsize=0.75f;
		// Labels 5 to 9 carry fixed strings and narrower wrap widths: 240, 240, 150, 200 and 200.
		// Label 7 is created with the main-menu string and then given the free-tokens string at
		// once, so only the second string remains.
		Popup.comp.popupLabel[5]=NuiFlowingText.Create("popuplabel",Example.comp.popupFontRenderer,new Vector2(0,fontyplus+40),240,TextHandler.GetString("moreMess"),fontsize,popupTextColor1,3f);
		Popup.comp.popupLabel[5].parent=Popup.comp.popupButton[5];
		fontyplus=0;
		fontsize=0.45f;
		Popup.comp.popupLabel[6]=NuiFlowingText.Create("popuplabel",Example.comp.popupFontRenderer,new Vector2(0,fontyplus+40),240,TextHandler.GetString("mainmenuMess"),fontsize,popupTextColor1,3f);
		Popup.comp.popupLabel[6].parent=Popup.comp.popupButton[6];
		Popup.comp.popupLabel[6].lineSpacingScale=0.85f;
		
				
		fontyplus=0;
		fontsize=0.45f;
		Popup.comp.popupLabel[7]=NuiFlowingText.Create("popuplabel",Example.comp.popupFontRenderer,new Vector2(0,fontyplus+40),150,TextHandler.GetString("mainmenuMess"),fontsize,popupTextColor1,3f);
		Popup.comp.popupLabel[7].parent=Popup.comp.popupButton[7];
		Popup.comp.popupLabel[7].lineSpacingScale=0.85f;
		Popup.comp.popupLabel[7].text=TextHandler.GetString("freetokensFlurryMess");
		fontyplus=0;
		fontsize=0.75f;
		Popup.comp.popupLabel[8]=NuiFlowingText.Create("popuplabel",Example.comp.popupFontRenderer,new Vector2(0,fontyplus+40),200,TextHandler.GetString("settingsMess"),fontsize,popupTextColor1,3f);
		Popup.comp.popupLabel[8].parent=Popup.comp.popupButton[8];
		fontyplus=0;
		fontsize=0.6f;
		Popup.comp.popupLabel[9]=NuiFlowingText.Create("popuplabel",Example.comp.popupFontRenderer,new Vector2(0,fontyplus+30),200,TextHandler.GetString("mainmenuMess"),fontsize,popupTextColor1,3f);
		Popup.comp.popupLabel[9].parent=Popup.comp.popupButton[9];
		Popup.comp.popupLabel[9].lineSpacingScale=0.8f;
	
	
		//menu pictures
		Popup.comp.PauseIconStore=NuiPicture.Create("PauseIconStore",Example.comp.popupBlendRenderer,new Vector2(225,150),"Button_Shop_An.png",3);
		Popup.comp.PauseIconStore.parent=Popup.comp.popupContainer;
		
		Popup.comp.PauseIconProgress=NuiPicture.Create("PauseIconProgress",Example.comp.popupBlendRenderer,new Vector2(225,150),"Icon_MenuProgress_An.png",3);
		Popup.comp.PauseIconProgress.parent=Popup.comp.popupContainer;
		
		Popup.comp.PauseIconSettings=NuiPicture.Create("PauseIconSettings",Example.comp.popupBlendRenderer,new Vector2(225,150),"Icon_MenuSettings_An.png",3);
		Popup.comp.PauseIconSettings.parent=Popup.comp.popupContainer;
		
		Popup.comp.PauseIconMainMenu=NuiPicture.Create("PauseIconMainMenu",Example.comp.popupBlendRenderer,new Vector2(225,150),"Icon_MenuStart_An.png",3);
		Popup.comp.PauseIconMainMenu.parent=Popup.comp.popupContainer;
		
		Popup.comp.PauseIconMap=NuiPicture.Create("PauseIconMap",Example.comp.popupBlendRenderer,new Vector2(0-60,150),"Icon_MenuMap An.png",3);
		Popup.comp.PauseIconMap.parent=Popup.comp.popupContainer;
		
		//iOS game center achievements
		
		Popup.comp.iosAchievement=NuiButton.Create("iosachievement",Example.comp.popupBlendRenderer,new Vector2(0,-288),"Button_GameCircle_An.png","Button_GameCircle_Ap.png",4);
		Popup.comp.iosAchievement.parent=Popup.comp.popupContainer;
		Popup.comp.iosAchievement.onTouchEnded += delegate (NuiButton a,CustomTouch b) {
					SocialGamingManager.system.ShowAchievements();
	};
		
		
		//trophy box
		Color trophyCol=Color.white;
		// trophyCol is an opaque colour with no green, made by replacing the channels of white. It
		// tints the chest picture.
		trophyCol.r=0.29803923f;
		trophyCol.g=0.0f;
		trophyCol.b=0.7607843f;
		trophyCol.a=1.0f;
		
		
		// Two-frame chest picture: frames 0 and 1 are the two chest images, in this order.
		string[] trophyboxfiles;
		trophyboxfiles=new string[2];
		trophyboxfiles[0]="TreasureChest_Ac.png";
		trophyboxfiles[1]="TreasureChest_Ao.png";
		
		Popup.comp.TreasureChestPicture=NuiMultiPicture.Create("TreasureChestPicture",Example.comp.popupBlendRenderer,new Vector2(0,0),trophyboxfiles,layer);
		Popup.comp.TreasureChestPicture.parent=Popup.comp.popupContainer;
		Popup.comp.TreasureChestPicture.colour = trophyCol;
		
		// The reward bubble sits up and to the left of the chest and is its child. It holds an
		// amount text starting at "75" and a unit text starting at "Coins".
		Popup.comp.TreasureBoxBubble=NuiPicture.Create("TreasureBoxBubble",Example.comp.popupBlendRenderer,new Vector2(0-160,70),"SectionRewardBubble.png",layer);
		Popup.comp.TreasureBoxBubble.parent=Popup.comp.TreasureChestPicture;

		Popup.comp.TreasureBoxBubbleText1=NuiText.Create("TreasureBoxBubbleText1",Example.comp.popupFontRenderer,new Vector2(0,70),"75",0.95f,Color.yellow,layer);
		Popup.comp.TreasureBoxBubbleText1.parent=Popup.comp.TreasureBoxBubble;

		Popup.comp.TreasureBoxBubbleText2=NuiText.Create("TreasureBoxBubbleText2",Example.comp.popupFontRenderer,new Vector2(0,0-6),"Coins",0.45f,Color.yellow,layer);
		Popup.comp.TreasureBoxBubbleText2.parent=Popup.comp.TreasureBoxBubble;
	
	// Watch-ad bar 150 below the chest and widened 2%. Its right-hand button calls
	// WatchARewardScreenRewardedAd, and its left-hand text wraps at width 360.
	Popup.comp.rewardwatchAdBarPicture=NuiPicture.Create("rewardwatchAdBarPicture",Example.comp.popupBlendRenderer,new Vector2(0,-150),"SectionWatchAdBar.png",layer);
	Popup.comp.rewardwatchAdBarPicture.parent=Popup.comp.TreasureChestPicture;
	Popup.comp.rewardwatchAdBarPicture.scale=new Vector2(1.02f,1f);
	
	Popup.comp.rewardwatchadvertButton=NuiButton.Create("rewardwatchadvertButton",Example.comp.popupBlendRenderer,new Vector2(170,0),"SectionWatchAdButton_n.png","SectionWatchAdButton_p.png",layer);
	Popup.comp.rewardwatchadvertButton.parent=Popup.comp.rewardwatchAdBarPicture;
	
	
	Popup.comp.rewardwatchadvertButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				WatchARewardScreenRewardedAd();
			};

	Popup.comp.rewardwatchadvertText=NuiFlowingText.Create("rewardwatchadvertText",Example.comp.popupFontRenderer,new Vector2(0-86,54),360,"",0.425f,Color.yellow,layer);
	Popup.comp.rewardwatchadvertText.lineSpacingScale=0.8f;
	Popup.comp.rewardwatchadvertText.parent=Popup.comp.rewardwatchAdBarPicture;
	
	// These assignments run after creation and replace the colours passed to Create, which were
	// yellow for the texts. All the chest reward widgets therefore end up green.
	Popup.comp.TreasureBoxBubble.colour=Color.green;
	Popup.comp.rewardwatchadvertButton.upColour=Color.green;
	Popup.comp.rewardwatchadvertButton.downColour=Color.green;
	Popup.comp.rewardwatchadvertText.colour=Color.green;
	Popup.comp.TreasureBoxBubbleText1.colour=Color.green;
	Popup.comp.TreasureBoxBubbleText2.colour=Color.green;
	
		
		
		// store boxes
		Color storecol=Color.white;
		// The chained assignment sets r, g and b to 0.9 and keeps alpha at 1. The result is the
		// pressed colour of every store pack button.
		storecol.r=storecol.g=storecol.b=0.9f;
		
			// Four store box containers. Each one holds a coin-pack button and a token-pack button
			// at the same spot, plus a shared title, strikethroughs, price lines and buy label, so
			// one layout serves both stores. Their start position (-140, -240) is overwritten
			// below.
			for (int aaa=0;aaa<4;aaa++)
			{
				Popup.comp.storeboxbuttoncontainer[aaa]=NuiContainer.Create("storeboxbuttoncontainer"+aaa,new Vector2(-140,-240));
			}


		
			// Coin packs 0 to 3 and token packs 0 to 3 are matched to boxes by index. Packs 2 and
			// 3 use the same texture within each store.
			Popup.comp.coinstoreboxButton[0]=NuiButton.Create("storeboxButton0",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Coins Mega Pack.png","Store Coins Mega Pack.png","Store Coins Mega Pack.png",layer);
			Popup.comp.coinstoreboxButton[1]=NuiButton.Create("storeboxButton1",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Coins Super Pack.png","Store Coins Super Pack.png","Store Coins Super Pack.png",layer);
			Popup.comp.coinstoreboxButton[2]=NuiButton.Create("storeboxButton2",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Coins Starter Pack.png","Store Coins Starter Pack.png","Store Coins Starter Pack.png",layer);
			Popup.comp.coinstoreboxButton[3]=NuiButton.Create("storeboxButton3",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Coins Starter Pack.png","Store Coins Starter Pack.png","Store Coins Starter Pack.png",layer);
			Popup.comp.tokenstoreboxButton[0]=NuiButton.Create("storeboxButton0",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Tokens Mega Pack.png","Store Tokens Mega Pack.png","Store Tokens Mega Pack.png",layer);
			Popup.comp.tokenstoreboxButton[1]=NuiButton.Create("storeboxButton1",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Tokens Super Pack.png","Store Tokens Super Pack.png","Store Tokens Super Pack.png",layer);
			Popup.comp.tokenstoreboxButton[2]=NuiButton.Create("storeboxButton2",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Tokens Booster Pack.png","Store Tokens Booster Pack.png","Store Tokens Booster Pack.png",layer);
			Popup.comp.tokenstoreboxButton[3]=NuiButton.Create("storeboxButton3",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Tokens Booster Pack.png","Store Tokens Booster Pack.png","Store Tokens Booster Pack.png",layer);

			for (int aaa=0;aaa<4;aaa++)
			{
				Popup.comp.storeboxbuttoncontainer[aaa].parent=Popup.comp.popupContainer;
				Popup.comp.tokenstoreboxButton[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				Popup.comp.tokenstoreboxButton[aaa].downColour = storecol;
				Popup.comp.tokenstoreboxButton[aaa].lockedColour = Color.gray;
				Popup.comp.coinstoreboxButton[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				Popup.comp.coinstoreboxButton[aaa].downColour = storecol;
				Popup.comp.coinstoreboxButton[aaa].lockedColour = Color.gray;
				Popup.comp.storeboxtitleText[aaa]=NuiFlowingText.Create("storeboxtitleText"+aaa,Example.comp.popupFontRenderer,new Vector2(0,118),286,"",0.325f,Color.white,3);
				Popup.comp.storeboxtitleText[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				Popup.comp.storeboxtitleText[aaa].lineSpacingScale=0.8f;
				
				// Spanish, Portuguese and Russian titles are rescaled to (0.325, 0.35): the same
				// width as the font size but slightly taller.
				if (Example.GetLanguageEnum()==Example.lang.SPANISH || Example.GetLanguageEnum()==Example.lang.PORTUGUESE || Example.GetLanguageEnum()==Example.lang.RUSSIAN)
					Popup.comp.storeboxtitleText[aaa].scale=new Vector2(0.325f,0.35f);

				// Each box gets two strikethrough images on layer 2. The thin one sits at (-66,
				// 62), scale 3.5×1, turned 6 degrees; the thicker one at (0, 68), scale 4×2,
				// turned 5 degrees. They sit near the two price lines at y 76 and 92.
				Popup.comp.strikethrough[aaa]=NuiPicture.Create("strikethrough"+aaa,Example.comp.popupBlendRenderer,new Vector2(-66,62),"strikethrough.png",2);
				Popup.comp.strikethrough[aaa].colour=Color.white;
				Popup.comp.strikethrough[aaa].scale=new Vector2(3.5f,1);
				Popup.comp.strikethrough[aaa].localRotation=6;
				Popup.comp.strikethrough[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				
				
				Popup.comp.strikethrough2[aaa]=NuiPicture.Create("strikethrough2"+aaa,Example.comp.popupBlendRenderer,new Vector2(0,68),"strikethrough.png",2);
				Popup.comp.strikethrough2[aaa].colour=Color.white;
				Popup.comp.strikethrough2[aaa].scale=new Vector2(4,2);
				Popup.comp.strikethrough2[aaa].localRotation=5;
				Popup.comp.strikethrough2[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				
				Popup.comp.storeboxline1Text[aaa]=NuiFlowingText.Create("storeboxline1Text"+aaa,Example.comp.popupFontRenderer,new Vector2(-66,76),300,"",0.3f,Color.white,3);
				Popup.comp.storeboxline1Text[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				Popup.comp.storeboxline2Text[aaa]=NuiFlowingText.Create("storeboxline2Text"+aaa,Example.comp.popupFontRenderer,new Vector2(0,92),300,"",0.5f,Color.white,3);
				Popup.comp.storeboxline2Text[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
				
			}
		

			// Boxes route to press 0 to 3 by index. Presses 2 and 3 call purchasingTokens or
			// purchasingCoins with that index when popupID is STORE_TOKENS or STORE_COINS.
			Popup.comp.tokenstoreboxButton[0].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				Popup.comp.processPopupButtonPress0();
			};
		
			Popup.comp.tokenstoreboxButton[1].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				Popup.comp.processPopupButtonPress1();
			};
		
			Popup.comp.tokenstoreboxButton[2].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress2();
			};
			Popup.comp.coinstoreboxButton[0].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				Popup.comp.processPopupButtonPress0();
			};
		
			Popup.comp.coinstoreboxButton[1].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				Popup.comp.processPopupButtonPress1();
			};
		
			Popup.comp.coinstoreboxButton[2].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress2();
			};
		
			Popup.comp.coinstoreboxButton[3].onTouchEnded += delegate (NuiButton a, CustomTouch b){
				processPopupButtonPress3();
			};
		
		
		
			// Final 2×2 grid with columns at x ±146 and rows at y 140 and -110. Box 0 is top left,
			// 1 top right, 2 bottom left and 3 bottom right.
			Popup.comp.storeboxbuttoncontainer[0].localPositionX=0-146;
			Popup.comp.storeboxbuttoncontainer[0].localPositionY=140;
			Popup.comp.storeboxbuttoncontainer[1].localPositionX=146;
			Popup.comp.storeboxbuttoncontainer[1].localPositionY=140;

			Popup.comp.storeboxbuttoncontainer[2].localPositionX=0-146;
			Popup.comp.storeboxbuttoncontainer[2].localPositionY=0-110;

			Popup.comp.storeboxbuttoncontainer[3].localPositionX=146;
			Popup.comp.storeboxbuttoncontainer[3].localPositionY=0-110;

		// watch advert for coins
		Popup.comp.watchadvertcoinsContainer=NuiContainer.Create("watchadvertcoinsContainer",new Vector2(0,0-44));
		// Watch-ad-for-coins slot at y -44. A filler picture and the button both sit at the
		// container's origin, so the filler remains if the button is hidden. The button calls
		// press 5, which treats it as coins because popupID is STORE_COINS.
		Popup.comp.watchadvertcoinsContainer.parent=Popup.comp.popupContainer;

		
		Popup.comp.watchadvertcoinsNotThere=NuiPicture.Create("watchadvertcoinsNotThere",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Filler Long.png",layer);
		Popup.comp.watchadvertcoinsNotThere.parent=Popup.comp.watchadvertcoinsContainer;
		Popup.comp.watchadvertcoinsButton=NuiButton.Create("watchadvertcoinsButton",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Coins Button Watch Advert.png","Store Coins Button Watch Advert.png","Store Coins Button Watch Advert.png",layer);
		Popup.comp.watchadvertcoinsButton.parent=Popup.comp.watchadvertcoinsContainer;
		
		Popup.comp.watchadvertcoinsButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				processPopupButtonPress5();
			};
		
		Popup.comp.watchadvertcoinsText=NuiText.Create("watchadvertcoinsText",Example.comp.popupFontRenderer,new Vector2(0,-12),"",0.5f,Color.white,layer);
		Popup.comp.watchadvertcoinsText.parent=Popup.comp.watchadvertcoinsButton;
		Popup.comp.watchadvertcoinsplusone=NuiFlowingText.Create("watchadvertcoinsplusone",Example.comp.popupFontRenderer,new Vector2(44,44),260,"+250",0.6f,Color.white,layer);
		Popup.comp.watchadvertcoinsplusone.parent=Popup.comp.watchadvertcoinsButton;
	
		// Free-tokens slot at (-146, -288) with its own filler. Its button calls press 6, which in
		// the token store opens the "offerwall" placement when it is available.
		Popup.comp.freetokensContainer=NuiContainer.Create("freetokensContainer",new Vector2(0-146,-288));
		Popup.comp.freetokensContainer.parent=Popup.comp.popupContainer;
		Popup.comp.freetokensNotThere=NuiPicture.Create("freetokensNotThere",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Filler.png",layer);
		Popup.comp.freetokensNotThere.parent=Popup.comp.freetokensContainer;
		Popup.comp.freetokensButton=NuiButton.Create("freetokensButton",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Tokens Button Offer Wall.png","Store Tokens Button Offer Wall.png","Store Tokens Button Offer Wall.png",layer);
		Popup.comp.freetokensButton.parent=Popup.comp.freetokensContainer;
		Popup.comp.freetokensButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				processPopupButtonPress6();
			};

		Popup.comp.freetokensText=NuiText.Create("freetokensText",Example.comp.popupFontRenderer,new Vector2(0,-12),"",0.5f,Color.white,layer);
		Popup.comp.freetokensText.parent=Popup.comp.freetokensButton;




		//watch an advert for tokens
		Popup.comp.watchadvertContainer=NuiContainer.Create("watchadvertContainer",new Vector2(146,0-45));
		// Watch-ad-for-tokens slot at (146, -45), also routed to press 5. Press 5 tells it apart
		// from the coins slot only through popupID.
		Popup.comp.watchadvertContainer.parent=Popup.comp.popupContainer;


		
		Popup.comp.watchadvertNotThere=NuiPicture.Create("watchadvertNotThere",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Filler.png",layer);
		Popup.comp.watchadvertNotThere.parent=Popup.comp.watchadvertContainer;
		Popup.comp.watchadvertButton=NuiButton.Create("watchadvertButton",Example.comp.popupBlendRenderer,new Vector2(0,0),"Store Tokens Button Watch Advert.png","Store Tokens Button Watch Advert.png","Store Tokens Button Watch Advert.png",layer);
		Popup.comp.watchadvertButton.parent=Popup.comp.watchadvertContainer;
		
		Popup.comp.watchadvertButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
				processPopupButtonPress5();
			};
		
		Popup.comp.watchadvertText=NuiFlowingText.Create("watchadvertText",Example.comp.popupFontRenderer,new Vector2(0,-18),260,"",0.4f,Color.white,layer);
		Popup.comp.watchadvertText.lineSpacingScale=0.8f;
		Popup.comp.watchadvertText.parent=Popup.comp.watchadvertButton;
		Popup.comp.watchadvertplusone=NuiFlowingText.Create("watchadvertplusone",Example.comp.popupFontRenderer,new Vector2(40,50),260,"+1",0.8f,Color.white,layer);
		Popup.comp.watchadvertplusone.parent=Popup.comp.watchadvertButton;

		Popup.comp.watchadvertButton.downColour=Color.grey;

		Popup.comp.freetokensButton.downColour=Color.grey;
		// Both label columns use the same two frames: 0 is the best-value badge and 1 the owned
		// marker.
		string[] priceLabelfiles;
		priceLabelfiles=new string[2];
		priceLabelfiles[0]="Store Best Value.png";
		priceLabelfiles[1]="ItemOwned_An.png";
		fontsize=0.4f;

		
		// Five price labels at x 240 and five sale labels at x -240, on rows at y 200, 78, -44,
		// -166 and -288, 122 apart. Price text is size 0.5 in popupTextColor2. Sale text is white,
		// 0.425, or 0.35 in Spanish.
		for (int aaa=0;aaa<5;aaa++)
		{
			fontsize=0.5f;
			Popup.comp.priceLabelPicture[aaa]=NuiMultiPicture.Create("priceLabelPicture"+aaa,Example.comp.popupBlendRenderer,new Vector2(240,200-122*aaa),priceLabelfiles,3);
			Popup.comp.priceLabelPicture[aaa].parent=Popup.comp.popupContainer;
			
			Popup.comp.priceLabelText[aaa]=NuiFlowingText.Create("priceLabelText"+aaa,Example.comp.popupFontRenderer,new Vector2(0,48),50,"",fontsize,popupTextColor2,3);
			Popup.comp.priceLabelText[aaa].parent=Popup.comp.priceLabelPicture[aaa];
			Popup.comp.priceLabelText[aaa].lineSpacingScale=0.9f;
			
			fontsize=0.425f;
			if (Example.GetLanguageEnum()==Example.lang.SPANISH)
			fontsize=0.35f;
			Popup.comp.saleLabelPicture[aaa]=NuiMultiPicture.Create("saleLabelPicture"+aaa,Example.comp.popupBlendRenderer,new Vector2(-240,200-122*aaa),priceLabelfiles,4);
			Popup.comp.saleLabelPicture[aaa].parent=Popup.comp.popupContainer;
			
			Popup.comp.saleLabelText[aaa]=NuiFlowingText.Create("saleLabelText"+aaa,Example.comp.popupFontRenderer,new Vector2(0,20),50,"",fontsize,Color.white,4);
			Popup.comp.saleLabelText[aaa].parent=Popup.comp.saleLabelPicture[aaa];
			Popup.comp.saleLabelText[aaa].lineSpacingScale=0.75f;
		}
			
			
		// Each store box gets a buy picture 86 below its centre with a price text on it. The loop
		// indexes storeboxbuttoncontainer, so it must follow the creation of those containers.
		for (int aaa=0;aaa<4;aaa++)
		{
			Popup.comp.storebuybuttonPicture[aaa]=NuiPicture.Create("storebuybuttonPicture"+aaa,Example.comp.popupBlendRenderer,new Vector2(0,-86),"Store Button Buy.png",3);
			Popup.comp.storebuybuttonPicture[aaa].parent=Popup.comp.storeboxbuttoncontainer[aaa];
			Popup.comp.storebuybuttonText[aaa]=NuiFlowingText.Create("storebuybuttonText"+aaa,Example.comp.popupFontRenderer,new Vector2(0,20),300,"$0.79",0.4f,Color.white,3);
			Popup.comp.storebuybuttonText[aaa].parent=Popup.comp.storebuybuttonPicture[aaa];
			
			
		}
		// No-ads banner near the top at y 278, widened 1%, with a fixed message string on it.
		Popup.comp.noadvertsPicture=NuiPicture.Create("noadvertsPicture",Example.comp.popupBlendRenderer,new Vector2(0,278),"RemoveAdsMessage.png",layer);
		Popup.comp.noadvertsPicture.parent=Popup.comp.popupContainer;
		Popup.comp.noadvertsPicture.scale=new Vector2(1.01f,1);
		Popup.comp.noadvertsText=NuiText.Create("noadvertsText",Example.comp.popupFontRenderer,new Vector2(0,20),TextHandler.GetString("noadswithpurchaseMess"),0.35f,Color.white,layer);
		Popup.comp.noadvertsText.parent=Popup.comp.noadvertsPicture;
		
		// Three trophy-frame buttons at (-170, 95), (170, 95) and (0, -155) pass 0, 1 and 2 to
		// CircleAction, which combines that slot with whichTrophySet.
		fontsize=0.45f;
		Popup.comp.circleButton[0]=NuiButton.Create("circleButton0",Example.comp.popupTrophyRenderer,new Vector2(0-170,95),"Box_Trophy_Al.png","Box_Trophy_Al.png","Box_Trophy_Al.png",layer);
		Popup.comp.circleButton[0].parent=Popup.comp.popupContainer;
		

		
		Popup.comp.circleButton[0].onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
			CircleAction(0);
		};
		
		Popup.comp.circleButton[1]=NuiButton.Create("circleButton1",Example.comp.popupTrophyRenderer,new Vector2(170,95),"Box_Trophy_Al.png","Box_Trophy_Al.png","Box_Trophy_Al.png",layer);
		Popup.comp.circleButton[1].parent=Popup.comp.popupContainer;
		

		
		Popup.comp.circleButton[1].onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
			CircleAction(1);
		};
		
		Popup.comp.circleButton[2]=NuiButton.Create("circleButton2",Example.comp.popupTrophyRenderer,new Vector2(0,-155),"Box_Trophy_Al.png","Box_Trophy_Al.png","Box_Trophy_Al.png",layer);
		Popup.comp.circleButton[2].parent=Popup.comp.popupContainer;
		

		
		Popup.comp.circleButton[2].onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
			CircleAction(2);
		};
	
		//quest item
		Popup.comp.questMenuItemContainer=NuiContainer.Create("questmenuitemContainer",new Vector2(0,0));
		// Quest list with three buttons 98 apart, at y 14, -84 and -182. Each uses three frames
		// and a touch offset of -10. Pressing one keeps it visible but disabled and hides the
		// other two.
		Popup.comp.questMenuItemContainer.parent=Popup.comp.popupContainer;
		

		string[] questfiles;
		questfiles=new string[3];
		questfiles[0]="BoxButton_Quest_An.png";
		questfiles[1]="BoxButton_Quest_Ap.png";
		questfiles[2]="BoxButton_Quest_Ac.png";
		
		
		Popup.comp.quest1background=NuiButton.Create("quest1background",Example.comp.popupBlendRenderer,new Vector2(0,14),questfiles,layer);
		Popup.comp.quest1background.parent=Popup.comp.questMenuItemContainer;
		Popup.comp.quest1background.upTouchOffset = new Nui.TouchOffset(-10);
		
		Popup.comp.quest2background=NuiButton.Create("quest2background",Example.comp.popupBlendRenderer,new Vector2(0,0-84),questfiles,layer);
		Popup.comp.quest2background.parent=Popup.comp.questMenuItemContainer;
		Popup.comp.quest2background.upTouchOffset = new Nui.TouchOffset(-10);

		Popup.comp.quest3background=NuiButton.Create("quest3background",Example.comp.popupBlendRenderer,new Vector2(0,0-182),questfiles,layer);
		Popup.comp.quest3background.parent=Popup.comp.questMenuItemContainer;
		Popup.comp.quest3background.upTouchOffset = new Nui.TouchOffset(-10);
		
		Popup.comp.quest1background.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
			processQuest1ButtonPress();
		};
		
		Popup.comp.quest2background.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
			processQuest2ButtonPress();
		};
		
		Popup.comp.quest3background.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
			processQuest3ButtonPress();
		};
		
			
			
			
		// Each quest button gets a white title 44 above centre (size 0.325, wrap 560, spacing
		// 0.75) and a body text at its centre (size 0.31, wrap 580).
		fontsize=0.325f;
		Popup.comp.quest1Label=NuiFlowingText.Create("quest1Label",Example.comp.popupFontRenderer,new Vector2(0,44),560,"",fontsize,Color.white,layer);
		Popup.comp.quest1Label.parent=Popup.comp.quest1background;
		Popup.comp.quest2Label=NuiFlowingText.Create("quest2Label",Example.comp.popupFontRenderer,new Vector2(0,44),560,"",fontsize,Color.white,layer);
		Popup.comp.quest2Label.parent=Popup.comp.quest2background;
		Popup.comp.quest3Label=NuiFlowingText.Create("quest3Label",Example.comp.popupFontRenderer,new Vector2(0,44),560,"",fontsize,Color.white,layer);
		Popup.comp.quest3Label.parent=Popup.comp.quest3background;
		Popup.comp.quest1Label.lineSpacingScale=0.75f;
		Popup.comp.quest2Label.lineSpacingScale=0.75f;
		Popup.comp.quest3Label.lineSpacingScale=0.75f;
	
		fontsize=0.31f;
		Popup.comp.quest1Label2=NuiFlowingText.Create("quest1Label2",Example.comp.popupFontRenderer,new Vector2(0,0),580,"",fontsize,popupTextColor1,layer);
		Popup.comp.quest1Label2.parent=Popup.comp.quest1background;
		Popup.comp.quest2Label2=NuiFlowingText.Create("quest2Label2",Example.comp.popupFontRenderer,new Vector2(0,0),580,"",fontsize,popupTextColor1,layer);
		Popup.comp.quest2Label2.parent=Popup.comp.quest2background;
		Popup.comp.quest3Label2=NuiFlowingText.Create("quest3Label2",Example.comp.popupFontRenderer,new Vector2(0,0),580,"",fontsize,popupTextColor1,layer);
		Popup.comp.quest3Label2.parent=Popup.comp.quest3background;
	
	
	// The quest list is hidden right after it is built. The popupContainer call at the end of the
	// method would also hide it.
	Popup.comp.questMenuItemContainer.hiddenRecursive=true;
	
	
	//secret message item
	
	Popup.comp.secretmessageMenuItemContainer=NuiContainer.Create("questmenuitemContainer",new Vector2(0,0));
	
	// Secret-message container with one flush-left label at y 235, size 0.37, wrap 610 and line
	// spacing 0.925.
	Popup.comp.secretmessageMenuItemContainer.parent=Popup.comp.popupContainer;
	layer=5;
	
	fontsize=0.37f;
	Popup.comp.secretmessageLabel=NuiFlowingText.Create("profilelabel",Example.comp.popupFontRenderer,new Vector2(0,235),610,"",fontsize,popupTextColor1,layer);
	Popup.comp.secretmessageLabel.alignment=Nui.Alignment.FlushLeft;
	Popup.comp.secretmessageLabel.parent=Popup.comp.secretmessageMenuItemContainer;
	Popup.comp.secretmessageLabel.lineSpacingScale=0.925f;


		fontsize=0.4f;
	
	
	//stats menu item
	
	Popup.comp.statsMenuItemContainer=NuiContainer.Create("statsmenuitemContainer",new Vector2(0,0));

	Popup.comp.statsMenuItemContainer.parent=Popup.comp.popupContainer;
	
	// Every stats row is shifted down by dummyplus (-120). Rows 0 to 6 step 45 apart from 70 to
	// -200, and row 8 is at -245. Names sit at x -260 anchored left and values at x +260 anchored
	// right.
	float dummyplus=0-120;
	
	// Portuguese shrinks only rows 0 and 1 to 0.35. fontsize returns to 0.4 before row 2, and
	// every value label in the loop below is created at 0.4.
	if (Example.GetLanguageEnum()==Example.lang.PORTUGUESE)
	fontsize=0.35f;
	
	Popup.comp.statsLabel[0]=NuiText.Create("stats0",Example.comp.popupFontRenderer,new Vector2(0-260,190+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsLabel[1]=NuiText.Create("stats1",Example.comp.popupFontRenderer,new Vector2(0-260,145+dummyplus),"",fontsize,popupTextColor2,layer);
	fontsize=0.4f;
	Popup.comp.statsLabel[2]=NuiText.Create("stats2",Example.comp.popupFontRenderer,new Vector2(0-260,100+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsLabel[3]=NuiText.Create("stats3",Example.comp.popupFontRenderer,new Vector2(0-260,55+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsLabel[4]=NuiText.Create("stats4",Example.comp.popupFontRenderer,new Vector2(0-260,10+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsLabel[5]=NuiText.Create("stats5",Example.comp.popupFontRenderer,new Vector2(0-260,0-35+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsLabel[6]=NuiText.Create("stats6",Example.comp.popupFontRenderer,new Vector2(0-260,0-80+dummyplus),"",fontsize,popupTextColor2,layer);
	// Row 8 is created and parented outside the loop. The loop handles rows 0 to 6, and row 7 is
	// built separately further down as a heading.
	Popup.comp.statsLabel[8]=NuiText.Create("stats8",Example.comp.popupFontRenderer,new Vector2(0-260,0-125+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsLabel[8].horizontalAnchor=Nui.HorizontalAnchor.Left;
	Popup.comp.statsLabel[8].parent=Popup.comp.statsMenuItemContainer;
	
	for (int aa=0;aa<7;aa++) 
	{	
		// Value y is 190 + dummyplus - 45*aa, which matches the name label of the same row. For aa
		// = 3 it gives 190 - 120 - 135 = -65, the y of statsLabel[3].
		Popup.comp.statsDataLabel[aa]=NuiText.Create("data"+aa,Example.comp.popupFontRenderer,new Vector2(260,190+dummyplus-45*aa),"",fontsize,popupTextColor2,layer);
		Popup.comp.statsLabel[aa].horizontalAnchor=Nui.HorizontalAnchor.Left;
		Popup.comp.statsLabel[aa].parent=Popup.comp.statsMenuItemContainer;
		Popup.comp.statsDataLabel[aa].horizontalAnchor=Nui.HorizontalAnchor.Right;
		Popup.comp.statsDataLabel[aa].parent=Popup.comp.statsMenuItemContainer;
	}

	Popup.comp.statsDataLabel[8]=NuiText.Create("data8",Example.comp.popupFontRenderer,new Vector2(260,0-125+dummyplus),"",fontsize,popupTextColor2,layer);
	Popup.comp.statsDataLabel[8].horizontalAnchor=Nui.HorizontalAnchor.Right;
	Popup.comp.statsDataLabel[8].parent=Popup.comp.statsMenuItemContainer;


	fontsize=0.5f;
	// Row 7 is not a table row. It is a yellow heading at (0, 225) with the status-level title,
	// its white value at (0, 180), and a panel picture at (0, 170).
	Popup.comp.statsLabel[7]=NuiText.Create("stats7",Example.comp.popupFontRenderer,new Vector2(0,225),TextHandler.GetString("statuslevelMess"),fontsize,Color.yellow,layer);
	Popup.comp.statsLabel[7].parent=Popup.comp.statsMenuItemContainer;
	fontsize=0.55f;
	Popup.comp.statsDataLabel[7]=NuiText.Create("data7",Example.comp.popupFontRenderer,new Vector2(0,180),"",fontsize,Color.white,layer);
 	Popup.comp.statsDataLabel[7].parent=Popup.comp.statsMenuItemContainer;
	
	Popup.comp.statsPanel=NuiPicture.Create("statsPanel",Example.comp.popupBlendRenderer,new Vector2(0,170),"Box_PlayerLevel_An.png",layer);
	Popup.comp.statsPanel.parent=Popup.comp.statsMenuItemContainer;
	
	//achievements menu item
	// achievements
	Popup.comp.achievementsMenuItemContainer=NuiContainer.Create("achievementsmenuitemContainer",new Vector2(0,0));
	
	Popup.comp.achievementsMenuItemContainer.parent=Popup.comp.popupContainer;
	
	
	string[] achievementfiles;
	achievementfiles=new string[2];
	achievementfiles[0]="Box_Achievement_An.png";
	achievementfiles[1]="Box_Achievement_Ac.png";
	
	
	// Ten achievement boxes in two groups of five. y starts at 215 and drops 104 per box (215,
	// 111, 7, -97, -201), then resets to 215 after box 4, so boxes 5 to 9 reuse the same five
	// positions as boxes 0 to 4.
	float achyloc=215;
	for (int z=0;z<10;z++)
	{
		// Each box is a two-frame picture with a centred title (size 0.35) and task line (size
		// 0.32) as children, so moving a box carries its texts with it.
		Popup.comp.achievements[z].trophyPic=NuiMultiPicture.Create("achievementspic",Example.comp.popupBlendRenderer,new Vector2(0,achyloc),achievementfiles,layer);
		fontsize=0.35f;
		Popup.comp.achievements[z].textTitle=NuiText.Create("achievementtitle",Example.comp.popupFontRenderer,new Vector2(0,42),"",fontsize,popupTextColor1,layer);
		fontsize=0.32f;
		Popup.comp.achievements[z].textTask=NuiText.Create("achievementtask",Example.comp.popupFontRenderer,new Vector2(0,2),"",(float)fontsize,popupTextColor2,layer);
		Popup.comp.achievements[z].textTitle.horizontalAnchor=Nui.HorizontalAnchor.Centre;
		Popup.comp.achievements[z].textTask.horizontalAnchor=Nui.HorizontalAnchor.Centre;
		Popup.comp.achievements[z].trophyPic.parent=Popup.comp.achievementsMenuItemContainer;
		Popup.comp.achievements[z].textTitle.parent=Popup.comp.achievements[z].trophyPic;
		Popup.comp.achievements[z].textTask.parent=Popup.comp.achievements[z].trophyPic;
		
		achyloc=achyloc-104;
		if (z==4)
		achyloc=215;
	}

			// The playing-tips button at (140, -290) calls
			// Popup.comp.processplayingtipsButtonPressed.
			Popup.comp.playingtipsButton=NuiButton.Create("playingtipsButton",Example.comp.popupBlendRenderer,new Vector2(0+140,-290),"Button_PlayingTips_An.png","Button_PlayingTips_An.png","Button_PlayingTips_An.png",layer);
			Popup.comp.playingtipsButton.parent=Popup.comp.popupContainer;
			
			
			Popup.comp.playingtipsButton.onTouchEnded += delegate (NuiButton a2, CustomTouch b2){
					Popup.comp.processplayingtipsButtonPressed();
			};
			
			//daily rewards
			Popup.comp.collectButton=NuiButton.Create("collectButton",Example.comp.popupBlendRenderer,new Vector2(0-140,-300-106),"Button_Menu_Bn.png","Button_Menu_Bn.png","Button_Menu_Bn.png",layer);
			// Daily-reward collect button at (-140, -406), scaled 0.725×0.7, light grey when up
			// and translucent white when pressed.
			Popup.comp.collectButton.scale = new Vector2(0.725f,0.7f);
			
			Popup.comp.collectButton.upColour=trophyTextColor3;
			Popup.comp.collectButton.downColour=popupWhiteish;
			// Spawns 20 coin effects, from ten passes that each make one call with last argument 0
			// and one with 1. It then grants the single reward with ActuallyGiveDailyRewards(1)
			// and closes the popup through processXButtonPress.
			Popup.comp.collectButton.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				for (int zz=0;zz<10;zz++)
				{
					Tutorials.comp.GenerateACoin(0,112,0);
					Tutorials.comp.GenerateACoin(0,112,1);
				}
				Example.comp.ActuallyGiveDailyRewards(1);
				Popup.comp.processXButtonPress();
			};
			Popup.comp.collectButton.parent=Popup.comp.popupContainer;
			fontsize=0.39f;
			
			// Caption size for both daily-reward buttons is 0.39 by default, 0.325 for French,
			// German, Italian, Spanish and Portuguese, and 0.3 for Russian. The same fontsize is
			// reused for the double button's text below.
			if (Example.GetLanguageEnum()==Example.lang.FRENCH ||
			Example.GetLanguageEnum()==Example.lang.GERMAN || 
			Example.GetLanguageEnum()==Example.lang.ITALIAN || 
			Example.GetLanguageEnum()==Example.lang.SPANISH || 
			Example.GetLanguageEnum()==Example.lang.PORTUGUESE)	
				fontsize=0.325f;
			if (Example.GetLanguageEnum()==Example.lang.RUSSIAN)	
				fontsize=0.3f;
			
			Popup.comp.collectButtonText=NuiFlowingText.Create("collectButtonText",Example.comp.popupFontRenderer,new Vector2(0,32),100,TextHandler.GetString("PCcollectrewardMess"),(float)fontsize,popupTextColor2,layer);
			Popup.comp.collectButtonText.parent=Popup.comp.collectButton;
			Popup.comp.collectButtonText.lineSpacingScale=0.8f;
			
			Popup.comp.doubleButton=NuiButton.Create("doubleButton",Example.comp.popupBlendRenderer,new Vector2(0+120,-300-106),"Button_Menu_Bn.png","Button_Menu_Bn.png","Button_Menu_Bn.png",layer);
			// Checks once whether a video ad is available. Without one, the doubled reward is
			// granted at once with the same 20 coin effects and ActuallyGiveDailyRewards(2). With
			// one, banners are suppressed, rewardthisad and dailyrewardedad are set, the ad is
			// shown, and no reward is granted here. Both paths then close the popup.
			Popup.comp.doubleButton.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				int hsd=0;
				if (Ads.instance.IsAVideoAdAvailable())
				hsd=1;
				if (hsd==0)
				{
					for (int zz=0;zz<10;zz++)
				{
					Tutorials.comp.GenerateACoin(0,112,0);
					Tutorials.comp.GenerateACoin(0,112,1);
				}
				Example.comp.ActuallyGiveDailyRewards(2);
				}
				
				if (hsd==1)
				{
				PlayerProgress.setsuppressbanners(1);
				Main.rewardthisad=true;
				Main.dailyrewardedad=true;
				Ads.instance.ShowAVideoAd();
				}
				Popup.comp.processXButtonPress();
			};
			Popup.comp.doubleButton.scale = new Vector2(0.725f,0.7f);
			// Russian gets a wider double button (0.8) and moves its ad icon out to x -78.
			if (Example.GetLanguageEnum()==Example.lang.RUSSIAN)
				Popup.comp.doubleButton.scale = new Vector2(0.8f,0.7f);
			
			// fre starts as pure green, and the button's up colour is taken with r and b at 0.2.
			// Color is copied on assignment, so the later change to dark green (0.05, 0.3, 0.05)
			// affects only the caption created after it.
			Color fre=Color.green;
			fre.r=0.2f;
			fre.b=0.2f;
			Popup.comp.doubleButton.upColour=fre;
			Popup.comp.doubleButton.downColour=popupWhiteish;
			Popup.comp.doubleButton.parent=Popup.comp.popupContainer;
			fre.g=0.3f;
			fre.r=0.05f;
			fre.b=0.05f;
			Popup.comp.doubleButtonText=NuiFlowingText.Create("doubleButtonText",Example.comp.popupFontRenderer,new Vector2(34,32),100,TextHandler.GetString("PCdoublerewardMess"),(float)fontsize,fre,layer);
			Popup.comp.doubleButtonText.parent=Popup.comp.doubleButton;
			Popup.comp.doubleButtonText.lineSpacingScale=0.8f;
			Popup.comp.doubleButtonPicture=NuiPicture.Create("doubleButtonPicture",Example.comp.popupBlendRenderer,new Vector2(-66,0),"Icon_WatchAd.png",layer);
			if (Example.GetLanguageEnum()==Example.lang.RUSSIAN)
				Popup.comp.doubleButtonPicture.localPositionX=-78;
			Popup.comp.doubleButtonPicture.scale=new Vector2(0.8f,0.8f);
			Popup.comp.doubleButtonPicture.parent=Popup.comp.doubleButton;
		
			
		
			// Page 1 and page 2 buttons at (∓220, -300) inside the achievements container,
			// labelled "1" and "2". qbutoff also unhides them after a quest is chosen.
			Popup.comp.page1Button=NuiButton.Create("page1button",Example.comp.popupBlendRenderer,new Vector2(-220,-300),"Button_PlayingTips_Ano.png","Button_PlayingTips_Apo.png","Button_PlayingTips_Ano.png",layer);
			Popup.comp.page2Button=NuiButton.Create("page2button",Example.comp.popupBlendRenderer,new Vector2(220,-300),"Button_PlayingTips_Ano.png","Button_PlayingTips_Apo.png","Button_PlayingTips_Ano.png",layer);
			Popup.comp.page1Button.parent=Popup.comp.achievementsMenuItemContainer;
			Popup.comp.page2Button.parent=Popup.comp.achievementsMenuItemContainer;
			
		
			Popup.comp.page1Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processpage1ButtonPressed();
			};
			Popup.comp.page2Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processpage2ButtonPressed();
			};

			Popup.comp.page1ButtonText=NuiText.Create("page1buttontext",Example.comp.popupFontRenderer,new Vector2(0,28),"1",(float)0.55f,Color.white,layer);
			Popup.comp.page1ButtonText.parent=Popup.comp.page1Button;
			Popup.comp.page2ButtonText=NuiText.Create("page2buttontext",Example.comp.popupFontRenderer,new Vector2(0,28),"2",(float)0.55f,Color.white,layer);
			Popup.comp.page2ButtonText.parent=Popup.comp.page2Button;
			
			// Six background-style buttons in two rows of three (x 40, 140, 240; y -80 and -180).
			// Button n calls processstylenButtonPressed on Popup.comp. The texture letters do not
			// follow button order: styles 1 to 6 use D, A, B, C, E and F.
			Popup.comp.style1Button=NuiButton.Create("style1button",Example.comp.popupBlendRenderer,new Vector2(40,-80),"Button_Background_D.png","Button_Background_D.png","Button_Background_D.png",layer);
			Popup.comp.style1Button.parent=Popup.comp.achievementsMenuItemContainer;
			
			Popup.comp.style2Button=NuiButton.Create("style2button",Example.comp.popupBlendRenderer,new Vector2(140,-80),"Button_Background_A.png","Button_Background_A.png","Button_Background_A.png",layer);
			Popup.comp.style2Button.parent=Popup.comp.achievementsMenuItemContainer;
			
			Popup.comp.style3Button=NuiButton.Create("style3button",Example.comp.popupBlendRenderer,new Vector2(240,-80),"Button_Background_B.png","Button_Background_B.png","Button_Background_B.png",layer);
			Popup.comp.style3Button.parent=Popup.comp.achievementsMenuItemContainer;
			
			Popup.comp.style4Button=NuiButton.Create("style4button",Example.comp.popupBlendRenderer,new Vector2(40,-180),"Button_Background_C.png","Button_Background_C.png","Button_Background_C.png",layer);
			Popup.comp.style4Button.parent=Popup.comp.achievementsMenuItemContainer;
			
			
			Popup.comp.style5Button=NuiButton.Create("style5button",Example.comp.popupBlendRenderer,new Vector2(140,-180),"Button_Background_E.png","Button_Background_E.png","Button_Background_E.png",layer);
			Popup.comp.style5Button.parent=Popup.comp.achievementsMenuItemContainer;
			
			Popup.comp.style6Button=NuiButton.Create("style6button",Example.comp.popupBlendRenderer,new Vector2(240,-180),"Button_Background_F.png","Button_Background_F.png","Button_Background_F.png",layer);
			Popup.comp.style6Button.parent=Popup.comp.achievementsMenuItemContainer;
		
			Popup.comp.style1Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processstyle1ButtonPressed();
			};
			Popup.comp.style2Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processstyle2ButtonPressed();
			};
			Popup.comp.style3Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processstyle3ButtonPressed();
			};
			Popup.comp.style4Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processstyle4ButtonPressed();
			};
			Popup.comp.style5Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processstyle5ButtonPressed();
			};
			Popup.comp.style6Button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
					Popup.comp.processstyle6ButtonPressed();
			};
						Popup.comp.style1Button.downColour=Color.grey;
			Popup.comp.style2Button.downColour=Color.grey;
			Popup.comp.style3Button.downColour=Color.grey;
			Popup.comp.style4Button.downColour=Color.grey;
			Popup.comp.style5Button.downColour=Color.grey;
			Popup.comp.style6Button.downColour=Color.grey;
			
			// The tick is parented to style button 1 at its centre, so it starts out marking that
			// button.
			Popup.comp.styletick=NuiPicture.Create("styletick",Example.comp.popupBlendRenderer,new Vector2(0,0),"tick.png",layer);
			Popup.comp.styletick.parent=Popup.comp.style1Button;
		
		
		//make trophy menu
		string[] files;
		// Indices 0 to 44 hold the n images of trophies 01 to 45, and indices 45 to 89 the ns
		// images, so files[k+45] pairs with files[k].
		files=new string[90];
		files[0]="Trophy_01n.png";
		files[1]="Trophy_02n.png";
		files[2]="Trophy_03n.png";
		files[3]="Trophy_04n.png";
		files[4]="Trophy_05n.png";
		files[5]="Trophy_06n.png";
		files[6]="Trophy_07n.png";
		files[7]="Trophy_08n.png";
		files[8]="Trophy_09n.png";
		files[9]="Trophy_10n.png";
		files[10]="Trophy_11n.png";
		files[11]="Trophy_12n.png";
		files[12]="Trophy_13n.png";
		files[13]="Trophy_14n.png";
		files[14]="Trophy_15n.png";
		files[15]="Trophy_16n.png";
		files[16]="Trophy_17n.png";
		files[17]="Trophy_18n.png";
		files[18]="Trophy_19n.png";
		files[19]="Trophy_20n.png";
		files[20]="Trophy_21n.png";
		files[21]="Trophy_22n.png";
		files[22]="Trophy_23n.png";
		files[23]="Trophy_24n.png";
		files[24]="Trophy_25n.png";
		files[25]="Trophy_26n.png";
		files[26]="Trophy_27n.png";
		files[27]="Trophy_28n.png";
		files[28]="Trophy_29n.png";
		files[29]="Trophy_30n.png";
		files[30]="Trophy_31n.png";
		files[31]="Trophy_32n.png";
		files[32]="Trophy_33n.png";
		files[33]="Trophy_34n.png";
		files[34]="Trophy_35n.png";
		files[35]="Trophy_36n.png";
		files[36]="Trophy_37n.png";
		files[37]="Trophy_38n.png";
		files[38]="Trophy_39n.png";
		files[39]="Trophy_40n.png";
		files[40]="Trophy_41n.png";
		files[41]="Trophy_42n.png";
		files[42]="Trophy_43n.png";
		files[43]="Trophy_44n.png";
		files[44]="Trophy_45n.png";
		files[45]="Trophy_01ns.png";
		files[46]="Trophy_02ns.png";
		files[47]="Trophy_03ns.png";
		files[48]="Trophy_04ns.png";
		files[49]="Trophy_05ns.png";
		files[50]="Trophy_06ns.png";
		files[51]="Trophy_07ns.png";
		files[52]="Trophy_08ns.png";
		files[53]="Trophy_09ns.png";
		files[54]="Trophy_10ns.png";
		files[55]="Trophy_11ns.png";
		files[56]="Trophy_12ns.png";
		files[57]="Trophy_13ns.png";
		files[58]="Trophy_14ns.png";
		files[59]="Trophy_15ns.png";
		files[60]="Trophy_16ns.png";
		files[61]="Trophy_17ns.png";
		files[62]="Trophy_18ns.png";
		files[63]="Trophy_19ns.png";
		files[64]="Trophy_20ns.png";
		files[65]="Trophy_21ns.png";
		files[66]="Trophy_22ns.png";
		files[67]="Trophy_23ns.png";
		files[68]="Trophy_24ns.png";
		files[69]="Trophy_25ns.png";
		files[70]="Trophy_26ns.png";
		files[71]="Trophy_27ns.png";
		files[72]="Trophy_28ns.png";
		files[73]="Trophy_29ns.png";
		files[74]="Trophy_30ns.png";
		files[75]="Trophy_31ns.png";
		files[76]="Trophy_32ns.png";
		files[77]="Trophy_33ns.png";
		files[78]="Trophy_34ns.png";
		files[79]="Trophy_35ns.png";
		files[80]="Trophy_36ns.png";
		files[81]="Trophy_37ns.png";
		files[82]="Trophy_38ns.png";
		files[83]="Trophy_39ns.png";
		files[84]="Trophy_40ns.png";
		files[85]="Trophy_41ns.png";
		files[86]="Trophy_42ns.png";
		files[87]="Trophy_43ns.png";
		files[88]="Trophy_44ns.png";
		files[89]="Trophy_45ns.png";

		// Three frames per trophy picture: frame 0 is the locked icon, and frames 1 and 2 are
		// overwritten in the loop below with each trophy's n and ns images. Their starting values
		// are the first trophy's images.
		string[] lockregfiles;
		lockregfiles=new string[3];
		lockregfiles[0]="Icon_TrophyLockedSmall_An.png";
		lockregfiles[2]="Trophy_01ns.png";
		lockregfiles[1]="Trophy_01n.png";
		Popup.comp.trophyContainer=NuiContainer.Create("trophyContainer",new Vector2(0,0));
		Popup.comp.trophyContainer.parent=Popup.comp.popupContainer;
		// Fifteen trophy sets on a grid three wide. A new row starts whenever aa is a non-zero
		// multiple of 3, which resets x to -200 and moves y down 110. Set 0 is at (-200, 200), set
		// 4 at (0, 90) and set 14 at (200, -240).
		float yy=200;
		float xx=0-200;
		for (int aa=0;aa<15;aa++)
		{
			if ((aa%3)==0 && aa>0)
			{
				xx=0-200;
				yy=yy-110;
			}
			Popup.comp.trophySet[aa].button=NuiButton.Create("trophybutton",Example.comp.popupTrophyRenderer,new Vector2(xx,yy),"Button_TrophyGroup_An.png","Button_TrophyGroup_Ap.png",5);
			Popup.comp.trophySet[aa].button.parent=Popup.comp.trophyContainer;
			
			
			// The set title is the collection name of the set's first trophy, index aa*3. It is
			// parented to popupContainer rather than the button, at the button's coordinates plus
			// 30 in y.
			string trophysettitle=TextDataCreator.comp.GetTrophyCollectionName(aa*3);	
			
			Popup.comp.trophySet[aa].trophysetTitle=NuiText.Create("trophysettitle",Example.comp.trophyFontRenderer,new Vector2(xx,yy+30),trophysettitle,0.33f,popupTextColor1,layer);
			Popup.comp.trophySet[aa].trophysetTitle.parent=Popup.comp.popupContainer;
			
			Popup.comp.trophySet[aa].Trophy1Background=NuiPicture.Create("trophy1background",Example.comp.popupTrophyRenderer,new Vector2(0,0),"Box_Trophy_An.png",5);
			Popup.comp.trophySet[aa].Trophy1Background.parent=Popup.comp.trophySet[aa].button;
			Popup.comp.trophySet[aa].Trophy2Background=NuiPicture.Create("trophy2background",Example.comp.popupTrophyRenderer,new Vector2(0,0),"Box_Trophy_An.png",5);
			Popup.comp.trophySet[aa].Trophy2Background.parent=Popup.comp.trophySet[aa].button;
			Popup.comp.trophySet[aa].Trophy3Background=NuiPicture.Create("trophy3background",Example.comp.popupTrophyRenderer,new Vector2(0,0),"Box_Trophy_An.png",5);
			Popup.comp.trophySet[aa].Trophy3Background.parent=Popup.comp.trophySet[aa].button;
			// Set aa shows trophies aa*3, aa*3+1 and aa*3+2 at x -50, 0 and +50. For set 2 these
			// are files 6 to 8 and their pairs 51 to 53.
			lockregfiles[1]=files[aa*3];
			lockregfiles[2]=files[aa*3+45];
			Popup.comp.trophySet[aa].trophy1=NuiMultiPicture.Create("trophypicture",Example.comp.popupTrophyRenderer,new Vector2(0-50,0-10),lockregfiles,5);
			Popup.comp.trophySet[aa].trophy1.parent=Popup.comp.trophySet[aa].button;
			lockregfiles[1]=files[aa*3+1];
			lockregfiles[2]=files[aa*3+1+45];
			Popup.comp.trophySet[aa].trophy2=NuiMultiPicture.Create("trophypicture",Example.comp.popupTrophyRenderer,new Vector2(0,0-10),lockregfiles,5);
			Popup.comp.trophySet[aa].trophy2.parent=Popup.comp.trophySet[aa].button;
			lockregfiles[1]=files[aa*3+2];
			lockregfiles[2]=files[aa*3+2+45];
			Popup.comp.trophySet[aa].trophy3=NuiMultiPicture.Create("trophypicture",Example.comp.popupTrophyRenderer,new Vector2(50,0-10),lockregfiles,5);
			Popup.comp.trophySet[aa].trophy3.parent=Popup.comp.trophySet[aa].button;
			xx=xx+200;
						
		}
		// Each set button passes its own index to gotoThisTrophySet, which opens SHOW_TROPHY for
		// that set.
		Popup.comp.trophySet[0].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(0);
		};
		Popup.comp.trophySet[1].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(1);
		};
		Popup.comp.trophySet[2].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(2);
		};
		Popup.comp.trophySet[3].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(3);
		};
		Popup.comp.trophySet[4].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(4);
		};
		Popup.comp.trophySet[5].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(5);
		};
		Popup.comp.trophySet[6].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(6);
		};
		Popup.comp.trophySet[7].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(7);
		};
		Popup.comp.trophySet[8].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(8);
		};
		Popup.comp.trophySet[9].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(9);
		};
		Popup.comp.trophySet[10].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(10);
		};
		Popup.comp.trophySet[11].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(11);
		};
		Popup.comp.trophySet[12].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(12);
		};
		Popup.comp.trophySet[13].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(13);
		};
		Popup.comp.trophySet[14].button.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				gotoThisTrophySet(14);
		};
		
		// Custom green shared by the controls heading and both volume titles.
		Color popupGreen=Color.green;
		popupGreen.r = 0.09411765f;
		popupGreen.g=0.6509804f;
		popupGreen.b=0.52156866f;
		
		fontsize=0.475f;
		Popup.comp.ControlsHeading=NuiText.Create("ControlsHeading",Example.comp.popupFontRenderer,new Vector2(0,260),TextHandler.GetString("PCControlsMess"),(float)fontsize,popupGreen,layer);
		Popup.comp.ControlsHeading.parent=Popup.comp.popupContainer;

		// Both control-mode buttons are children of the heading, 150 either side of it and 140
		// below, so they move with it.
		Popup.comp.ControlsDefaultButton=NuiButton.Create("ControlsDefaultButton",Example.comp.popupBlendRenderer,new Vector2(0-150,-140),"ControlMethod_Button_An.png","ControlMethod_Button_An.png",4);
		Popup.comp.ControlsDefaultButton.parent=Popup.comp.ControlsHeading;
		// Selects mode 0, saves it with setstoredcontrolmethod and refreshes the highlight with
		// SetControlModeColours. Only when viewModeAim is 0 does it also remove the cursor. The
		// alternate button does the first three steps for mode 1 but never removes a cursor.
		Popup.comp.ControlsDefaultButton.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				Grid.comp.controlmode=0;
				PlayerProgress.setstoredcontrolmethod(Grid.comp.controlmode);
				Popup.comp.SetControlModeColours();
			if (Grid.comp.viewModeAim==0)
				Grid.comp.ControlMode0RemoveCursor();
		};
		Popup.comp.ControlsDefaultButtonText=NuiFlowingText.Create("ControlsDefaultButtonText",Example.comp.popupFontRenderer,new Vector2(0,-48),200,TextHandler.GetString("PCNormalMess"),(float)0.4f,Color.white,4);
		Popup.comp.ControlsDefaultButtonText.parent=Popup.comp.ControlsDefaultButton;
		
		
		
		string[] controlsfiles;
		controlsfiles=new string[4];
		controlsfiles[0]="ControlMethod_Hand_n.png";
		controlsfiles[1]="ControlMethod_Hand_p.png";
		controlsfiles[2]="ControlMethod_Hand_nt.png";
		controlsfiles[3]="ControlMethod_Hand_pt.png";
		string[] controlsfiles2;
		controlsfiles2=new string[3];
		controlsfiles2[0]="ControlMethod_Square_An.png";
		controlsfiles2[1]="ControlMethod_Square_Af.png";
		controlsfiles2[2]="ControlMethod_Square_As.png";
		// Each control button shows a 3×3 grid of three-frame squares, 30 apart, starting at (-80,
		// 70). The index aaa+aaa2*3 is row-major, so column 2 of row 1 is index 5 at (-20, 40).
		// Its name joins digits rather than adding them, giving ControlDefaultSquare23.
		for (int aaa2=0; aaa2<3; aaa2++) {
			for(int aaa=0;aaa<3;aaa++)
			{
				Popup.comp.ControlDefaultSquare[aaa+aaa2*3]=NuiMultiPicture.Create("ControlDefaultSquare"+aaa+(aaa2*3),Example.comp.popupBlendRenderer,new Vector2(0-80+aaa*30,70-30*aaa2),controlsfiles2,4);
				Popup.comp.ControlDefaultSquare[aaa+aaa2*3].parent=Popup.comp.ControlsDefaultButton;
			}
		}
		// A four-frame hand picture over the grid, rotated 50 degrees. The alternate button's hand
		// is the same but sits at x 40 instead of 24.
		Popup.comp.ControlDefaultHand=NuiMultiPicture.Create("ControlDefaultHand",Example.comp.popupBlendRenderer,new Vector2(24,15),controlsfiles,4);
		Popup.comp.ControlDefaultHand.parent=Popup.comp.ControlsDefaultButton;
		Popup.comp.ControlDefaultHand.localRotation=50;

		Popup.comp.ControlsAlternateButton=NuiButton.Create("ControlsAlternateButton",Example.comp.popupBlendRenderer,new Vector2(150,-140),"ControlMethod_Button_An.png","ControlMethod_Button_An.png",4);
		Popup.comp.ControlsAlternateButton.parent=Popup.comp.ControlsHeading;
		Popup.comp.ControlsAlternateButton.onTouchEnded += delegate (NuiButton a, CustomTouch b){
				Grid.comp.controlmode=1;
				PlayerProgress.setstoredcontrolmethod(Grid.comp.controlmode);
				Popup.comp.SetControlModeColours();
		};

		Popup.comp.ControlsAlternateButtonText=NuiFlowingText.Create("ControlsAlternateButtonText",Example.comp.popupFontRenderer,new Vector2(0,-28),220,TextHandler.GetString("PCSmallScreensMess"),(float)0.325f,Color.white,4);
		Popup.comp.ControlsAlternateButtonText.lineSpacingScale=0.8f;
		Popup.comp.ControlsAlternateButtonText.parent=Popup.comp.ControlsAlternateButton;
		for (int aaa2=0; aaa2<3; aaa2++) {
			for(int aaa=0;aaa<3;aaa++)
			{
				Popup.comp.ControlAlternateSquare[aaa+aaa2*3]=NuiMultiPicture.Create("ControlAlternateSquare"+aaa+(aaa2*3),Example.comp.popupBlendRenderer,new Vector2(0-80+aaa*30,70-30*aaa2),controlsfiles2,4);
				Popup.comp.ControlAlternateSquare[aaa+aaa2*3].parent=Popup.comp.ControlsAlternateButton;
			}
		}
		Popup.comp.ControlAlternateHand=NuiMultiPicture.Create("ControlAlternateHand",Example.comp.popupBlendRenderer,new Vector2(40,15),controlsfiles,4);
		Popup.comp.ControlAlternateHand.parent=Popup.comp.ControlsAlternateButton;
		Popup.comp.ControlAlternateHand.localRotation=50;
				


		
			

		Popup.comp.volumeContainer=NuiContainer.Create("volumeContainer",new Vector2(0,0));
		Popup.comp.volumeContainer.parent=Popup.comp.popupContainer;
			fontsize=0.475f;
			// Music and sound-effect titles at x -160, the second 150 lower. Only the sound-effect
			// title shrinks, to 0.35, in Portuguese.
			Popup.comp.volume[0].title=NuiText.Create("title",Example.comp.popupFontRenderer,new Vector2(0-160,-26),TextHandler.GetString("musicvolumeMess"),(float)fontsize,popupGreen,5);
		float hsaa=0.475f;
		if (Example.GetLanguageEnum()==Example.lang.PORTUGUESE)
					hsaa=0.35f;
			Popup.comp.volume[1].title=NuiText.Create("title",Example.comp.popupFontRenderer,new Vector2(0-160,-26-150),TextHandler.GetString("sfxvolumeMess"),hsaa,popupGreen,5);
		// Each volume row has a left-anchored back bar with no texture at (-286, -120 - 150*row).
		// A fill bar and the slider are its children, and a front frame is placed at the same spot
		// as its sibling. The slider is 256 long, placed at x 128 in the back bar, and accepts
		// touches within a 10 offset.
		for (int aaa=0;aaa<2;aaa++)
		{
		Popup.comp.volume[aaa].title.parent=Popup.comp.volumeContainer;
		Popup.comp.volume[aaa].backBar=NuiPicture.Create("sliderback",Example.comp.popupBlendRenderer,new Vector2(0-286,0-aaa*150-120),null,5);
		Popup.comp.volume[aaa].backBar.horizontalAnchor=Nui.HorizontalAnchor.Left;
		Popup.comp.volume[aaa].backBar.parent=Popup.comp.volumeContainer;
		Popup.comp.volume[aaa].slideBar=NuiPicture.Create("sliderbar",Example.comp.popupBlendRenderer,new Vector2(30,0),"Slider_VolumeBar_An.png",5);
		Popup.comp.volume[aaa].slideBar.horizontalAnchor=Nui.HorizontalAnchor.Left;
		Popup.comp.volume[aaa].slideBar.parent=Popup.comp.volume[aaa].backBar;
		Popup.comp.volume[aaa].frontBar=NuiPicture.Create("sliderfront",Example.comp.popupBlendRenderer,new Vector2(0-286,0-aaa*150-120),"Slider_VolumeFront_An.png",5);
		Popup.comp.volume[aaa].frontBar.horizontalAnchor=Nui.HorizontalAnchor.Left;
		Popup.comp.volume[aaa].frontBar.parent=Popup.comp.volumeContainer;
		Popup.comp.volume[aaa].slider=NuiSlider.Create("slider",Example.comp.popupBlendRenderer,new Vector2(128,0),Nui.Orientation.Horizontal,256,"Slider_VolumeButton_An.png","Slider_VolumeButton_Ap.png",5);
		Popup.comp.volume[aaa].slider.parent=Popup.comp.volume[aaa].backBar;
		Popup.comp.volume[aaa].slider.touchOffset=new Nui.TouchOffset(10);
	}
		
		// The slider's currentValue is used directly as the fill bar's horizontal scale and as
		// Example.comp.musicVolume, with the height scale held at 1.05. Music.instance.SetVolume
		// is then called. The sound-effect slider below stores sfxVolume but makes no such call.
		Popup.comp.volume[0].slider.onValueChanged += delegate(NuiSlider sender) {
			float fff=sender.currentValue;
			Popup.comp.volume[0].slideBar.scale=new Vector2(fff,1.05f);
			Example.comp.musicVolume=fff;
			Music.instance.SetVolume();
			
		};
		Popup.comp.volume[1].slider.onValueChanged += delegate(NuiSlider sender) {
			float fff=sender.currentValue;
			Popup.comp.volume[1].slideBar.scale=new Vector2(fff,1.05f);
			Example.comp.sfxVolume=fff;
			
		};

	
			// Everything under popupContainer starts hidden, and popupStatus is set to START. The
			// quest-progress strip, which is parented to root, is not affected.
			Popup.comp.popupContainer.hiddenRecursive=true;
			Popup.comp.popupStatus=Popup.popupstatus.START;

	}
	
	/// <summary>
	/// Stores num and then pushes SHOW_TROPHY. The index is incremented before the write so the
	/// previous menu stays one slot below, and GOTO_MENU is set last. whichTrophySet must be set
	/// first, because CircleAction later multiplies it by 3.
	/// </summary>
	public void gotoThisTrophySet(int num)
	{
		Sfx.instance.Play("select");
		Popup.comp.whichTrophySet=num;
		Popup.comp.popupMenuArrayIndex++;
		Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SHOW_TROPHY;
		Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
	}
	/// <summary>
	/// Returns an empty string for every ID without reading its argument.
	/// </summary>
	public string getNextToCompletemess(Popup.popupid ID)
	{
		return("");

	}
	
	/// <summary>
	/// Puts the current quest progress string into the first slot of Popup.questprogressQueue that
	/// equals "", scanning from 0. If none of slots 0 to 9 matches, slots 2 to 9 move down into 1
	/// to 8 and the new string goes into slot 9. Slot 0 keeps its entry and the old slot-1 entry is
	/// dropped. The loop ends by the tenth pass, and the queue needs at least ten slots.
	/// </summary>
	public void QueueAQuestProgress()
	{
		bool okq=false;
		int ddd=0;
		while (okq==false)
		{
			if (Popup.questprogressQueue[ddd]=="")
			{
				Popup.questprogressQueue[ddd]=Quests.comp.GetQuestProgressInfoString();
				okq=true;
			}
			ddd++;
			if (ddd==10 && okq==false)
			{
				for (int hhh=1; hhh<9; hhh++) {
					Popup.questprogressQueue[hhh]=Popup.questprogressQueue[hhh+1];
				}
				Popup.questprogressQueue[9]=Quests.comp.GetQuestProgressInfoString();
				okq=true;
			}
		}
	}
	/// <summary>
	/// Only the three trophy popups react. trophytobuy becomes whichTrophySet*3 + num, so set 4
	/// with circle 2 gives trophy 14, and BUY_TROPHY is pushed. For any other popupID the press
	/// only plays the sound.
	/// </summary>
	public void CircleAction(int num)
	{
		Sfx.instance.Play("select");
		switch (Popup.comp.popupID)
		{
		case Popup.popupid.TROPHY_WORD_FOUND:
		case Popup.popupid.PROFILE_TROPHIES:
		case Popup.popupid.SHOW_TROPHY:
			Popup.trophytobuy=Popup.comp.whichTrophySet*3+num;
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.BUY_TROPHY;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;
		}
	}
	
	/// <summary>
	/// Keeps the chosen quest visible but disabled, hides the other two rows with their labels, and
	/// lets qbutoff record the choice. The methods for rows 2 and 3 do the same for their own rows.
	/// </summary>
	public void processQuest1ButtonPress()
	{
		Popup.comp.quest2background.hiddenRecursive=true;
		Popup.comp.quest3background.hiddenRecursive=true;
		Popup.comp.quest1background.disabled=true;
		qbutoff(0);
	}
	public void processQuest2ButtonPress()
	{
		Popup.comp.quest1background.hiddenRecursive=true;
		Popup.comp.quest3background.hiddenRecursive=true;
		Popup.comp.quest2background.disabled=true;
		qbutoff(1);
	}
	public void processQuest3ButtonPress()
	{
		Popup.comp.quest1background.hiddenRecursive=true;
		Popup.comp.quest2background.hiddenRecursive=true;
		Popup.comp.quest3background.disabled=true;
		qbutoff(2);
	}

	/// <summary>
	/// Stores the chosen row, 0 to 2, in Popup.questtoskip. It then shows the page buttons and
	/// popuptext2, and hides the first menu button and both share buttons.
	/// </summary>
	void qbutoff(int num)
	{
		Popup.questtoskip=num;

		Popup.comp.page1Button.hiddenRecursive=false;
		Popup.comp.page2Button.hiddenRecursive=false;
		Popup.comp.popuptext2.hiddenRecursive=false;
		Popup.comp.popupButton[0].hiddenRecursive=true;
		Popup.comp.faceBookButton.hiddenRecursive=true;
		Popup.comp.twitterButton.hiddenRecursive=true;
	}
	/// <summary>
	/// Only records 9 in buttonPress; popupID is not checked and no menu changes here.
	/// </summary>
	public void processPopupButtonPress9 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 9;
	}
	/// <summary>
	/// buttonPress is written before the switch, so it is recorded even when popupID matches no
	/// case. Only MAIN_GAME_PAUSE reacts: it shows the back button and pushes SETTINGS_AUDIO, as
	/// press 2 does on that popup.
	/// </summary>
	public void processPopupButtonPress8 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 8;
		switch (Popup.comp.popupID)
		{
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.backButton.hidden=false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SETTINGS_AUDIO;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
		break;
		}	
	}

	/// <summary>
	/// Always sets tokensforad and logs the rewarded-ad click, without checking popupID. With a
	/// video ad ready, SHOWING_ADVERT is pushed and AdClickedStatus becomes 1. Without one, nothing
	/// is pushed, AdClickedStatus becomes 0, and a new cache fetch starts only if the last one
	/// ended in CB_CACHE_FAIL.
	/// </summary>
	public void processPopupButtonPress7 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 7;
		int klkk=0;
			Popup.comp.tokensforad=true;
		
			if (Ads.instance.IsAVideoAdAvailable()==false)
			{
				if (Example.comp.FlurryFullscreenRewardStatus == Example.CBStatus.CB_CACHE_FAIL) Example.comp.startFlurryFullscreenRewardFetchCache();
			}
			else klkk=1;
			
			if (klkk==1)
			{
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SHOWING_ADVERT;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			}
			Popup.AdClickedStatus=klkk;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);

	}

	/// <summary>
	/// On the pause menu it pushes MORE_GAMES and, when AndroidUtils.isAmazonBuild is true, sets
	/// AndroidQuit.morePressed. In the token store it records the press and opens the "offerwall"
	/// placement only when it is available; otherwise nothing happens.
	/// </summary>
	public void processPopupButtonPress6 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 6;
		switch (Popup.comp.popupID)
		{
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.MORE_GAMES;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			if (AndroidUtils.isAmazonBuild==true)
			AndroidQuit.morePressed=true;

			break;
		case Popup.popupid.STORE_TOKENS:
				if (TJManager.system.IsPlacementAvailable("offerwall") == true) 
				{
					PlayerProgress.setTapJoyPressed();
					TJManager.system.ShowPlacement("offerwall", null);
				}
			break;
		}
	}
	
	/// <summary>
	/// On the pause menu it pushes SETTINGS_MENU. In either store it is the watch-ad button:
	/// tokensforad records the currency, true for tokens and false for coins. AdClickedStatus ends
	/// as 3 when no free rewards remain, 1 when an ad is shown, or 0 when none is available.
	/// </summary>
	public void processPopupButtonPress5 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 5;
		switch (Popup.comp.popupID)
		{
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SETTINGS_MENU;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.tokensforad=true;
			// A count of 0 pushes USED_UP_FLURRY_ADS without checking for an ad. Otherwise an
			// available ad pushes SHOWING_ADVERT and a missing one pushes
			// FLURRY_ADS_NOT_AVAILABLE; dzd is 0 or 1, so exactly one of the two branches runs.
			// Every path logs the click event.
			if (PlayerProgress.GetNumFreeTokensFromWatchingAd()==0)
			{
				Popup.comp.popupMenuArrayIndex=Popup.comp.popupMenuArrayIndex+1;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.USED_UP_FLURRY_ADS;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				Popup.AdClickedStatus=3;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			}
			else
			{
				int dzd=0;
				if (Ads.instance.IsAVideoAdAvailable())
				dzd=1;
				if (dzd==0)
				{
					Popup.comp.popupMenuArrayIndex=Popup.comp.popupMenuArrayIndex+1;
					Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
					Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				}
				if (dzd==1)
				{
					Popup.comp.popupMenuArrayIndex=Popup.comp.popupMenuArrayIndex+1;
					Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SHOWING_ADVERT;
					Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				}
				Popup.AdClickedStatus=dzd;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			}
		break;
		case Popup.popupid.STORE_COINS:
			Popup.comp.tokensforad=false;
			if (PlayerProgress.GetNumFreeCoinsFromWatchingAd()==0)
			{
				Popup.comp.popupMenuArrayIndex=Popup.comp.popupMenuArrayIndex+1;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.USED_UP_FLURRY_ADS;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				Popup.AdClickedStatus=3;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			}
			else
			{
				int dzd=0;
				if (Ads.instance.IsAVideoAdAvailable())
				dzd=1;
					if (dzd==0)
				{
					Popup.comp.popupMenuArrayIndex=Popup.comp.popupMenuArrayIndex+1;
					Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
					Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				}
				if (dzd==1)
				{
					Popup.comp.popupMenuArrayIndex=Popup.comp.popupMenuArrayIndex+1;
					Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SHOWING_ADVERT;
					Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				}
				Popup.AdClickedStatus=dzd;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);

			}
			
			break;
		}
	}
	/// <summary>
	/// In the coin store it buys pack 4 through purchasingCoins(4). In the profile menu it shows
	/// the back button and pushes DAILY_REWARDS. Other popups only record the press.
	/// </summary>
	public void processPopupButtonPress4 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 4;
		Popup.popupid PID = Popup.comp.popupID;
		switch (PID)
		{
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins(4);
			break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.backButton.hidden=false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.DAILY_REWARDS;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;
		}
		
	}

	/// <summary>
	/// On the pause menu it pushes MAIN_MENU_RETURN and, before GOTO_MENU, sets the front end's
	/// main-menu label. The label gets the play text if the first puzzle is not beaten, and the
	/// biggest-pack text otherwise. Stores buy pack 3, and the profile menu pushes PROFILE_STATS.
	/// </summary>
	public void processPopupButtonPress3 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 3;
		switch (Popup.comp.popupID)
		{
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.MAIN_MENU_RETURN;
			if (PlayerProgress.HasPlayerBeatenFirstPuzzle()==false)
				FrontEnd.comp.mainMenuLabel.text=TextHandler.GetString("PlayMess");
			else
				FrontEnd.comp.mainMenuLabel.text=TextHandler.GetString("PCBiggestPackMess");
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
		break;
		
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins(3);
		break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.PROFILE_STATS;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.purchasingTokens(3);
			break;
		}
		
	}

	/// <summary>
	/// The meaning depends on popupID. It navigates from the pause, store, profile and settings
	/// menus, buys pack 2 in both stores, and restores purchases on the specials page. It also
	/// tries an unlock on a locked section and dismisses the main-menu-return prompt.
	/// </summary>
	public void processPopupButtonPress2 ()
	{
		Sfx.instance.Play("select");
		Popup.comp.buttonPress = 2;
		switch (Popup.comp.popupID)
		{
		case Popup.popupid.MAIN_GAME_PAUSE:
					Popup.comp.backButton.hidden=false;

			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SETTINGS_AUDIO;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;


			break;
		case Popup.popupid.STORE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.STORE_SPECIALS;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.PROFILE_ACHIEVEMENTS;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.SETTINGS_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SETTINGS_NOTICES;
			Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			break;

		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins(2);

			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.purchasingTokens(2);

			break;
		case Popup.popupid.STORE_SPECIALS:
			
			// Restore returns whether the request started; false pushes PURCHASE_RESTORE_FAIL. On
			// success PURCHASE_RESTORE_PROCESSING is pushed, and requestRestoreOK is then reset to
			// false.
			Example.comp.requestRestoreOK = IAPManager.system.Restore(Example.comp.OnRestoreCompleted);
			if (Example.comp.requestRestoreOK == false)
			{
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.PURCHASE_RESTORE_FAIL;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			}
			else
			{
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.PURCHASE_RESTORE_PROCESSING;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
				Example.comp.requestRestoreOK = false;
			}
		break;
		
		case Popup.popupid.SECTION_LOCKED:
		
			// The cost is looked up for validGrids[0]. An advert is offered when tokens are below
			// both the cost and getMaxRegenTokens, or when both are 0. With 2 tokens, cost 5 and
			// max 3, the advert is offered. With 4 tokens and the same values, 4 is not below 3,
			// so the popup is dismissed, with restartTimerFlag false if viewModeAim is 1 and true
			// otherwise.
			int fff=Grid.comp.validGrids[0];
			int cost=TextDataCreator.comp.getTokenCost(fff);
			if ((PlayerProgress.GetTokens()<cost && PlayerProgress.GetTokens()<PlayerProgress.getMaxRegenTokens()) || (PlayerProgress.GetTokens()==0 && PlayerProgress.getMaxRegenTokens()==0))
			{
				Popup.comp.tokensforad=true;
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]=Popup.popupid.SHOWING_ADVERT;
				Popup.comp.popupStatus=Popup.popupstatus.GOTO_MENU;
			}
			else
			{
				if (Grid.comp.viewModeAim==1)
				{
					Popup.comp.restartTimerFlag=false;
				}
				else
				{
					Popup.comp.restartTimerFlag=true;
				}
				Popup.comp.popupStatus=Popup.popupstatus.DISMISS_POPUP;
			}
			
		break;


		case Popup.popupid.MAIN_MENU_RETURN:

			Popup.comp.restartTimerFlag=true;
			Popup.comp.popupStatus=Popup.popupstatus.DISMISS_POPUP;

		break;
		}
		
	}
	public void OpenURL(string url){
	}
	/// <summary>
	/// Banners are suppressed, rewardthisad is set and dailyrewardedad is cleared; the daily double
	/// button sets it instead. The ad is then shown, rewardscreenrewardedad is set, press 0 runs on
	/// Popup.comp, and suppressChartboostThisTime is set. rewardscreenrewardedad is written after
	/// ShowAVideoAd returns, so anything reading it during that call still sees its old value.
	/// </summary>
	void WatchARewardScreenRewardedAd()
	{
		PlayerProgress.setsuppressbanners(1);
		Main.rewardthisad=true;
		Main.dailyrewardedad=false;
		Ads.instance.ShowAVideoAd();
		Main.rewardscreenrewardedad=true;
		Popup.comp.processPopupButtonPress0();
		Grid.comp.suppressChartboostThisTime=true;
	}
	
	/// <summary>
	/// Clears the unread help count, then opens the FAQ view through Common.HS.Instance.ShowFAQs.
	/// It passes a dictionary of player data: lifetime IAP value, token and coin balances, puzzles
	/// completed and time in game.
	/// </summary>
	public void ShowFAQHelp()
	{
		Popup.comp.UnreadhelpMessages=0;
		
		Dictionary<string, object> customData = new Dictionary<string, object>();  
		int eeee=PlayerProgress.GetlifetimeIAPvalue();
		customData.Add("Lifetime IAP", eeee);
		int fff=PlayerProgress.GetTokens();
 		customData.Add("Tokens balance", fff);
		int gggg=PlayerProgress.GetCoins();
		customData.Add("Coins balance", gggg);
		int hhhh = PlayerProgress.GetTotalNumberofSectionsCompletedOverallPacks();
 		customData.Add("Puzzles complete", hhhh);
		string iiii=PlayerProgress.getTimeString();
		customData.Add("Time in game", iiii);
		
        // Exactly one hs-tags entry is added for any value of 0 or more: 0 is non-payer, 1 to 3
        // tier0, 4 to 9 tier1, 10 to 19 tier2 and above 19 big-spender; 5 gives paid and tier1. A
        // negative value adds no tags. The ranges must not overlap, because Dictionary.Add throws
        // on a second hs-tags key.
        if (eeee == 0)
        {
            customData.Add("hs-tags", new string[] { "non-payer" });
        }
        if ((eeee > 0) && (eeee <= 3))
        {
            customData.Add("hs-tags", new string[] { "paid", "tier0" });
        }
        if ((eeee > 3) && (eeee <= 9))
        {
            customData.Add("hs-tags", new string[] { "paid", "tier1" });
        }
        if ((eeee > 9) && (eeee <= 19))
        {
            customData.Add("hs-tags", new string[] { "paid", "tier2" });
        }
        if (eeee > 19)
        {

            customData.Add("hs-tags", new string[] { "paid", "big-spender" });
        }
		
		
		// setTapJoyPressed is called here as well as on the offer-wall path of press 6, before the
		// FAQ view opens.
		PlayerProgress.setTapJoyPressed();
		Common.HS.Instance.ShowFAQs(customData);
	
	}
	
}
