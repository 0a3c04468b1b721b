using UnityEngine;
using System.Collections;
//FPS class simpliest fps script for unity
[System.Serializable]
public class FPS : MonoBehaviour {
		//Window rect if allowDrag is true
		public Rect startRect = new Rect (10, 10, 75, 50);
		
		public bool updateColor = true;
		
		public bool allowDrag = true;
		
		//How often should frames per second be checked and updated
		public float frequency = 0.5f;
		
		//Number of decimals for fps
		public int nbDecimal = 1;
		
		private float accum;
		
		private int frames;
		
		private Color color = Color.white;
		
		private string sFPS = "";
		
		private GUIStyle style;
		
	IEnumerator Start () {
			accum=0;
			// frames starts at 1 so the first pass divides by a non-zero count. It shows 0 until
			// real samples arrive.
			frames=1;
			while (Application.isPlaying)
			{			
				 // The average of per-frame instant rates over the last window. The guard avoids
				 // dividing by zero when no frame ran.
				 float fps = accum / ((frames<=0)?1:frames);
				 
				 sFPS=fps.ToString("f" + Mathf.Clamp(nbDecimal,0,10));
				 
				
				// At or above 30 it is green, above 10 red, and 10 or below yellow.
				color=(fps >= 30)?Color.green:((fps > 10)?Color.red:Color.yellow);
				
				accum = 0;
				frames = 0;
				
				yield return new WaitForSeconds(frequency);
			}
	}
void Update()
{
	// Adds an instant rate of timeScale over deltaTime. With timeScale 0 the frame adds 0 and
	// lowers the average.
	accum+=(Time.timeScale==0)?0:Time.timeScale/Time.deltaTime;
	++frames;
}
void OnGUI ()
{
	//create the font style
	if (style == null)
	{
		style = new GUIStyle(GUI.skin.label);
		style.normal.textColor = Color.white;
		style.alignment=TextAnchor.MiddleCenter;
	}

	//keep updating the FPS color
	GUI.color = (updateColor)?this.color:Color.white;
	//Draws the window and executes DoMyWindow
	startRect=GUI.Window(0,startRect,DoMyWindow,"");
}
void DoMyWindow (int windowID) 
{
	//display the FPS
	GUI.Label(new Rect(0,0,startRect.width,startRect.height),sFPS +" FPS",style);
	//Allow the script to be clickable and draggable
	if (allowDrag)
		GUI.DragWindow(new Rect(0,0,Screen.width,Screen.height)); 	
}
}
