/*
 * Runs a per-scene wave sequence of enemy groups. Each frame it sets an enemy total from the
 * current patrol point index and switches on a wave's subgroup once the wave's collider count
 * reaches a set value. A wave with no colliders left counts as cleared: it is destroyed, the
 * cursor EnemyCollectionActive and Checkpoint advance, and the level-clear flags here and on
 * GameController are raised. A delayed setEnemyStatus call then activates the next wave and lowers
 * the flags.
 */
using UnityEngine;

[System.Serializable]
public class enemys : MonoBehaviour
{
/// <summary>
/// Index of the wave being watched. It only grows, by one per cleared wave, and the scene guards
/// (4, or 13 in scene4) stop the checks once it passes the last wave.
/// </summary>
public int EnemyCollectionActive = 0;
/// <summary>
/// Waves in play order. The scene code reads fixed slots 0 to 4, and up to 13 in scene4, so the
/// array must be at least that long.
/// </summary>
public GameObject[] enemyCollection;
static public bool enemyactivestatus = false;
public int EnemyActive = 0;
/// <summary>
/// Paired by index with enemyCollection: slot i is switched on when wave i's capsule-collider count
/// equals the scene's trigger value.
/// </summary>
public GameObject[] enemyCollectionsubpart;
/// <summary>
/// Raised when a wave is cleared and lowered by setEnemyStatus after the delay. Static values
/// outlive a scene load, so Start clears it.
/// </summary>
static public bool showLevelClearMessage = false;
public int Checkpoint = 0;
public GUISkin fireb;
public GameObject enemies4b;
/// <summary>
/// Written every frame from the patrol point index. An index with no matching case keeps the
/// previous value; for example, scene2 at index 1 gives 15.
/// </summary>
static public int totalenemies;
static public int enemycount;
public Texture enemyscounterTexture;


public void Start()
{
showLevelClearMessage = false;
        enemyactivestatus = false;
        // Scales the second custom style's font with screen width: at 1920 pixels, 1920 × 0.02 =
        // 38.4, truncated to 38.
        fireb.customStyles[1].fontSize = (int)(Screen.width * 0.02f);

}

public void Update()
{
if(Application.loadedLevelName == "scene1")
{   
	if(PatrolBehavior.patrolPointIndex == 0)
		totalenemies = 10;
	if(PatrolBehavior.patrolPointIndex == 1)
		totalenemies = 13;
	if(PatrolBehavior.patrolPointIndex == 2)
		totalenemies = 11;
	if(PatrolBehavior.patrolPointIndex == 3)
		totalenemies = 12;
	if(PatrolBehavior.patrolPointIndex == 4)
		totalenemies = 12;
	// After wave 4 is cleared the cursor becomes 5, and this block stops running.
	if(EnemyCollectionActive <= 4)     //total count of subparts included
	{            
		   
					// A destroyed wave tests false in the Unity object check, so its subpart test
					// is skipped. Repeating SetActive(true) every frame on an already active
					// subpart changes nothing.
					if(enemyCollection[0] && enemyCollection[0].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[0].SetActive(true);
				   
					if(enemyCollection[1] && enemyCollection[1].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[1].SetActive(true);
					
					if(enemyCollection[2] && enemyCollection[2].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[2].SetActive(true);
				   
					if(enemyCollection[3] && enemyCollection[3].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[3].SetActive(true);
	
					// The else belongs to this last test only, so the clear check runs only while
					// wave 4 is gone or does not hold exactly 3 capsule colliders, whatever wave
					// the cursor points at.
					if(enemyCollection[4] && enemyCollection[4].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[4].SetActive(true);
					else
					{
					            // The activeSelf test stops a wave that has not been switched on
					            // yet from counting as cleared.
					            if(enemyCollection[EnemyCollectionActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && enemyCollection[EnemyCollectionActive].activeSelf == true)
								{
										Destroy(enemyCollection[EnemyCollectionActive]);
										Checkpoint++;
										showLevelClearMessage = true;
										GameController.LevelClearMessage = true;
										// This test is always true right after the assignment
										// above, so the cursor advances on every clear. While the
										// next wave is inactive, the activeSelf test blocks the
										// clear check.
										if(showLevelClearMessage == true)
										{
											EnemyCollectionActive++;
										}
										// Invoke calls the method by its name, so renaming
										// setEnemyStatus breaks this without a compile error. The
										// 4-second delay is how long the clear flags stay raised.
										Invoke("setEnemyStatus", 4);
									
								}
					}
	}
}
if(Application.loadedLevelName == "scene2")
{
	if(patrolBehavior_player2.patrolPointIndex == 0)
		totalenemies = 16;
	if(patrolBehavior_player2.patrolPointIndex == 1)
		totalenemies = 15;
	if(patrolBehavior_player2.patrolPointIndex == 2)
		totalenemies = 12;
	if(patrolBehavior_player2.patrolPointIndex == 3)
		totalenemies = 12;
	if(patrolBehavior_player2.patrolPointIndex == 4)
		totalenemies = 13;
	if(EnemyCollectionActive <= 4)     //total count of subparts included
	{            
		   
					// Scene2 uses the same flow as scene1, with a trigger count of 2 for every
					// wave.
					if(enemyCollection[0] && enemyCollection[0].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 2)
						enemyCollectionsubpart[0].SetActive(true);
				   
					if(enemyCollection[1] && enemyCollection[1].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 2)
						enemyCollectionsubpart[1].SetActive(true);
					
					if(enemyCollection[2] && enemyCollection[2].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 2)
						enemyCollectionsubpart[2].SetActive(true);
				   
					if(enemyCollection[3] && enemyCollection[3].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 2)
						enemyCollectionsubpart[3].SetActive(true);
	
					if(enemyCollection[4] && enemyCollection[4].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 2)
						enemyCollectionsubpart[4].SetActive(true);
					else
					{
					            if(enemyCollection[EnemyCollectionActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && enemyCollection[EnemyCollectionActive].activeSelf == true)
								{
										Destroy(enemyCollection[EnemyCollectionActive]);
										Checkpoint++;
										showLevelClearMessage = true;
										GameController.LevelClearMessage = true;
										if(showLevelClearMessage == true)
										{
											EnemyCollectionActive++;
										}
										Invoke("setEnemyStatus", 4);
									
								}
					}
	}
}
if(Application.loadedLevelName == "scene3")
{
	if(patrolbehavior_player3.patrolPointIndex == 0)
		totalenemies = 16;
	if(patrolbehavior_player3.patrolPointIndex == 1)
		totalenemies = 14;
	if(patrolbehavior_player3.patrolPointIndex == 2)
		totalenemies = 12;
	if(patrolbehavior_player3.patrolPointIndex == 3)
		totalenemies = 12;
	if(patrolbehavior_player3.patrolPointIndex == 4)
		totalenemies = 13;
	if(EnemyCollectionActive <= 4)     //total count of subparts included
	{            
		   
					// The scene3 triggers differ by wave: 2, 3, 3, 4 and 4 for waves 0 to 4.
					if(enemyCollection[0] && enemyCollection[0].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 2)
						enemyCollectionsubpart[0].SetActive(true);
				   
					if(enemyCollection[1] && enemyCollection[1].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[1].SetActive(true);
					
					if(enemyCollection[2] && enemyCollection[2].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 3)
						enemyCollectionsubpart[2].SetActive(true);
				   
					if(enemyCollection[3] && enemyCollection[3].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 4)
						enemyCollectionsubpart[3].SetActive(true);
	
					if(enemyCollection[4] && enemyCollection[4].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 4)
						enemyCollectionsubpart[4].SetActive(true);
					else
					{
					            // Here a wave is cleared only when both its capsule and box
					            // colliders are gone.
					            if(enemyCollection[EnemyCollectionActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && enemyCollection[EnemyCollectionActive].GetComponentsInChildren(typeof(BoxCollider)).Length == 0  && enemyCollection[EnemyCollectionActive].activeSelf == true)
								{
										Destroy(enemyCollection[EnemyCollectionActive]);
										Checkpoint++;
										showLevelClearMessage = true;
										GameController.LevelClearMessage = true;
										if(showLevelClearMessage == true)
										{
											EnemyCollectionActive++;
										}
										Invoke("setEnemyStatus", 4);
									
								}
					}
	}
}

if(Application.loadedLevelName == "scene4")
{
	if(patrolbehavior_player4.patrolPointIndex == 0)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 1)
		totalenemies = 1;
	if(patrolbehavior_player4.patrolPointIndex == 2)
		totalenemies = 5;
	if(patrolbehavior_player4.patrolPointIndex == 3)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 4)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 5)
		totalenemies = 1;
	if(patrolbehavior_player4.patrolPointIndex == 6)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 7)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 8)
		totalenemies = 1;
	if(patrolbehavior_player4.patrolPointIndex == 9)
		totalenemies = 1;
	if(patrolbehavior_player4.patrolPointIndex == 10)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 11)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 12)
		totalenemies = 2;
	if(patrolbehavior_player4.patrolPointIndex == 13)
		totalenemies = 3;
		
	// Scene4 has waves 0 to 13, no subpart step, and a 1-second delay before the next wave.
	if(EnemyCollectionActive <= 13)     //total count of subparts included
	{            
	           // The stored string must equal "True" exactly. enemies4b is switched on while wave
	           // 4 exists with exactly one box collider under it, whatever the cursor is.
	           if(PlayerPrefs.GetString("barrelGained")=="True" && enemyCollection[4] && enemyCollection[4].GetComponentsInChildren(typeof(BoxCollider)).Length==1)
							enemies4b.SetActive(true);
		   
					// Unlike in the other scenes, this check does not depend on wave 4's state.
					if(enemyCollection[EnemyCollectionActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && enemyCollection[EnemyCollectionActive].activeSelf == true)
								{
										Destroy(enemyCollection[EnemyCollectionActive]);
										Checkpoint++;
										showLevelClearMessage = true;
										GameController.LevelClearMessage = true;
										if(showLevelClearMessage == true)
										{
											EnemyCollectionActive++;
										}
										Invoke("setEnemyStatus", 1);
									
								}
					
	}
}
}


/// <summary>
/// Reached through Invoke by name from Update, so its name must match those strings.
/// </summary>
public void setEnemyStatus()
{
	// The wave at the current index is switched on, and the level-clear flags are cleared
	// together. After the last wave nothing is left, so the level clear stays up.
	if(EnemyCollectionActive >= enemyCollection.Length)
		return;
	enemyCollection[EnemyCollectionActive].SetActive(true);
	// In this class only Start sets this back to false, so it stays true after the first wave is
	// switched on.
	enemyactivestatus = true;
	showLevelClearMessage = false;
	GameController.LevelClearMessage = false;
}

public void OnGUI()
{
}

}
