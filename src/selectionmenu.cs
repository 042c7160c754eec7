/*
 * Draws a level-select screen with immediate-mode GUI. Start loads textures from Resources, sizes
 * the rects from the screen, and makes sure PlayerPrefs records at least one unlocked level. OnGUI
 * then draws the background, ten level buttons through Drawbutton, a back button, and the loading
 * image once a level is chosen. Levels up to the stored count are clickable and load the scene
 * whose build index equals the level number; the rest show a lock.
 */
using UnityEngine;

[System.Serializable]
public class selectionmenu : MonoBehaviour
{
	private int w;
	private int h;
	public Texture2D selectionmenutexture;
	public GUIStyle Levelstyle;
	public GUIStyle TextStyle;
	public Texture2D lockTex;
	public GUIStyle backbuttontex;
	public Texture2D loadtex;
	public Rect selectionmenurect;
	public Rect Levelrect;
	public Rect backbuttonrect;
	public Rect loadrect;
	bool Load;
	int LevelsUnlocked;
	
	public void Start ()
	{
		AdsManager.ShowBanner();
		w = Screen.width;
		h = Screen.height;
		this.Load=false;
		this.selectionmenutexture = Resources.Load("SelectionMenu/Levelbg")as Texture2D;
		this.backbuttontex.normal.background= Resources.Load("SelectionMenu/back_off")as Texture2D;
		this.lockTex = Resources.Load("SelectionMenu/locked")as Texture2D;
		this.loadtex=Resources.Load("SelectionMenu/load")as Texture2D;
		this.Levelstyle.normal.background=Resources.Load("SelectionMenu/L_bt_n")as Texture2D;
		this.Levelstyle.hover.background=Resources.Load("SelectionMenu/L_bt_h")as Texture2D;
		this.Levelstyle.active.background=Resources.Load("SelectionMenu/L_bt_h")as Texture2D;
		this.TextStyle.fontSize = GetFontSize(25);
		this.TextStyle.normal.textColor = Color.white;
		
		
		
		
		
        
		selectionmenurect = new Rect(0, 0, w, h);
		backbuttonrect = new Rect(w * 0.05f, h * 0.88f, w * 0.1f, h * 0.07f);
		loadrect = new Rect(w * 0.3f, h * 0.88f, w * 0.4f, h * 0.1f);
		
		
		// A missing key reads as 0, so this stores 1 and level 1 is always playable.
		if(PlayerPrefs.GetInt("UnlockedLevels", 0) == 0)
		{
			PlayerPrefs.SetInt("UnlockedLevels", 1);
			PlayerPrefs.Save();
		}
		
		LevelsUnlocked = PlayerPrefs.GetInt("UnlockedLevels");
	}
	
	public void OnGUI ()
	{
		GUI.DrawTexture(selectionmenurect, selectionmenutexture);
		this.Drawbutton(1);
		this.Drawbutton(2);
		this.Drawbutton(3);
		this.Drawbutton(4);
		this.Drawbutton(5);
		this.Drawbutton(6);
		this.Drawbutton(7);
		this.Drawbutton(8);
		this.Drawbutton(9);
		this.Drawbutton(10);
		
		if(GUI.Button(backbuttonrect, string.Empty, this.backbuttontex))
		{
			// Loads the scene at build index 0.
			Application.LoadLevel(0);
		}
		
		if(this.Load){
			GUI.DrawTexture(loadrect, this.loadtex);
		}
		
	}
	
	public virtual void  Drawbutton (int level)
	{
		// The original number is kept because level is reduced to a column index below.
		int levelNumber = level;
		int gap = (int)(w * 0.03f);
		int x = (int)(w * 0.15f);
		int y;
		
		// The rows are laid out as follows: levels 1–4 at 30% of the height, levels 5–6 at 50%
		// starting from 33% of the width, and levels 7–10 at 70%.
		if(level < 5) 
		{
			y = (int)(h * 0.3f);
		}
		else if(level < 7 && level >4) 
		{
			x = (int)(w * 0.33f);
			y = (int)(h * 0.5f);
			level -= 4;
		}
		else
		{
			x = (int)(w * 0.15f);
			y = (int)(h * 0.7f);
			level -= 6;
		}
			
		int width = (int)(w * 0.15f);
		int height = (int)(h * 0.1f);
		
		// Columns step by button width plus gap. For example, level 6 becomes column 2, so x is
		// 0.33w + 0.15w + 0.03w, which is 0.51w.
		Levelrect = new Rect(x + (level - 1) * (width + gap), y, width, height);
		// A level is clickable only if it is at or below the stored unlock count.
		if(levelNumber <= LevelsUnlocked)
		{
			if(GUI.Button(Levelrect, string.Empty, this.Levelstyle))
			{
				Load=true;
				
				Application.LoadLevel(levelNumber);
				showLoading();
			}
			GUI.Label(new Rect(Levelrect.x + Levelrect.width * 0.2f, Levelrect.y + Levelrect.height * 0.25f, Levelrect.width * 0.8f, Levelrect.height * 0.5f), "Level " + levelNumber, this.TextStyle);
		}
		else
		{
			GUI.DrawTexture(Levelrect, Levelstyle.normal.background);
			// The lock is a square 0.8 of the button height, centred horizontally and placed 10%
			// down from the top.
			GUI.DrawTexture(new Rect(Levelrect.x + (Levelrect.width * 0.5f - Levelrect.height * 0.8f * 0.5f), Levelrect.y + Levelrect.height * 0.1f, Levelrect.height * 0.8f, Levelrect.height * 0.8f), lockTex);
		}
		
	}

	
	public virtual int GetFontSize (int size)
	{
		// The font scales with the shorter screen side; for example, 1080 divided by 25 gives 43.
		return Mathf.Min(Screen.width,  Screen.height)/ size;
	}
	
	public virtual WaitForSeconds  showLoading ()
	{   
		
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	
		// The indicator is started, but nothing stops it here.
		return new WaitForSeconds (3);
	}
	
}
