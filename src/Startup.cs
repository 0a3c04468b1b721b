using UnityEngine;

public class Startup: MonoBehaviour {
	public GUIStyle startgameStyle;
	public GUIStyle quitStyle;
	public GUIStyle textStyle;
	public GUIStyle blackStyle;
	public GUIStyle continueStyle;
	public Texture2D background;
	private int level;
	private int target;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;
	private int levelEndScore;
	private int highScore;
	private int buttonHeight;
	private int buttonWidth;
	private int incFactor=20;
	public int Select_timer;
	public bool isClicked=false;
	//start code for dropdown menu list

	//if true, the list is displayed allowing the player to make a new selection.
	//otherwise, the list is hidden.
	private bool showList=false;
	private int listEntry=1;
	private GUIContent[] list;


	public GUIStyle listStyle;
	private bool picked=false;
	[System.NonSerialized]
	public static int listEntrySelected = 0;


	public GUIContent[] listColours;
		//The dropdown list hash name. You can use any integer value with this variable
	public int dropdownListHash = "DropdownList".GetHashCode();

	//end code for dropdown menu

	[System.NonSerialized]
	public static int defaultEntryNumber = 1;

	/// <summary>
	/// A Timer of 120 with a saved Target of 70 reads back here as target 70.
	/// </summary>
	public void Start () {
		highScore=PlayerPrefs.GetInt("HighScore", 0);		
		buttonHeight=Screen.height / 12;
		// Buttons keep a 3.54 to 1 shape, so a 720-pixel screen gives 60 by 212.
		buttonWidth=(int)(buttonHeight*3.54f);
		level =PlayerPrefs.GetInt("Level", 1);
		levelEndScore=PlayerPrefs.GetInt("LevelEndScore", 0);
		target=PlayerPrefs.GetInt("Target");
	}
	
	public void Update () {
		if (Input.GetKey(KeyCode.Escape))
		{
			print("Quit");
			// Everything else stored is wiped, including Timer, Score and the isShield, isBomb and
			// isBonus flags. Only these four values, read in Start, survive.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Level",level);
			PlayerPrefs.SetInt("LevelEndScore",levelEndScore);
			PlayerPrefs.SetInt("HighScore",highScore);
			PlayerPrefs.SetInt("Target",target);
			Application.Quit();
		}
	}
	
