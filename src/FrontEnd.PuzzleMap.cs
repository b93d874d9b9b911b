/*
 * Builds the puzzle map's sprites once, up front. It first caches the UV bounds and frame size of
 * 101 atlas sub-textures, then clones a template atlas sprite into 180 clue-marker sprites (two
 * blocks of 15 by 6) and a 20 by 20 base grid. It also creates two hidden full-texture sprites for
 * a solved picture and its border, and ends with the map and background hidden. The three cached
 * arrays share the index of the name list, so a single index such as 0 or 52 picks both an icon's
 * UV rectangle and its size.
 */
using UnityEngine;
using System;
using P31RestKit;

public partial class FrontEnd : MonoBehaviour
{
	public void CreatePuzzleMap(NuiRoot root)
	{
		// The background container hangs under the given root, while every sprite below is
		// parented to the template sprite's parent instead.
		comp.puzzleBackgroundContainer = NuiContainer.Create("puzzleBackgroundContainer",new Vector2(0.0f,0f));
		comp.puzzleBackgroundContainer.parent = root;
		
		// Holds 180 slots: indices 0 to 89 are the vertical clue markers and 90 to 179 the
		// horizontal ones, offset by 15*6.
		puzzleColourClueSprites = new SuSprite[15*6*2];
		// Holds 400 cells stored row by row, at index column + row*20.
		puzzleMapIconSprites = new SuSprite[20*20];
		
		// Must match the name list, which holds exactly 101 entries; the loop reads spritenames[i]
		// for every i below this count.
		int nummapiconsprites = 101;
		puzzleMapIconSpritesminUV = new Vector2[nummapiconsprites];
		puzzleMapIconSpritesmaxUV = new Vector2[nummapiconsprites];
		puzzleMapIconSpritesSize = new Vector2[nummapiconsprites];
		
		string[] spritenames;
		
		
		// Order matters, because a name's position is its index in the cached arrays: index 0 is
		// Icon_Map_Al.png, used as the default cell icon and size, and index 52 is
		// Icon_Map_ClueBox.png, used for the clue markers. A name listed twice, such as
		// Icon_Map_Paused.png at 2 and 6, fills both slots with the same data.
		spritenames = new string[]{"Icon_Map_Al.png","Map_Star_n.png","Icon_Map_Paused.png",
		"Icon_Map_Ac.png","Icon_Map_Acs.png","Map_Selected_n.png","Icon_Map_Paused.png",
		"Icon_Map_Empty_new.png","Icon_Map_Empty_RightLine_new.png","Icon_Map_Empty_LeftLine_new.png",
		"Icon_Map_Empty_BottomLine_new.png","Icon_Map_Empty_TopLine_new.png","Icon_Map_Empty_BottomRight_new.png",
		"Icon_Map_Empty_BottomLeft_new.png","Icon_Map_Empty_TopRight_new.png","Icon_Map_Empty_TopLeft_new.png",
		"Icon_Map_Full_new.png","Icon_Map_Full_RightLine_new.png","Icon_Map_Full_LeftLine_new.png",
		"Icon_Map_Full_BottomLine_new.png","Icon_Map_Full_TopLine_new.png","Icon_Map_Full_BottomRight_new.png",
		"Icon_Map_Full_BottomLeft_new.png","Icon_Map_Full_TopRight_new.png","Icon_Map_Full_TopLeft_new.png",
		"Icon_Map_X_new.png","Icon_Map_X_RightLine_new.png","Icon_Map_X_LeftLine_new.png",
		"Icon_Map_X_BottomLine_new.png","Icon_Map_X_TopLine_new.png","Icon_Map_X_BottomRight_new.png",
		"Icon_Map_X_BottomLeft_new.png","Icon_Map_X_TopRight_new.png","Icon_Map_X_TopLeft_new.png",
		"Icon_Map_TFull_new.png","Icon_Map_TFull_RightLine_new.png","Icon_Map_TFull_LeftLine_new.png",
		"Icon_Map_TFull_BottomLine_new.png","Icon_Map_TFull_TopLine_new.png","Icon_Map_TFull_BottomRight_new.png",
		"Icon_Map_TFull_BottomLeft_new.png","Icon_Map_TFull_TopRight_new.png","Icon_Map_TFull_TopLeft_new.png",
		"Icon_Map_TX_new.png","Icon_Map_TX_RightLine_new.png","Icon_Map_TX_LeftLine_new.png",
		"Icon_Map_TX_BottomLine_new.png","Icon_Map_TX_TopLine_new.png","Icon_Map_TX_BottomRight_new.png",
		"Icon_Map_TX_BottomLeft_new.png","Icon_Map_TX_TopRight_new.png","Icon_Map_TX_TopLeft_new.png","Icon_Map_ClueBox.png",
		"Icon_Reveal0.png","Icon_Reveal1.png","Icon_Reveal2.png",
		"Icon_Reveal3.png","Icon_Reveal4.png","Icon_Reveal5.png",
		"Icon_Reveal6.png","Icon_Reveal7.png",
		"Map_SuperEasy_l.png","Map_SuperEasy_n.png","Map_Easy_l.png",
		"Map_Easy_n.png","Map_Normal_l.png","Map_Normal_n.png",
		"Map_Hard_l.png","Map_Hard_n.png","Map_SuperHard_l.png","Map_SuperHard_n.png",
		"Map_QuestionMarkSuperEasy_l.png","Map_PresentSuperEasy_l.png","Map_QuestionMarkEasy_l.png",
		"Map_PresentEasy_l.png","Map_QuestionMarkNormal_l.png","Map_PresentNormal_l.png",
		"Map_QuestionMarkHard_l.png","Map_PresentHard_l.png","Map_QuestionMarkSuperHard_l.png",
		"Map_PresentSuperHard_l.png","Map_PlayAdSuperEasy_l.png","Map_PlayAdSuperEasy_l.png",
		"Map_PlayAdEasy_l.png","Map_PlayAdEasy_l.png","Map_PlayAdNormal_l.png",
		"Map_PlayAdNormal_l.png","Map_PlayAdHard_l.png","Map_PlayAdHard_l.png",
		"Map_PlayAdSuperHard_l.png","Map_PlayAdSuperHard_l.png","Map_UnlockedSuperEasy_l.png","Map_UnlockedSuperEasy_lp.png",
		"Map_UnlockedEasy_l.png","Map_UnlockedEasy_lp.png","Map_UnlockedNormal_l.png","Map_UnlockedNormal_lp.png",
		"Map_UnlockedHard_l.png","Map_UnlockedHard_lp.png","Map_UnlockedSuperHard_l.png","Map_UnlockedSuperHard_lp.png"
		};
		
		Transform atlasparent = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;

		TextureAtlas gridtextureatlas = Example.comp.gridBlendRenderer.textureAtlas;


		Vector2 uvmin = Vector2.zero;
		Vector2 uvmax = Vector2.one;
		Vector2 framesize;

		
		for(int i = 0; i < nummapiconsprites; i++)
		{
			TextureAtlas.SubTexture subtexture = gridtextureatlas.GetSubTexture(spritenames[i]);
			uvmin = subtexture.uvMin;
			uvmax = subtexture.uvMax;
			// Size comes from the sub-texture's frame in atlas pixels and later becomes each
			// sprite's on-screen size.
			framesize = new Vector2(subtexture.frame.width,subtexture.frame.height);
			
			puzzleMapIconSpritesminUV[i] = uvmin;
			puzzleMapIconSpritesmaxUV[i] = uvmax;
			puzzleMapIconSpritesSize[i] = framesize;
		}
		
		/// Vertical Clue sprites		
		Vector2 pos;
		// Fifteen columns step right by the cell pitch 32.965, and each column's 6 slots step down
		// by 24.723751. For example, i=2, j=3 lands at x = -149.175 + 65.93 = -83.245, y = 315.035
		// - 74.171 = 240.864, stored at index 15.
		pos.x = -149.1750f;
		for(int i = 0; i < 15; i++)
		{
			pos.y = 315.035f;
			for(int j = 0; j < 6; j++)
			{
				SuSprite newobject;
				string gameobjectname =  String.Format("{0},{1}",j,i);
				newobject = Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
				newobject.name = gameobjectname;
				
				newobject.transform.parent = atlasparent;
				newobject.transform.localPosition = new Vector3(pos.x,pos.y,0.0f);
				newobject.size = puzzleMapIconSpritesSize[0];
				//this graphic is very off, need to adjust to fit in the cell
				newobject.size.x *= 0.8f;
				newobject.size.y *= 0.6f;
				newobject.minUV = puzzleMapIconSpritesminUV[52];
				newobject.maxUV = puzzleMapIconSpritesmaxUV[52];
				
				puzzleColourClueSprites[i*6+j] = newobject;
				pos.y -= 24.723751f;
			}
			pos.x += 32.965f;
		}

		/// Horizontal Clue sprites
		pos.y = 319.035f;
		// 164.825 is 5 × 32.965, so the first horizontal row starts five cell pitches below the
		// grid's top row, at y = 154.21.
		pos.y -= 164.825f;
		for(int i = 0; i < 15; i++)
		{
			// Each row's 6 slots run right from -310 in steps of 24.723751, ending near -186.38.
			pos.x = -310.0f;
			for(int j = 0; j < 6; j++)
			{		
				SuSprite newobject;
				string gameobjectname =  String.Format("{0},{1}",j,i);
				newobject = Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
				newobject.name = gameobjectname;
				
				newobject.transform.parent = atlasparent;
				newobject.transform.localPosition = new Vector3(pos.x,pos.y,0.0f);
				newobject.size = puzzleMapIconSpritesSize[0];
				//this graphic is very off, need to adjust to fit in the cell
				newobject.size.x *= 0.6f;
				newobject.size.y *= 0.8f;
				newobject.minUV = puzzleMapIconSpritesminUV[52];
				newobject.maxUV = puzzleMapIconSpritesmaxUV[52];				
				
				puzzleColourClueSprites[i*6+j+15*6] = newobject;
				pos.x += 24.723751f;
			}
			pos.y -= 32.965f;
		}

		/// big square, base map
		pos.y = 319.035f;
		// Twenty rows start at y = 319.035 and twenty columns at x = -314, so the last cell sits
		// at (312.335, -307.3) after 19 steps of 32.965.
		for(int i = 0; i < 20; i++)
		{
			pos.x = -314.0f;
			for(int j = 0; j < 20; j++)
			{
				SuSprite newobject;
				string gameobjectname =  String.Format("{0},{1}",j,i);
				newobject = Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
				newobject.name = gameobjectname;
				
				newobject.transform.parent = atlasparent;
				// Grid cells use z = 1 while the clue markers use z = 0, so the two layers sit at
				// different depths.
				newobject.transform.localPosition = new Vector3(pos.x,pos.y,1.0f);
				newobject.size = puzzleMapIconSpritesSize[0];
				newobject.minUV = puzzleMapIconSpritesminUV[0];
				newobject.maxUV = puzzleMapIconSpritesmaxUV[0];
				
				puzzleMapIconSprites[j+i*20] = newobject;
				pos.x += 32.965f;
			}
			pos.y -= 32.965f;
		}

		atlasparent = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
				
		SuSprite solvedjigsawpicborder = Instantiate(SpriteExample.instance.TitleSpriteToClone);
		solvedjigsawpicborder.name = "solvedpuzzlepicborder";
		solvedjigsawpicborder.transform.parent = atlasparent;
		solvedjigsawpicborder.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		// The border is 15 cell pitches square, 494.475 units, centred on the parent's origin.
		float solvedjigsawpicwidth = 15.0f*32.965f;
		solvedjigsawpicborder.size = new Vector2(solvedjigsawpicwidth,solvedjigsawpicwidth);
		// These sprites show their whole texture, UV 0 to 1, rather than an atlas sub-rectangle.
		uvmin = Vector2.zero;
		uvmax = Vector2.one;
		solvedjigsawpicborder.minUV = uvmin;
		solvedjigsawpicborder.maxUV = uvmax;
		// Both picture sprites start inactive and are kept only through their fields.
		solvedjigsawpicborder.gameObject.SetActive(false);
		solvedpuzzlepicborder = solvedjigsawpicborder;
		

		atlasparent = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;

		SuSprite solvedpuzzlepic = Instantiate(SpriteExample.instance.TitleSpriteToClone);
		solvedpuzzlepic.name = "solvedpuzzlepic";
		solvedpuzzlepic.transform.parent = atlasparent;
		solvedpuzzlepic.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		float photowidth = 15.0f*32.965f;

		solvedpuzzlepic.size = new Vector2(photowidth,photowidth);
		uvmin = Vector2.zero;
		uvmax = Vector2.one;
		solvedpuzzlepic.minUV = uvmin;
		solvedpuzzlepic.maxUV = uvmax;
		solvedpuzzlepic.gameObject.SetActive(false);
		// The local variable shadows the field of the same name, so `this.` is needed to store it.
		this.solvedpuzzlepic = solvedpuzzlepic;
		
		// The map container is hidden first, then the background container created at the start.
		SetpuzzleMapContainerHiddenRecursive(true);
		puzzleBackgroundContainer.hiddenRecursive = true;
	}
}
