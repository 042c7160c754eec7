/*
 * Draws a full-screen main menu with three image buttons through Unity's immediate-mode GUI: one
 * opens a store page in the browser, one shares a link through SocialNetworks, and one loads the
 * Selectionmenu scene. Start shows the banner ad, loads the button textures from Resources and
 * lays out every rect, and OnGUI then redraws the menu and polls the buttons on each GUI event.
 */
using UnityEngine;
[System.Serializable]
public class GameGUI : MonoBehaviour
{
	public Texture2D mainmenutexture;
	public GUIStyle playbuttonstyle;
	public GUIStyle morebuttonstyle;
	public GUIStyle sharebuttonstyle;
	public Rect mainmenurect;
	public Rect playbuttonrect; 
	public Rect morebuttonrect; 
	public Rect sharebuttonrect;  
	public void  Start ()
	{
		AdsManager.ShowBanner();
		mainmenutexture= Resources.Load ("GameGUI/UpdatedMenu") as Texture2D; 
		// The hover and active states share the _h texture, so a pressed button looks the same as
		// a hovered one.
		playbuttonstyle.normal.background = Resources.Load("GameGUI/play_n") as Texture2D;
		playbuttonstyle.hover.background = Resources.Load("GameGUI/play_h") as Texture2D;
		playbuttonstyle.active.background = Resources.Load("GameGUI/play_h") as Texture2D;
		morebuttonstyle.normal.background = Resources.Load("GameGUI/more_n") as Texture2D;
		morebuttonstyle.hover.background = Resources.Load("GameGUI/more_h") as Texture2D;
		morebuttonstyle.active.background = Resources.Load("GameGUI/more_h") as Texture2D;
		sharebuttonstyle.normal.background = Resources.Load("GameGUI/share_n") as Texture2D;
		sharebuttonstyle.hover.background = Resources.Load("GameGUI/share_h") as Texture2D;
		sharebuttonstyle.active.background = Resources.Load("GameGUI/share_h") as Texture2D;
		// Rects are fractions of the screen size read once in Start. For example, on 1280x720 the
		// play button is 320x144 at (896, 518).
		mainmenurect = new Rect (0, 0, Screen.width, Screen.height);
		morebuttonrect=new Rect(Screen.width*0.05f,Screen.height*0.75f,Screen.width*0.2f,Screen.height*0.15f);
		sharebuttonrect=new Rect(Screen.width*0.3f,Screen.height*0.75f,Screen.width*0.2f,Screen.height*0.15f);
		playbuttonrect=new Rect(Screen.width*0.7f,Screen.height*0.72f,Screen.width*0.25f,Screen.height*0.2f);
	}
	public void OnGUI()
	{
		GUI.DrawTexture(mainmenurect,mainmenutexture);
		if(GUI.Button(morebuttonrect, string.Empty, morebuttonstyle))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		}
		if(GUI.Button(sharebuttonrect, string.Empty, sharebuttonstyle))
		{
			SocialNetworks.ShareURL("Car Parking Unleashed", "https://play.google.com/store/apps/details?id=com.examplestudio.3dparking.carparkingunleashed");
		}
		if (GUI.Button(playbuttonrect, "",playbuttonstyle)) {
			showLoading();
			Application.LoadLevel ("Selectionmenu"); 
		}
	}
	public WaitForSeconds showLoading() {    
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		return new WaitForSeconds(3);
	}
}
