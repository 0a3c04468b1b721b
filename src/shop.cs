/*
 * Draws an in-game shop with Unity's immediate-mode GUI while GameController.showInAppScreen is
 * set. It offers a health upgrade, a silenced barrel, grenade packs and a switch back to the
 * unsilenced barrel. Start fixes prices, loads the saved health count and builds the back-button
 * rectangles; OnGUI then redraws the item slots, plus whichever dialogues their boolean flags
 * open, on every GUI event. A purchase subtracts the price from GameController.score, writes the
 * new balance and ownership flags to PlayerPrefs and reads the score back, so later sessions see
 * the same state through those keys. Confirmations close through their OK buttons or the Invoke
 * callbacks isPurchaseboolfalse and congratshelathfalse.
 */
using UnityEngine; 
using System.Xml.Serialization;

[System.Serializable]
public class shop : MonoBehaviour {
	
	
	
/// <summary>
/// Prices are assigned in Start, not here; every grenade pack in OnGUI is charged grenadePrice1.
/// </summary>
int HealthPrice;
int barrelPrice;
int grenadePrice1;
int grenadePrice2;
int grenadePrice3;
/// <summary>
/// Reused scratch value: after a purchase it holds score minus price, and in a short-of-cash
/// dialogue it holds price minus score for the You need labels.
/// </summary>
int TotalBalnce;
int count;
int remainingScore;
/// <summary>
/// isHealth, isBarrel, isPurchase and isHealthPurchase each keep one dialogue drawn across OnGUI
/// calls until a button or an Invoke callback clears it.
/// </summary>
bool isHealth;
bool isUnsilencered;
bool isBarrel;
bool isShop;
bool isPurchase;
bool isHealthPurchase;
bool firstTime;
bool showAmmo;
bool showBarrel;
bool showCap;
/// <summary>
/// healthCount is loaded from the myhealthCount key in Start, while barrelCount and grenadeCount
/// restart at 0 each time Start runs.
/// </summary>
int healthCount;
int barrelCount;
int grenadeCount;
public Texture texBg;
public Texture BlankBg;
public Texture centerBg;
public Texture gunBg1;
public Texture gunBg2;
public Texture gunBg3;
public Texture cashtex;
public Texture shoptexture;
public Texture lockBarrel;
public Texture tickmarked;
public Texture grenadelock;
public Texture fadedgrenade;
bool showShop;
/// <summary>
/// grenadeDialogue opens the pack chooser, onlyshowGrenadeBg the grenade shortfall notice, and
/// freegrenadesavailable the notice shown when free grenades are not marked gained.
/// </summary>
bool grenadeDialogue;
bool onlyshowGrenadeBg;
bool purchasedgrenade;
bool freegrenadesavailable;

public GUISkin skin;

/// <summary>
/// Back-button rectangles: OnGUI swaps to the larger bigbackRect while the pointer is over
/// smallbackRect.
/// </summary>
Rect smallbackRect;
	Rect bigbackRect;
	public Texture silenceredimage;
	public Texture unsilenceredimage;
	public Texture healthtexture;

	void Start () {
	
		isBarrel = false;
		isHealth = false;
		isUnsilencered = false;
		// Label font size follows screen height, e.g. 1080 * 0.04 = 43.2, truncated to 43 by the
		// cast.
		skin.customStyles[8].fontSize =(int)(Screen.height*0.04f);
		barrelPrice = 6000;
		barrelCount = 0;
		HealthPrice = 5000;
		grenadePrice1 = 3000;
		healthCount = PlayerPrefs.GetInt("myhealthCount");
		grenadeCount = 0;
		showBarrel = true;
		showShop = true;		
		isHealthPurchase = false;
		grenadeDialogue = false;
		onlyshowGrenadeBg = false;
		freegrenadesavailable = false;
	
		isPurchase = false;
		purchasedgrenade = false;
		// Height is a third of the width, keeping a 3:1 shape; at 1920x1080 the small rect is
		// 249.6 x 83.2 at (230.4, 777.6) and the big one 288 x 96 at (220.8, 772.2), slightly up
		// and left of it.
		smallbackRect = new Rect(Screen.width*0.12f,Screen.height*0.72f ,Screen.width*0.13f,Screen.width*0.13f*1/3);
		 
		 bigbackRect = new Rect((Screen.width*0.115f),(Screen.height*0.715f),(Screen.width*0.15f),(Screen.width*0.15f*1/3));
		isShop = true;
		
		myHealthTimer = 2;
}	
	float myHealthTimer;
	