	public void OnGUI () {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
		GUI.BeginGroup(new Rect (Screen.width/2-buttonWidth/2, (Screen.height / 5.5f)+40,buttonWidth , Screen.height-Screen.height / 5.5f));
		// Drawn twice 3 pixels apart, so the black copy shows as a shadow.
		GUI.Label(new Rect(0,0,buttonWidth,40),"Stage 1",blackStyle);
		GUI.Label(new Rect(0,3,buttonWidth,40),"Stage 1",textStyle);
		
		// Timer to Target pairs are 50 to 50, 60 to 55, 90 to 60, 120 to 70 and 150 to 80.
		// set_target and List hold the same table and must stay in step.
		int i=PlayerPrefs.GetInt("Timer");
		if (i == 50)
		{
		GUI.Label(new Rect(0,40,buttonWidth,40),"Target : 50",blackStyle);
		GUI.Label(new Rect(0,43,buttonWidth,40),"Target : 50",textStyle);
		}
		else
		if (i == 60)
		{
		GUI.Label(new Rect(0,40,buttonWidth,40),"Target : 55",blackStyle);
		GUI.Label(new Rect(0,43,buttonWidth,40),"Target : 55",textStyle);
		}
		else
		if (i == 90)
		{
		GUI.Label(new Rect(0,40,buttonWidth,40),"Target : 60",blackStyle);
		GUI.Label(new Rect(0,43,buttonWidth,40),"Target : 60",textStyle);
		}else
		if (i == 120)
		{
		GUI.Label(new Rect(0,40,buttonWidth,40),"Target : 70",blackStyle);
		GUI.Label(new Rect(0,43,buttonWidth,40),"Target : 70",textStyle);
		}else
		if (i == 150)
		{
		GUI.Label(new Rect(0,40,buttonWidth,40),"Target : 80",blackStyle);
		GUI.Label(new Rect(0,43,buttonWidth,40),"Target : 80",textStyle);
		}
	
		// Continue only appears once a level has ended with a score. New Game always takes the
		// lower slot.
		if(levelEndScore>0)
		{
		if (GUI.Button(new Rect(0,0+ 80 ,buttonWidth,buttonHeight),string.Empty, continueStyle)) {
			if(level>=shieldLevel)
				PlayerPrefs.SetInt("isShield",1);
			if(level>=bombLevel)
				PlayerPrefs.SetInt("isBomb",1);
			// bonusLevelInterval must not be 0 or the modulo throws. With 3, levels 3, 6 and 9 get
			// the bonus.
			if(level>0&&level%bonusLevelInterval==0)
				PlayerPrefs.SetInt("isBonus",1);
			PlayerPrefs.SetInt("Target",target);
			PlayerPrefs.SetInt("Score",levelEndScore);
			Application.LoadLevel("Main");
		}		
		if (GUI.Button(new Rect(0, buttonHeight + 95, buttonWidth, buttonHeight),string.Empty, startgameStyle)) {
			set_target();
			PlayerPrefs.SetInt("Score",0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target",PlayerPrefs.GetInt("Target"));
			PlayerPrefs.SetInt("TimeLimit",PlayerPrefs.GetInt("Timer"));
			PlayerPrefs.SetInt("isBomb",0);
			PlayerPrefs.SetInt("isShield",0);
			PlayerPrefs.SetInt("isBonus",0);
			Application.LoadLevel("Main");
		}
		}
		else
		{
			if (GUI.Button(new Rect(0, buttonHeight + 95, buttonWidth, buttonHeight),string.Empty, startgameStyle)) {
			
			set_target();
			PlayerPrefs.SetInt("Score",0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target",PlayerPrefs.GetInt("Target"));
			PlayerPrefs.SetInt("TimeLimit",PlayerPrefs.GetInt("Timer"));
			PlayerPrefs.SetInt("isBomb",0);
			PlayerPrefs.SetInt("isShield",0);
			PlayerPrefs.SetInt("isBonus",0);
			Application.LoadLevel("Main");
		}

		}


		if (GUI.Button(new Rect(0, 2 * buttonHeight + 110, buttonWidth, buttonHeight),string.Empty, quitStyle)) {
			
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Level",level);
			PlayerPrefs.SetInt("LevelEndScore",levelEndScore);
			PlayerPrefs.SetInt("HighScore",highScore);
			PlayerPrefs.SetInt("Target",target);
			Application.Quit();
		}
		GUI.EndGroup();
		
		//Code for Dropdown menu

		List(new Rect(Screen.width*0.4f,Screen.height*0.7f,Screen.width*0.2f,Screen.height*0.07f), showList, listEntry, new GUIContent(listColours[listEntrySelected].text), listColours, "button", "box", listStyle);
		
	}

	public void set_target () {
		int i = PlayerPrefs.GetInt("Timer");	
		// Any other Timer, including the 0 read when unset, leaves the stored Target as it was.
		if (i == 50)
		PlayerPrefs.SetInt("Target",50);
		else
		if (i == 60)
		PlayerPrefs.SetInt("Target",55);
		else
		if (i == 90)
		PlayerPrefs.SetInt("Target",60);
		if (i == 120)
		PlayerPrefs.SetInt("Target",70);
		if (i == 150)
		PlayerPrefs.SetInt("Target",80);


	}
	
	public void List (Rect position, bool expandList, int listEntry, GUIContent defaultListEntry, GUIContent[] listToUse, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle) {

		// The ID depends on call order within OnGUI, so List must be reached the same way on every
		// pass.
		int controlID = GUIUtility.GetControlID(dropdownListHash, FocusType.Passive);
		bool useTheEvent = false;

		//These cases manage how the dropdown list reacts with other controls in the scene.
		//If the player clicks on the control and the list is closed, it forces the dropdown to be the focused control.
		//The second case makes the dropdown the focused control when the player clicks off.
		if (Event.current.GetTypeForControl(controlID) == EventType.MouseDown && position.Contains(Event.current.mousePosition)) {
			GUIUtility.hotControl = controlID;
			// showList was already passed in as expandList, so the list opens or closes on the
			// next OnGUI pass.
			showList = !showList;
		}
		if (Event.current.GetTypeForControl(controlID) == EventType.MouseDown && !position.Contains(Event.current.mousePosition)) {
			GUIUtility.hotControl = controlID;
		}

		//Create the button that is always at the top. If the list is hidden, this button will default to the default entry number option
		//set above. Otherwise, it will reflect the last entry the player selected.
		GUI.Label(position, defaultListEntry, buttonStyle);

		//If the list is expanded, show the list in a box below the button...
		if(expandList) {
			// Placed 40 pixels below the button, with one row height per entry: five 30-pixel rows
			// give a 150-pixel box.
			Rect boxRect = new Rect(position.x, position.y+40, position.width,
				listStyle.CalcHeight(listToUse[0],1.0f) * listToUse.Length);
			GUI.Box(boxRect, "", boxStyle);
			listEntrySelected = GUI.SelectionGrid(boxRect, listEntrySelected, listToUse, 1, listStyle);
			listEntry = listEntrySelected;
			
			// Entry 0, labelled Select Timer, stores Timer 50. These writes repeat on every pass
			// while the list is open.
			if(listEntry==0)
			{
			PlayerPrefs.SetInt("Timer",50);
			PlayerPrefs.SetInt("Target",50);
			}
			else
			if(listEntry==1)
			{
			PlayerPrefs.SetInt("Timer",60);
			PlayerPrefs.SetInt("Target",55);
			}
			else
			if(listEntry==2)
			{
			PlayerPrefs.SetInt("Timer",90);
			PlayerPrefs.SetInt("Target",60);
			}
			else
			if(listEntry==3)
			{
			PlayerPrefs.SetInt("Timer",120);
			PlayerPrefs.SetInt("Target",70);
			}
			else
			if(listEntry==4)
			{
			PlayerPrefs.SetInt("Timer",150);
			PlayerPrefs.SetInt("Target",80);
			} 
 //Close the list if the player selects a list option from the list.

			if(listEntrySelected != defaultEntryNumber && !position.Contains(Event.current.mousePosition)) {
				GUIUtility.hotControl = controlID;
				showList = !showList;
				defaultEntryNumber = listEntrySelected;
			}
		}
	}
	
	public void Main() {
		// Index order must match the 0 to 4 cases in List.
		listColours = new GUIContent[5];
    	listColours [0] = new GUIContent ("Select Timer");
    	listColours [1] = new GUIContent ("60");
    	listColours [2] = new GUIContent ("90");
    	listColours [3] = new GUIContent ("120");
    	listColours [4] = new GUIContent ("150");
	}	
}