	void Update () {
			 

	}
	
/// <summary>
/// Unity calls OnGUI for each GUI event, often several times per frame, so every draw and flag test
/// here repeats; state between calls lives only in the fields and PlayerPrefs.
/// </summary>
void OnGUI(){
	// The hit test uses smallbackRect even while the big one is drawn, so only the small area
	// counts as hovering.
	Rect r = smallbackRect;
	if(smallbackRect. Contains(Event. current. mousePosition))r = bigbackRect;
		
	if(GameController.showInAppScreen){
	 				// The backdrop has a 90:47 aspect; at 1920x1080 it is 1516.8 x 802.1, at x =
	 				// (1920 - 1536) / 2 = 192 and y = (1080 - 802.1) / 2, about 139.
	 				GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*47/90))/2,(Screen.width*0.79f),(Screen.width*0.8f*47/90)),shoptexture);
		
			
			// Right-hand slot: once the silenced barrel is owned it becomes a button, and clicking
			// it stores barrelGained as False, so from the next GUI event the middle slot is a buy
			// button again and this one a plain image.
			if(PlayerPrefs.GetString("barrelGained")=="True"){
				if(GUI.Button(new Rect(Screen.width*0.69f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),"",skin.customStyles[22])){
					PlayerPrefs.SetString("barrelGained","False");
					PlayerPrefs.Save();
					
					isUnsilencered = true;
				}
			
			}
			else{
	 			GUI.DrawTexture(new Rect(Screen.width*0.69f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),unsilenceredimage);
			}
		
	 			// Nothing in this class clears isUnsilencered after Start, so once set the tick
	 			// stays on this slot for the component's lifetime.
	 			if(isUnsilencered)GUI.DrawTexture(new Rect(Screen.width*0.72f,Screen.height*0.4f,Screen.width*0.09f,Screen.width*0.09f*40/48),tickmarked);
				
				
			// With free grenades gained, a click opens the chooser if the score covers one pack;
			// otherwise it records the shortfall and opens the notice, unless the chooser is
			// already open.
			if(PlayerPrefs.GetString("FreeGrenadesGained") =="True"){
				if(GUI.Button(new Rect(Screen.width*0.33f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),"",skin.customStyles[21])){
				
						if(GameController.score>=grenadePrice1){
					       grenadeDialogue = true;
					}
					else{
						if(!grenadeDialogue){
							// Example: price 3000 and score 1200 give 1800, which the
							// onlyshowGrenadeBg notice prints.
							TotalBalnce = grenadePrice1-GameController.score;
							onlyshowGrenadeBg = true;
						}
					}
				}
			}
			else{
				// Any stored value other than the exact string True, including a key never
				// written, lands here.
				if(GUI.Button(new Rect(Screen.width*0.33f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),"",skin.customStyles[21])){
					
						freegrenadesavailable = true;
				}
			}
			
			// Middle slot: the owned barrel is drawn with a tick; otherwise the slot is a button
			// opening the barrel dialogue.
			if(PlayerPrefs.GetString("barrelGained")=="True"){
				 GUI.DrawTexture(new Rect(Screen.width*0.51f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),silenceredimage);
				 GUI.DrawTexture(new Rect(Screen.width*0.54f,Screen.height*0.4f,Screen.width*0.09f,Screen.width*0.09f*40/48),tickmarked);
			}
			else if(GUI.Button(new Rect(Screen.width*0.51f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),"",skin.customStyles[20])){
						isBarrel = true;
			}
			
			if(GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.3f,Screen.width*0.15f,Screen.width*0.15f*238/191),"",skin.customStyles[12])){
				isHealth = true;
			}
				
			if(isHealth){
					GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.6f),centerBg);
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.32f,Screen.width*0.6f,Screen.height*0.6f),"Add your health to gain more"+"\n"+"power.",skin.customStyles[8]);
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.45f,Screen.width*0.6f,Screen.height*0.6f),"Upgrade cost is: "+HealthPrice,skin.customStyles[8]);
					
					if(GameController.score >=HealthPrice){
						    print("parent");
								if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.585f,Screen.width*0.17f,Screen.height*0.12f),"",skin.customStyles[11])){
									print("i m in");
									// MAX_HEALTH is set to a flat 1000, then the new balance
									// round-trips through the score key so GameController.score
									// equals what was saved; remaining gets the same value.
									GameController.MAX_HEALTH = 1000;
									TotalBalnce = GameController.score-HealthPrice;
									print(TotalBalnce);
									PlayerPrefs.SetInt("score",TotalBalnce);
									PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score");
						    		remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
									// healthCount starts from the saved count in Start, so this
									// adds to the purchases of earlier sessions.
									healthCount += 1;
									PlayerPrefs.SetInt("myhealthCount",healthCount);
									PlayerPrefs.Save();
								
								isHealthPurchase = true;
								isHealth = false;
								}
					}
					else{
						    print("i m not in");
							// Recomputed on every GUI call: score 3200 against price 5000 reads
							// You need 1800 more cash.
							TotalBalnce = HealthPrice-GameController.score;
						  	GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.5f,Screen.width*0.6f,Screen.height*0.6f),"You need "+TotalBalnce+" more cash",skin.customStyles[8]);
							// In the short-of-cash branch this button only logs.
							if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.585f,Screen.width*0.17f,Screen.height*0.12f),"",skin.customStyles[9])){
									print("m conflicting");
							}
					}
					
					
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.585f,Screen.width*0.17f,Screen.height*0.12f),"",skin.customStyles[10])){
						print("you cancelled it");
						isHealth = false;
					}
				
			}
				
			// Health confirmation, closed by its OK button or by congratshelathfalse half a second
			// after the Invoke below.
			if(isHealthPurchase){
				isHealth = false;
				GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.6f),centerBg);
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.4f,Screen.width*0.6f,Screen.height*0.6f),"Congrats You have purchased health kit",skin.customStyles[8]);
					if(GUI.Button(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.09f,Screen.width*0.09f*58/96),"",skin.customStyles[18])){
			 					isHealthPurchase = false;
					}	
					// Issued again on each OnGUI call while the confirmation shows, so several
					// calls can be queued; each only clears the two health flags.
					Invoke("congratshelathfalse",0.5f);
			}
			
			// Its OK button is the only thing in this class that clears freegrenadesavailable.
			if(freegrenadesavailable){
				GUI.DrawTexture(new Rect(Screen.width*0.3f,Screen.height*0.35f,Screen.width*0.4f,Screen.height*0.4f),centerBg);
					GUI.Label(new Rect(Screen.width*0.39f,Screen.height*0.42f,Screen.width*0.6f,Screen.height*0.6f),"Use grenades",skin.customStyles[8]);
					GUI.Label(new Rect(Screen.width*0.39f,Screen.height*0.5f,Screen.width*0.6f,Screen.height*0.6f),"available in kit",skin.customStyles[8]);
					if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.1f*58/96),"",skin.customStyles[18])){
					 		freegrenadesavailable = false;
					}
			}
			
			if(isBarrel){
					GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.6f),centerBg);
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.32f,Screen.width*0.6f,Screen.height*0.6f),"Upgarde your Barrel to shoot enemies"+"\n"+"with more silence.",skin.customStyles[8]);
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.45f,Screen.width*0.6f,Screen.height*0.6f),"Upgrade cost is: "+barrelPrice,skin.customStyles[8]);
					
					// barrelCount starts at 0 in Start, which allows one barrel per component
					// lifetime. Across sessions, the barrelGained check at the silencer slot hides
					// this buy button instead. The shortfall shows only when the score is short.
					if(GameController.score >= barrelPrice && barrelCount<1){
						    print("parent");
								if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.585f,Screen.width*0.17f,Screen.height*0.12f),"",skin.customStyles[11])){
									print("i m in");
									TotalBalnce = GameController.score-barrelPrice;
									print(TotalBalnce);
									// From the next GUI event this switches the middle slot to the
									// owned image and the right slot to its switch-back button.
									PlayerPrefs.SetString("barrelGained","True");
									PlayerPrefs.Save();
									// The new balance is written under score1+2, not score, and
									// read back from there into GameController.score.
									PlayerPrefs.SetInt("score1+2",TotalBalnce);
									PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score1+2");
									remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
									barrelCount += 1;
									PlayerPrefs.SetInt("mybarrelCount",barrelCount);
									PlayerPrefs.Save();
							
								// The barrel dialogue stays open under the confirmation until
								// isPurchaseboolfalse closes both.
								isPurchase = true;
								}
					}
					else if(GameController.score < barrelPrice){
						    print("i m not in");
							TotalBalnce = barrelPrice-GameController.score;
						  	GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.5f,Screen.width*0.6f,Screen.height*0.6f),"You need "+TotalBalnce+" more cash",skin.customStyles[8]);
							if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.585f,Screen.width*0.17f,Screen.height*0.12f),"",skin.customStyles[9])){
										print("m conflicting");
							}
					}
							
							
					// Cancel clears isBarrel only; isPurchase is cleared by isPurchaseboolfalse.
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.585f,Screen.width*0.17f,Screen.height*0.12f),"",skin.customStyles[10])){
							print("you cancelled it");
							isBarrel = false;
					}
				
		
				// The Invoke is issued on each GUI call while shown; the first to fire after one
				// second closes this and the dialogue.
				if(isPurchase){
			 				GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.6f),centerBg);
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.5f,Screen.width*0.6f,Screen.height*0.6f),"Congrats You have purchased barrel",skin.customStyles[8]);
					
					Invoke("isPurchaseboolfalse",1);
				}
		 	}
		
			
			// Drawn after the slot buttons, so it appears over them; pack two sits at 0.45 and
			// pack three at 0.55 of the width.
			if(grenadeDialogue == true){
				
							
					GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.6f),centerBg);
					GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.32f,Screen.width*0.6f,Screen.height*0.6f),"Upgarde your grenade for"+"\n"+"massive explosion.",skin.customStyles[8]);
					
				// Shown only while the score covers the price; buying other packs in the dialogue
				// can take it below.
				if(GameController.score >= grenadePrice1 && GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.1f*58/96),"",skin.customStyles[15])){
					
					// Sets the stock to a flat 3 rather than adding to it.
					PlayerPrefs.SetInt("level1grenadeno",3);
					PlayerPrefs.Save();
					// grenadeCount mirrors the 3 and is saved under level1grenadenopurchase, and
					// grenadePurchased records that a pack was bought.
					grenadeCount = 3;
					PlayerPrefs.SetInt("level1grenadenopurchase",grenadeCount);
						PlayerPrefs.Save();
					TotalBalnce = GameController.score-grenadePrice1;
												print(TotalBalnce);
												PlayerPrefs.SetString("grenadePurchased","True");
												PlayerPrefs.Save();
												PlayerPrefs.SetInt("score",TotalBalnce);
												PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score");
									remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
									
					// Buying the first pack closes the chooser, so packs two and three need it
					// reopened from the slot.
					grenadeDialogue = false;
					
				}
				// Pack two shows when the score covers two packs and level1grenade2 is stored
				// exactly as False; a key never written does not match. Example: score 7000
				// passes, and buying leaves 4000.
				if(GameController.score >= grenadePrice1+grenadePrice1 && PlayerPrefs.GetString("level1grenade2")=="False"){
					
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.5f,Screen.width*0.09f,Screen.height*0.09f*90/50),"",skin.customStyles[16])){
						// Each further pack adds one to the saved stock, whichever session
						// bought the earlier packs.
						grenadeCount = PlayerPrefs.GetInt("level1grenadeno") + 1;
						PlayerPrefs.SetInt("level1grenadeno",grenadeCount);
						PlayerPrefs.Save();
						// Though the threshold above is twice the price, one grenadePrice1 is
						// deducted.
						TotalBalnce = GameController.score-grenadePrice1;
												print(TotalBalnce);
												PlayerPrefs.SetString("level1grenade2","True");
												PlayerPrefs.Save();
												PlayerPrefs.SetInt("score",TotalBalnce);
												PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score");
									remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
					}
		} 
				
				// Second route to the pack two button: one price of score is enough once
				// level1grenade1 is True.
				if((GameController.score >= grenadePrice1)&&(PlayerPrefs.GetString("level1grenade1")=="True") && PlayerPrefs.GetString("level1grenade2")=="False"){
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.5f,Screen.width*0.09f,Screen.height*0.09f*90/50),"",skin.customStyles[16])){
						grenadeCount = PlayerPrefs.GetInt("level1grenadeno") + 1;
						PlayerPrefs.SetInt("level1grenadeno",grenadeCount);
						PlayerPrefs.Save();
						TotalBalnce = GameController.score-grenadePrice1;
												print(TotalBalnce);
												PlayerPrefs.SetString("level1grenade2","True");
												PlayerPrefs.Save();
												PlayerPrefs.SetInt("score",TotalBalnce);
												PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score");
									remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
					}
				}
			// Once pack two is bought the faded image covers its slot, and neither route offers it
			// since level1grenade2 is no longer False.
			if(PlayerPrefs.GetString("level1grenade2")=="True"){
							GUI.DrawTexture(new Rect(Screen.width*0.45f,Screen.height*0.5f,Screen.width*0.09f,Screen.height*0.09f*90/50),fadedgrenade);
				}
		// Pack three needs 9000, or 3000 once pack two is bought (next block); the 4000 left in
		// the pack two example passes that second route.
		if(GameController.score >= grenadePrice1+grenadePrice1+grenadePrice1 && PlayerPrefs.GetString("level1grenade3")=="False"){
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.5f,Screen.width*0.09f,Screen.height*0.09f*90/50),"",skin.customStyles[17])){
						grenadeCount = PlayerPrefs.GetInt("level1grenadeno") + 1;
						PlayerPrefs.SetInt("level1grenadeno",grenadeCount);
						PlayerPrefs.Save();
						TotalBalnce = GameController.score-grenadePrice1;
												print(TotalBalnce);
												PlayerPrefs.SetString("level1grenade3","True");
												PlayerPrefs.Save();
												PlayerPrefs.SetInt("score",TotalBalnce);
												PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score");
									remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
					}
				}
				
				if((GameController.score >= grenadePrice1)&&(PlayerPrefs.GetString("level1grenade2")=="True") && PlayerPrefs.GetString("level1grenade3")=="False"){
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.5f,Screen.width*0.09f,Screen.height*0.09f*90/50),"",skin.customStyles[17])){
						grenadeCount = PlayerPrefs.GetInt("level1grenadeno") + 1;
						PlayerPrefs.SetInt("level1grenadeno",grenadeCount);
						PlayerPrefs.Save();
						TotalBalnce = GameController.score-grenadePrice1;
												print(TotalBalnce);
												PlayerPrefs.SetString("level1grenade3","True");
												PlayerPrefs.Save();
												PlayerPrefs.SetInt("score",TotalBalnce);
												PlayerPrefs.Save();
									GameController.score = PlayerPrefs.GetInt("score");
									remainingScore = GameController.score;
									PlayerPrefs.SetInt("remaining",remainingScore);
									PlayerPrefs.Save();
					}
				}
				if(PlayerPrefs.GetString("level1grenade3")=="True"){
							GUI.DrawTexture(new Rect(Screen.width*0.55f,Screen.height*0.5f,Screen.width*0.09f,Screen.height*0.09f*90/50),fadedgrenade);
				}
}
		
	
	// Drawn after the chooser; the amount is the TotalBalnce stored when the slot was clicked.
	if(onlyshowGrenadeBg){
				GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.6f),centerBg);
					GUI.Label(new Rect(Screen.width*0.23f,Screen.height*0.35f,Screen.width*0.6f,Screen.height*0.6f),"Upgrade your grenade pack for massive explosion",skin.customStyles[8]);
					GUI.Label(new Rect(Screen.width*0.29f,Screen.height*0.45f,Screen.width*0.6f,Screen.height*0.6f),"You need "+TotalBalnce+" more cash",skin.customStyles[8]);
					if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.6f,Screen.width*0.09f,Screen.width*0.09f*58/96),"",skin.customStyles[18])){
							onlyshowGrenadeBg = false;
					}
	}
	
				// Back button, drawn last, using the enlarged rect while hovered.
				if(GUI.Button(r,"",skin.customStyles[13])){
							
							// Clearing the flag stops the shop drawing from the next GUI event;
							// resumefunx is called on the GameController component of Camera.main.
							GameController.showInAppScreen = false;
							((GameController)Camera.main.GetComponent(typeof(GameController))).resumefunx();
						}
	
}
}

/// <summary>
/// Invoked one second after a barrel purchase; clearing isBarrel also closes the dialogue that
/// hosts the confirmation.
/// </summary>
public void isPurchaseboolfalse(){
					isPurchase = false;
					showBarrel =false;
					isBarrel= false;
				}

/// <summary>
/// Invoked half a second after a health purchase; clearing isHealth also closes the health dialogue
/// if it was reopened meanwhile.
/// </summary>
public void congratshelathfalse(){
		isHealthPurchase =false;
		isHealth = false;
}
}
